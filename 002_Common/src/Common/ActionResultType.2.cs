using System;

namespace Common
{
    /// <summary>
    /// در اعمال تغيير روی يک استخر ، سه نوع حالت ممکن برای موجوديت داخل استخر يعنی
    ///Entity
    /// وجود دارد که بايد توسط اين انوميريشن شناسايی شود
    /// </summary>
    public enum  ActionResultType
    {
        /// <summary>
        /// ولی وجود دارد  Arg  خطا نيست ، فقط مقدار  Entity  در اين حالت يک مقدار بازگشتی از تنظيم
        /// </summary>
        Continue = 1 , 

        /// <summary>
        /// وجود دارد ، نياز به پردازش ندارد Arg  و Entity  ، در اين حالت موردی رخ نداده و هيچ تغييری
        /// </summary>
        Cancled = 2 , 

        /// <summary>
        /// ، علاوه بر بهم ريختن بخشی از ساختمان داده مربع منجر نشود Exception ، در اين حالت که حالت
        ///  يک خطای شديد است  EnumWorkContinueState  به تولف خطای 
        /// </summary>
        UnDefineState = 3 
    }
}
