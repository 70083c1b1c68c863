/*
 * Attribute carrying pivot settings as plain properties: the pivot type, a set of column names,
 * and the names of a target and a reference column.
 */
using System;
using System.ComponentModel;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    public class PivotAttribute : Attribute
    {
        public Type PivotType { get; set; }
        
        public string[] Columns { get; set; }
       
        [Description("ستوني که مقدار ستون مورد نظر را دارا است")]
        public string TargetColumn { get; set; }
       
        [Description("کليد رابط بين دو کلاس")]
        public string RefrenceColumn { get; set; }
    }
}
