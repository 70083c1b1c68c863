/*
 * Tests for attribute-driven validation of fields and properties, of nested objects, of method
 * parameters and of method return values. ObjectAttributeValidator raises Validated once per
 * checked member, and each event carries that member's result and the logs of its rules. The
 * static Validator helpers return only a combined bool, and the return-value helper also runs the
 * method and hands back its value or exception. The nested classes hold no logic; their attributes
 * set the rules each test expects to pass or fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using EnterpriseFramework.Validation;
using EnterpriseFramework.Validation.Engine;
using EnterpriseFramework.Validation.Modeler.Attributes;
using Xunit;

namespace Security.Tests
{
    public class ValidationTests
    {
        public class Address
        {
            [NotEmptyString] public string City;
        }

        public class Customer
        {
            [NotNull] public string Name { get; set; }
            /// <summary>
            /// IncludeObjectGraph makes validation go into Address, so City's NotEmptyString rule
            /// is also run.
            /// </summary>
            [NotNull, IncludeObjectGraph] public Address Address { get; set; }
        }

        public class Orders
        {
            public int Calls;

            /// <summary>
            /// Keeps Place as its own stack frame. ValidateCurrentMethodParameters gets only the
            /// instance and the values, so it must find the calling method itself to know which
            /// parameter rules to apply.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Place([NotNull] string item, [GreaterThan(0, false)] int count)
            {
                // The values must be given in the order the parameters are declared, item first
                // and then count.
                return Validator.ValidateCurrentMethodParameters(this, new object[] { item, count });
            }

            [return: NotNull]
            public string Find(string key)
            {
                // Counts real calls, so a test can show that each return-value validation ran the
                // method.
                Calls++;
                // Throws so that a test can see how an exception from the validated method is
                // reported.
                if (key == "boom") throw new InvalidOperationException("boom");
                return key == "none" ? null : key.ToUpper();
            }
        }

        public class Optional
        {
            /// <summary>
            /// With a value present, both rules must hold. "abc" is longer than 2 and fails, "bc"
            /// does not start with "a" and fails, and "ab" passes. IgnoreNull lets a null Code
            /// pass.
            /// </summary>
            [IgnoreNull, PatternMatch("^a"), StringLength(Maximum = 2)] public string Code { get; set; }
            [IgnoreNull] public string Note { get; set; }
        }

        public class Numbers
        {
            [NotZeroNumeric] public int Count { get; set; }
            /// <summary>
            /// The bounds are long while the property is int, and the tests show 10 passing and 11
            /// failing.
            /// </summary>
            [Between(1L, 10L)] public int Level { get; set; }
            /// <summary>
            /// The tests show that true lets the bound itself pass: a Price of 0 passes and -0.5
            /// fails.
            /// </summary>
            [GreaterThan(0, true)] public decimal Price { get; set; }
            /// <summary>
            /// The tests show that false excludes the bound: a Rate of 99.5 passes and 100 fails.
            /// </summary>
            [SmallerThan(100, false)] public double Rate { get; set; }
        }

        public class Graded
        {
            /// <summary>
            /// IncludeObjectGraph on an int does not stop the Between rule, since a Level of 11
            /// still fails.
            /// </summary>
            [Between(1L, 10L), IncludeObjectGraph] public int Level { get; set; }
        }

        public class Coded
        {
            /// <summary>
            /// Both PatternMatch rules belong to the "either" group, so passing either one is
            /// enough: "a1" and "b1" pass, and "c1" fails both.
            /// </summary>
            [Or("either", Priority = 0), PatternMatch("^a", OwnedBy = "either", Priority = 1), PatternMatch("^b", OwnedBy = "either", Priority = 2)]
            public string Code { get; set; }
        }

        [Fact]
        public void ObjectMembersAreValidatedWithLogsAndIntoTheObjectGraph()
        {
            var seen = new List<ValidationEventArgs>();
            var validator = new ObjectAttributeValidator();
            // Collects one event per member that is validated, including City inside the nested
            // Address.
            validator.Validated += (s, e) => seen.Add(e);
            // Name is left null and City is empty, so both the top-level rule and the nested rule
            // fail.
            var customer = new Customer { Address = new Address { City = "" } };

            Assert.False(validator.Validate(customer));
            var name = seen.Single(e => e.ValidatedPart.Name == "Name");
            Assert.False(name.Validation.Result);
            // Name's only rule is NotNull, and its failed log entry is expected to carry error
            // code 101, while City's NotEmptyString failure is expected to carry 100.
            Assert.Contains(name.Validation.Logs.Cast<RuleExecutionResult>(), r => !r.Result && r.Identifier.ErrorCode == 101);
            var city = seen.Single(e => e.ValidatedPart.Name == "City");
            Assert.Contains(city.Validation.Logs.Cast<RuleExecutionResult>(), r => !r.Result && r.Identifier.ErrorCode == 100);

            // Only the listed properties are checked, and Name is still null, so the result is
            // false.
            Assert.False(Validator.ValidateObjectProperties(customer, new[] { "Name" }));
            customer.Name = "n";
            customer.Address.City = "c";
            Assert.True(Validator.ValidateObjectProperties(customer));

            Assert.False(Validator.ValidateObjectProperties(new Graded { Level = 11 }));
            Assert.True(Validator.ValidateObjectProperties(new Graded { Level = 5 }));
        }

        [Fact]
        public void OrGroupHoldsEveryRuleItOwns()
        {
            Assert.True(Validator.ValidateObjectProperties(new Coded { Code = "a1" }));
            Assert.True(Validator.ValidateObjectProperties(new Coded { Code = "b1" }));
            Assert.False(Validator.ValidateObjectProperties(new Coded { Code = "c1" }));
        }

        [Fact]
        public void MethodParametersAreValidated()
        {
            var orders = new Orders();
            Assert.True(orders.Place("pen", 2));
            Assert.False(orders.Place("pen", 0));
            Assert.False(orders.Place(null, 2));

            MethodInfo place = typeof(Orders).GetMethod("Place");
            // Here the MethodInfo is passed explicitly, so Place is not run. Only the given values
            // are checked against its parameter rules, and -1 fails GreaterThan(0, false).
            Assert.True(Validator.ValidateMethodParameters(orders, place, new object[] { "pen", 1 }));
            Assert.False(Validator.ValidateMethodParameters(orders, place, new object[] { "pen", -1 }));
        }

        // Each validation runs the method once and checks what it returns by its [return: ...] rules.
        [Fact]
        public void MethodIsRunAndItsReturnValueValidated()
        {
            var orders = new Orders();
            MethodInfo find = typeof(Orders).GetMethod("Find");
            object value;
            Exception error;

            Assert.True(Validator.ValidateMethodReturnValue(orders, find, new object[] { "pen" }, out value, out error));
            Assert.Equal("PEN", value);
            Assert.Null(error);
            // "none" makes Find return null, which breaks the NotNull return rule, and the null
            // still comes back through value.
            Assert.False(Validator.ValidateMethodReturnValue(orders, find, new object[] { "none" }, out value, out error));
            Assert.Null(value);
            Assert.Equal(2, orders.Calls);
        }

        [Fact]
        public void ExceptionOfTheValidatedMethodIsReported()
        {
            object value;
            Exception error;
            Validator.ValidateMethodReturnValue(new Orders(), typeof(Orders).GetMethod("Find"), new object[] { "boom" }, out value, out error);
            // The exception from Find comes back wrapped in TargetInvocationException, as with a
            // reflection call, and the original message is in InnerException.
            Assert.Equal("boom", Assert.IsType<TargetInvocationException>(error).InnerException.Message);
        }

        [Theory]
        [InlineData("abc", false)]
        [InlineData("bc", false)]
        [InlineData("ab", true)]
        [InlineData(null, true)]
        public void IgnoreNullLetsNullPassAndOtherValuesMeetEveryRule(string code, bool valid)
        {
            Assert.Equal(valid, Validator.ValidateObjectProperties(new Optional { Code = code, Note = "x" }));
        }

        [Fact]
        public void IgnoreNullAloneAcceptsAnyValue()
        {
            // Note has no rule other than IgnoreNull, so both null and any text pass.
            Assert.True(Validator.ValidateObjectProperties(new Optional { Code = "a", Note = null }));
            Assert.True(Validator.ValidateObjectProperties(new Optional { Code = "a", Note = "text" }));
        }

        [Fact]
        public void NumericRulesCompareAcrossNumericTypes()
        {
            // Every value here sits on an allowed bound or inside it: Level 10 is the upper bound,
            // Price 0 is allowed with inclusion, and Rate 99.5 is below 100. Each of the following
            // cases breaks exactly one rule.
            Assert.True(Validator.ValidateObjectProperties(new Numbers { Count = 3, Level = 10, Price = 0m, Rate = 99.5 }));
            Assert.False(Validator.ValidateObjectProperties(new Numbers { Count = 0, Level = 5, Price = 1m, Rate = 1 }));
            Assert.False(Validator.ValidateObjectProperties(new Numbers { Count = 1, Level = 11, Price = 1m, Rate = 1 }));
            Assert.False(Validator.ValidateObjectProperties(new Numbers { Count = 1, Level = 5, Price = -0.5m, Rate = 1 }));
            Assert.False(Validator.ValidateObjectProperties(new Numbers { Count = 1, Level = 5, Price = 1m, Rate = 100 }));
        }
    }
}
