/*
 * Extends the base assembler with a reload from a parent source, row, related sources and property
 * name.
 */
using System.Collections.Generic;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public interface ISmartDataSourceAssembler : ISmartDataSourceAssemblerBase
    {
        bool ReLoad(SmartDataSource parentDS, BindableDTO bindableDTO, System.Collections.IList relatedDS, string prop);
    }
}
