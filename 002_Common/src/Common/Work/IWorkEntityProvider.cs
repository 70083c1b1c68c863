using System.Collections.Generic;
using System.Data;

namespace Common.Work
{
    public interface IWorkEntityProvider
    {
        /// <summary>
        /// آی دی هایی که در این فیلد قرار گرفته بارگیری می شود 
        /// </summary>
        DataSet GetWorkEntityList(IList<long> entityIdList);
        /// <summary>
        /// Returns ids that can be passed to GetWorkEntityList, so filtering and loading are two
        /// separate steps.
        /// </summary>
        List<long> GetEntityIdsByFilterParameters(IList<FilterParameter> filterParameters);

        /// <summary>
        /// فیلتر هایی که در این کلاس بکار می رود
        /// در این تابع مشخص می شود 
        /// </summary>
        List<EntityFilterDescriptor> GetFilterDescriptor();
        
        /// <summary>
        /// نام جدول دیتاسنت.همچنین برای شناسای لایه سرویس از این مقدار استفاده می شود
        /// <remarks>مهم: نام جدول باید بصورت جمع باشد</remarks>
        /// </summary>
        string EntityDescription { get; }
        
        /// <summary>
        /// نام کلاس که جایگزین دارد
        /// </summary>
        string EntityTypeName { get; }
    }
}
