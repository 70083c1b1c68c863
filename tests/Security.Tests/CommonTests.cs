using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Common;
using Common.Proxy;
using Common.Work;
using Xunit;

namespace Security.Tests
{
    public class CommonTests
    {
        public class Person
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        [Fact]
        public void DynamicSearchFiltersAndFilterExpressions()
        {
            var people = new[] { new Person { Name = "Ali", Age = 30 }, new Person { Name = "Reza", Age = 20 } };
            var begins = new FilterParameter("Name", "Al", FilterType.BeginsWith, FilterOperator.And, true);
            Assert.Equal("it.Name like 'Al%'", begins.GetCondition("Name"));
            Assert.Equal(new[] { "Ali" }, people.Where(begins.GetDynamicExpression<Person, bool>().Compile()).Select(p => p.Name));
            var between = new FilterParameter { Key = "Age", Value1 = 18, Value2 = 25, FilterType = FilterType.Between };
            Assert.Equal(new[] { "Reza" }, people.Where(between.GetDynamicExpression<Person, bool>().Compile()).Select(p => p.Name));

            var back = FilterParameterUtils.DeSerializeXMLToFilterParameter(FilterParameterUtils.SerializeObjectToXML(new List<FilterParameter> { begins }));
            Assert.Equal(FilterType.BeginsWith, back.Single().FilterType);
            Assert.Equal("Al", back.Single().Value1);

            var parts = new FilterExpressions("a = 1 AND b = 2 OR c = 3");
            Assert.True(parts.IsAndOpertor);
            Assert.Equal(new[] { "a = 1", "b = 2", "c = 3" }, Enumerable.Range(0, parts.Count).Select(i => parts.Item(i).Expression));
            Assert.Equal(OperatorJoinType.OR, parts.Item(2).JoinType);
        }

        [Fact]
        public void DateHelpersServerIntegrationActionResultAppIdAndUtils()
        {
            Assert.Equal("1400/1/1", new DateTime(2021, 3, 21).GetFarsiDate());
            Assert.Equal(new DateTime(2021, 3, 21, 23, 59, 59, 999), new DateTime(2021, 3, 21, 10, 0, 0).AddDayEndTime());
            Assert.Equal("0005/03/07", new DateTime(5, 3, 7).GetShortDate());
            Assert.Equal(new DateTime(1973, 1, 1), DateTimeUtils.DBFormat(DateTime.MinValue));
            Assert.Equal(new DateTime(2021, 3, 21, 10, 5, 6), DateTimeUtils.DBFormat(new DateTime(2021, 3, 21, 10, 5, 6, 700)));

            Assert.True(ServerIntegration.IsTogether("srvB", "srvA"));
            Assert.False(ServerIntegration.IsTogether("srvA", "srvC"));

            ActionResultHelper.Reset();
            Assert.Equal(ActionResultType.UnDefineState, ActionResultHelper.GetActionResult());
            ActionResultHelper.CreateActionResult(ActionResultType.Success);
            ActionResultHelper.CreateActionReturnValue("approve", 7, true);
            Assert.Equal(ActionResultType.Success, ActionResultHelper.GetActionResult());
            Assert.Equal(new KeyValuePair<string, object>("approve", 7), ActionResultHelper.GetWorkFlowActionResult().Single());

            AppDomain.CurrentDomain.SetData("CurrentAppInfo", new AppId { Name = "Security" });
            Assert.Equal("Security", AppId.CurrentAppInfo.Name);

            Assert.Null(Utils.GetCurrentUserProcess("no-such-process-here"));
        }

        public class TracedCalculator : ProxyBase
        {
            public int Add(int a, int b) { return a + b; }
        }

        class ListListener : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { lock (Lines) Lines.Add(message); }
        }

        [Fact]
        public void ProxyBaseCallsAreTraced()
        {
            var listener = new ListListener();
            Trace.Listeners.Add(listener);
            try
            {
                // Held in a variable: Mono calls new X().M() on the object itself, past its proxy.
                var calculator = new TracedCalculator();
                Assert.Equal(5, calculator.Add(2, 3));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            Assert.Contains("TracedCalculator.Add is Started", listener.Lines);
            Assert.Contains("TracedCalculator.Add is Completed", listener.Lines);
        }

        [Fact]
        public void WebLoggerAppendsToItsLogFile()
        {
            var dir = Path.Combine(Path.GetTempPath(), "weblogger-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var old = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = dir;
                logger.WebLogger.writeToFile("first");
                logger.WebLogger.writeToFile("second");
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(Path.Combine(dir, "serviceProviderLogger.txt")));
            Directory.Delete(dir, true);
        }
    }
}
