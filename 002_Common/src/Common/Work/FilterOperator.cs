/*
 * Filter join operators, each with a Persian word as its Description.
 */
using System.ComponentModel;

namespace Common.Work
{
    public enum FilterOperator
    {
        [Description(" و ")]
        And = 0,
        [Description(" يا ")]
        Or = 1
    }
}
