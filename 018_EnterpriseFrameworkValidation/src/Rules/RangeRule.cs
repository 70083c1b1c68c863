/*
 * Range check over IComparable bounds. Each Bound pairs a target value with a mode, and a bound in
 * Ignore mode is not checked, so either end can be left open. Values are compared through the
 * inherited Compare, which compares numbers of different types by value.
 */
using System;
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation.Rules
{
    public class Bound
    {
        public Bound(BoundaryAffection mode, IComparable target)
        {
            Mode = mode;
            Target = target;
        }
        public BoundaryAffection Mode
        {
            get; set;
        }
        public IComparable Target
        {
            get; set;
        }
    }
    
    /// <summary>
    /// 隨著上界或下界的異動而有自動的互補
    /// </summary>
    public class RangeRule : ValueBasedRule<object>
    {
        /// <summary>
        /// Both bounds must be set before Execute, because IsInRange reads their Mode directly. The
        /// parameterless constructor leaves them null for the factory's initializer to fill.
        /// </summary>
        private Bound _lower;
        private Bound _upper;

        internal Bound Lower
        {
            get {
                return _lower;
            }
            set {
                _lower = value;
            }
        }

        internal Bound Upper
        {
            get {
                return _upper;
            }
            set {
                _upper = value;
            }
        }

        #region Constructors

        public RangeRule() { }

        public RangeRule(Bound lower, Bound upper)
        {
            Lower = lower;
            Upper = upper;
        }
        #endregion

        private bool IsInRange(object target)
        {
            /*
             *  LowerMode            UpperMode
             *      X                    X    :: No extreme
             *      X                    O    :: Upper extreme
             *      O                    X    :: Lower extreme
             *      O                    O    :: Both
             */
            int rs = 0;

            // Compare(bound, value) is positive when the bound exceeds the value. Take a lower
            // bound of 10 whose mode admits equality and an upper bound of 20 in Exclusive mode.
            // Then 10 passes both checks, 9 fails here with a positive result, and 20 fails the
            // upper check with a result of 0.
            if (Lower.Mode != BoundaryAffection.Ignore)
            {
                rs = Compare(Lower.Target, target);
                if (rs > 0) return false;
                if (Lower.Mode == BoundaryAffection.Exclusive && rs == 0) return false;
            }
            if (Upper.Mode != BoundaryAffection.Ignore)
            {
                rs = Compare(Upper.Target, target);
                if (rs < 0) return false;
                if (Upper.Mode == BoundaryAffection.Exclusive && rs == 0) return false;
            }

            // With both modes Ignore every value is in range.
            return true;
        }

        public override bool Execute(object value)
        {
            return IsInRange(value);
        }
    }
}
