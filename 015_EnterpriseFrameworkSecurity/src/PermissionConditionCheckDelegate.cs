/*
 * Defines a yes-or-no callback over an operator, operation name and condition string, which
 * StrictStrategy hands to CreateValues.
 */
namespace EnterpriseFramework.Security
{
    public delegate bool PermissionConditionCheckDelegate(Common.Data.Operator operatorType, string operation, string condition);
}
