/*
 * Rule record whose Guid ID maps to the ConditionID column, with a name, description, type,
 * version, content text and an operator. All of these are mapped by projection, but none is
 * change-tracked. Accept passes the rule to the validator's Rule overload.
 */
using System;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class Rule : IValidatableObject
    {
        public Rule()
        {
        }

        [ProjectionMap("ConditionID")]
        public Guid ID { get; set; }

        [ProjectionMap]
        public string Name { get; set; }

        [ProjectionMap]
        public string Description { get; set; }

        [ProjectionMap]
        public RuleType Type { get; set; }

        [ProjectionMap]
        public string Version { get; set; }

        [ProjectionMap]
        public string Content { get; set; }

        [ProjectionMap]
        public Operator Operator { get; set; }

        public void Accept(IApplicationRepositoryValidator validator)
        {
            validator.Validate(this);
        }
    }
}
