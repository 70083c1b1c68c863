/*
 * Defines the comparison operators a filter can use, each with a fixed integer value and Persian
 * display text in a Description attribute. It also defines a two-member ValueType enum.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.ServiceModel;

namespace Common.Work
{
    /// <summary>
    /// Each value is set explicitly, so reordering or inserting members does not change the integer
    /// an existing operator maps to. The display text can be read through System.ComponentModel's
    /// DescriptionAttribute.
    /// </summary>
    public enum FilterType
    {
        [Description("شروع شود با")]
        BeginsWith = 0,

        [Description("شامل")]
        Contains = 1,

        [Description("خاتمه يابد با")]
        EndsWith = 2,

        [Description("مساوي باشد با")]
        Equal = 3,

        [Description("بزرگتر از")]
        GreaterThan = 4,

        [Description("بزرگتر مساوي باشد با")]
        GreaterThanOrEqualTo = 5,

        [Description("خالي باشد")]
        IsEmpty = 6,

        [Description("تهي باشد")]
        IsNull = 7,

        [Description("كوچكتر از")]
        LessThan = 8,

        [Description("كوچكتر مساوي باشد با")]
        LessThanOrEqualTo = 9,

        [Description("شامل نشود")]
        NotContains = 10,

        [Description("برابر نشود با")]
        NotEqual = 11,

        [Description("خالي نباشد")]
        IsNotEmpty = 12,

        [Description("تهي نباشد")]
        IsNotNull = 13,

        [Description("در اين محدوده باشد")]
        Between = 14,

        [Description("در اين محدوده نباشد")]
        NotBetween = 15,

        [Description("شامل اینها باشد")]
        In = 16,
    }

    /// <summary>
    /// Inside Common.Work, an unqualified ValueType resolves to this enum rather than
    /// System.ValueType, because the namespace's own types take precedence over those imported by
    /// using.
    /// </summary>
    public enum ValueType
    {
        Variable = 0,
        KeyWord = 1,
    }
}
