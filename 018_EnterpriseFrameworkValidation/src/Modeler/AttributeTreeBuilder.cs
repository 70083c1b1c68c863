/*
 * Builds a validation rule tree from a flat list of rule attributes that are linked by Id and
 * OwnedBy. Build drives private steps that share the attribute list, the rule-to-attribute
 * register and the current root, so they must run in Build's order. Attributes with no owner hang
 * under a startup root, and each grouper among them then pulls in, recursively, the attributes
 * that name its Id as owner. The builder is also the model reference for the startup, And and True
 * nodes it makes itself, with Name set before each one is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Validation.Modeler.Attributes;
using EnterpriseFramework.Validation.Rules;
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation.Modeler
{
    internal class AttributeTreeBuilder : IRuleModelReference
    {
        ValueAccessContext _valueContext;
        ValidationRule _root;
        /// <summary>
        /// Or node built from the first IgnoreNull attribute, or null when there is none.
        /// </summary>
        ValidationRule _ignoreNull;
        List<RuleModelAttribute> _list;
        RuleTreeBuilder _treeBuilder;
        /// <summary>
        /// Maps each created rule to the attribute it came from; getAttributOf and isAlreadyAdded
        /// read it.
        /// </summary>
        Dictionary<ValidationRule, RuleModelAttribute> _reg;
        internal AttributeTreeBuilder(ValueAccessContext value)
        {
            _valueContext = value;
        }
        /// <summary>
        /// Steps run in order: drop disabled entries and sort by priority, create the root, attach
        /// unowned rules, expand groupers, collapse a bare startup root, then put the tree under an
        /// IgnoreNull Or when one is given.
        /// </summary>
        internal void Build(Object[] allAttributes)
        {
            _reg = new Dictionary<ValidationRule, RuleModelAttribute>();
            _treeBuilder = new RuleTreeBuilder();
            // Every element must be a RuleModelAttribute; any other object makes the cast throw
            // InvalidCastException.
            _list = new List<RuleModelAttribute>(Array.ConvertAll<Object, RuleModelAttribute>(allAttributes, new Converter<Object, RuleModelAttribute>(o => { return (RuleModelAttribute)o; }))); ;
            removeDisabled();
            createRoot();
            buildTreeRoot();
            // Only direct children of the root that came from a grouper attribute are expanded;
            // the other rules fail the GrouperAttribute cast and are skipped.
            foreach (ValidationRule node in (_root as IAggregatedRule).Rules)
            {
                RuleModelAttribute nodeAttribute = getAttributOf(node);
                GrouperAttribute grouper = nodeAttribute as GrouperAttribute;
                if (grouper != null)
                {
                    buildTreeChild(node);
                }
            }
            replaceRoot();
            attachIgnoreNull();
        }
        /// <summary>
        /// The IgnoreNull Or takes the built tree as its second operand: a null value passes, any
        /// other value must pass the whole tree, and with no other rule it passes.
        /// </summary>
        private void attachIgnoreNull()
        {
            if (_ignoreNull == null)
                return;
            ValidationRule rest = _root;
            if (_root is StartupRule)
            {
                ValidationRule[] rules = (_root as IAggregatedRule).Rules;
                // A startup root has zero or one child here, because replaceRoot swapped any
                // larger one for an And: a single child is used alone, and no child becomes a True
                // fact.
                rest = rules.Length == 0 ? _treeBuilder.Fact.True(this) : rules[0];
            }
            _treeBuilder.Group.Group((IAggregatedRuleManager)_ignoreNull, rest);
            _root = _ignoreNull;
        }
        private void replaceRoot()
        {
            // With two or more top-level rules the startup root is replaced by an And over all of
            // them; with one or none it stays as it is.
            if (_root is StartupRule == true && (_root as IAggregatedRule).Rules.Length > 1)
            {
                this.Name = "And initializer";
                IAggregatedRuleManager g1 = _treeBuilder.Group.And(this);
                _treeBuilder.Group.GroupAll(g1, (_root as IAggregatedRule).Rules);
                _root = (ValidationRule)g1;
            }
        }
        /// <summary>
        /// An IgnoreNull attribute is kept aside; the other rules are built under the startup root,
        /// which attachIgnoreNull then puts under the IgnoreNull Or node.
        /// </summary>
        private void createRoot()
        {
            ValidationRule attrRoot = null;
            this.Name = "Startup initializer";
            attrRoot = (ValidationRule)_treeBuilder.Group.Startup(this);
            // Only the first IgnoreNull attribute is taken, and it is removed from the list so
            // buildTreeRoot does not place it under the root.
            RuleModelAttribute ig = _list.Where(c => c is IgnoreNullAttribute).FirstOrDefault();
            if (ig != null)
            {
                _list.Remove(ig);
                // Runs before _root is assigned below; IgnoreNullAttribute.CreateRule ignores its
                // root argument.
                _ignoreNull = createRuleOf(ig);
            }
            _root = attrRoot;
        }
        internal IAggregatedRule GetRoot()
        {
            return _root as IAggregatedRule;
        }
        private void buildTreeChild(ValidationRule currentRule)
        {
            IAggregatedRuleManager parent = currentRule as IAggregatedRuleManager;
            // A null rule stops the recursion here, as does a rule that is not a group. A null
            // rule arrives when the child attribute was already registered.
            if (parent == null)
                return;
            RuleModelAttribute attribute = getAttributOf(currentRule);
            // Children are the attributes whose OwnedBy equals this attribute's Id, in priority
            // order from the sorted list.
            RuleModelAttribute[] childAttributes = getAttributeChildsOf(attribute.Id);
            foreach (RuleModelAttribute childAttribute in childAttributes)
            {
                ValidationRule childRule = null;
                // An attribute reached a second time is neither created nor grouped again, and its
                // null childRule ends the recursive call below.
                if (isAlreadyAdded(childAttribute) == false)
                {
                    childRule = createRuleOf(childAttribute);
                    _treeBuilder.Group.Group(parent, childRule);
                }
                if (childAttribute is GrouperAttribute)
                    buildTreeChild(childRule);
            }

        }
        private bool isAlreadyAdded(RuleModelAttribute childAttribute)
        {
            foreach (KeyValuePair<ValidationRule, RuleModelAttribute> kvp in _reg)
            {
                if (kvp.Value == childAttribute)
                    return true;
            }
            return false;
        }
        private RuleModelAttribute[] getAttributeChildsOf(string id)
        {
            List<RuleModelAttribute> _childList = new List<RuleModelAttribute>();
            foreach (RuleModelAttribute child in _list)
            {
                // An attribute with a null Id owns nothing, even though unowned attributes also
                // have a null OwnedBy.
                if (id != null && child.OwnedBy == id)
                    _childList.Add(child);
            }
            return _childList.ToArray();
        }
        private RuleModelAttribute getAttributOf(ValidationRule node)
        {
            if (_reg.ContainsKey((ValidationRule)node) == false)
                return null;
            return _reg[(ValidationRule)node];
        }
        private void buildTreeRoot()
        {
            foreach (RuleModelAttribute rma in _list)
            {
                // Unowned attributes become direct children of the startup root, in ascending
                // priority order.
                if (rma.OwnedBy == null)
                {
                    ValidationRule vr = createRuleOf(rma);
                    _treeBuilder.Group.Group((IAggregatedRuleManager)_root, vr);
                }
            }
        }
        private ValidationRule createRuleOf(RuleModelAttribute attribute)
        {
            ValidationRule vr = attribute.CreateRule((IAggregatedRuleManager)_root, _treeBuilder);
            // Attributes such as StringLengthAttribute register a value sink here; the base
            // implementation does nothing.
            attribute.CreateValueSink(vr, _valueContext);
            if (vr == null)
                throw new Exception("Invalid attribute");
            // The rule takes the attribute's priority and is always enabled; disabled attributes
            // were already dropped.
            vr.Priority = attribute.Priority;
            vr.Enabled = true;
            _reg.Add(vr, attribute);
            return vr;
        }
        private void removeDisabled()
        {
            // Removes one disabled attribute per pass and then restarts, since removing inside the
            // foreach would break its enumerator.
            while (_list.Where(c => c.Enabled == false).Count() != 0)
            {
                foreach (RuleModelAttribute rma in _list)
                {
                    if (rma.Enabled == false)
                    {
                        _list.Remove(rma);
                        break;
                    }
                }
            }
            // Sorts by ascending priority, so 0 comes first, matching ValidationRule.Priority
            // where 0 matters most. List.Sort is not stable, so entries with equal priority may
            // change order.
            _list.Sort(new Comparison<RuleModelAttribute>((a1, a2) => { return a1.Priority - a2.Priority; }));
        }

        #region IRuleModelReference Members

        public string Name { get; set; }
        public string Id { get; set; }
        public bool Enabled { get; set; }
        public string OwnedBy { get; set; }
        public int Priority { get; set; }

        public int ErrorCode { get; set; }

        public long Minimum { get; set; }

        public long Maximum { get; set; }

        public long GreaterThan { get; set; }

        public bool orEqualUper { get; set; }

        public long smallerthan { get; set; }

        public bool orEqualLower { get; set; }

        #endregion
    }
}
