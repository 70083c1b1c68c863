/*
 * Tests the Common utility layer one area per test: dynamic filter expressions and their XML round
 * trip, date and misc helpers, call tracing through ProxyBase, the web logger file, the pick-list
 * cache with criteria, entity export and import through EntityTransfer, the rolling log file, and
 * the zip and temp-file helpers. Several tests touch process-wide state, such as Trace.Listeners,
 * the current directory, AppDomain data and singletons; the listener and directory changes are
 * undone in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Common;
using Common.Proxy;
using Common.Work;
using Common.Zip;
using Commons;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;
using EnterpriseFramework.BaseArchitect.DDD.Common.StateFull;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.DomainObject;
using Xunit;

namespace Security.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Plain element type for the dynamic filters, with no base class.
        /// </summary>
        public class Person
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        [Fact]
        public void DynamicSearchFiltersAndFilterExpressions()
        {
            var people = new[] { new Person { Name = "Ali", Age = 30 }, new Person { Name = "Reza", Age = 20 } };
            // BeginsWith "Al" renders as a like condition with a trailing %, and the compiled
            // expression keeps only Ali.
            var begins = new FilterParameter("Name", "Al", FilterType.BeginsWith, FilterOperator.And, true);
            Assert.Equal("it.Name like 'Al%'", begins.GetCondition("Name"));
            Assert.Equal(new[] { "Ali" }, people.Where(begins.GetDynamicExpression<Person, bool>().Compile()).Select(p => p.Name));
            // Between 18 and 25 on Age keeps Reza (20) and drops Ali (30).
            var between = new FilterParameter { Key = "Age", Value1 = 18, Value2 = 25, FilterType = FilterType.Between };
            Assert.Equal(new[] { "Reza" }, people.Where(between.GetDynamicExpression<Person, bool>().Compile()).Select(p => p.Name));

            // A round trip through XML must keep the filter type and Value1.
            var back = FilterParameterUtils.DeSerializeXMLToFilterParameter(FilterParameterUtils.SerializeObjectToXML(new List<FilterParameter> { begins }));
            Assert.Equal(FilterType.BeginsWith, back.Single().FilterType);
            Assert.Equal("Al", back.Single().Value1);

            // The string is split on AND/OR into three pieces; the test expects IsAndOpertor to be
            // true for it and the third piece to record OR as its join.
            var parts = new FilterExpressions("a = 1 AND b = 2 OR c = 3");
            Assert.True(parts.IsAndOpertor);
            Assert.Equal(new[] { "a = 1", "b = 2", "c = 3" }, Enumerable.Range(0, parts.Count).Select(i => parts.Item(i).Expression));
            Assert.Equal(OperatorJoinType.OR, parts.Item(2).JoinType);
        }

        [Fact]
        public void DynamicSearchNullFilters()
        {
            var people = new[] { new Person { Name = "Ali" }, new Person() };
            var isNull = new FilterParameter { Key = "Name", FilterType = FilterType.IsNull };
            // IsNull keeps only the Person with no name, so the projection is a single null;
            // IsNotNull keeps Ali.
            Assert.Equal(new string[] { null }, people.Where(isNull.GetDynamicExpression<Person, bool>().Compile()).Select(p => p.Name));
            var isNotNull = new FilterParameter { Key = "Name", FilterType = FilterType.IsNotNull };
            Assert.Equal(new[] { "Ali" }, people.Where(isNotNull.GetDynamicExpression<Person, bool>().Compile()).Select(p => p.Name));
        }

        [Fact]
        public void DateHelpersServerIntegrationActionResultAppIdAndUtils()
        {
            // The Farsi date has no zero padding, while GetShortDate pads to four-digit year and
            // two-digit month and day, as the year-5 case shows.
            Assert.Equal("1400/1/1", new DateTime(2021, 3, 21).GetFarsiDate());
            // AddDayEndTime keeps the day and sets the time to 23:59:59.999.
            Assert.Equal(new DateTime(2021, 3, 21, 23, 59, 59, 999), new DateTime(2021, 3, 21, 10, 0, 0).AddDayEndTime());
            Assert.Equal("0005/03/07", new DateTime(5, 3, 7).GetShortDate());
            // DBFormat maps DateTime.MinValue to a fixed floor date, and otherwise drops
            // milliseconds: 700 ms becomes 0.
            Assert.Equal(new DateTime(1973, 1, 1), DateTimeUtils.DBFormat(DateTime.MinValue));
            Assert.Equal(new DateTime(2021, 3, 21, 10, 5, 6), DateTimeUtils.DBFormat(new DateTime(2021, 3, 21, 10, 5, 6, 700)));

            // srvB and srvA are expected to be grouped together, while srvA and srvC are not.
            Assert.True(ServerIntegration.IsTogether("srvB", "srvA"));
            Assert.False(ServerIntegration.IsTogether("srvA", "srvC"));

            // ActionResultHelper keeps its result between calls, so Reset first makes the test
            // start from UnDefineState.
            ActionResultHelper.Reset();
            Assert.Equal(ActionResultType.UnDefineState, ActionResultHelper.GetActionResult());
            ActionResultHelper.CreateActionResult(ActionResultType.Success);
            // The workflow value "approve" = 7 is expected back as the single pair from
            // GetWorkFlowActionResult.
            ActionResultHelper.CreateActionReturnValue("approve", 7, true);
            Assert.Equal(ActionResultType.Success, ActionResultHelper.GetActionResult());
            Assert.Equal(new KeyValuePair<string, object>("approve", 7), ActionResultHelper.GetWorkFlowActionResult().Single());

            // CurrentAppInfo is expected to read the AppId stored under this AppDomain data key.
            AppDomain.CurrentDomain.SetData("CurrentAppInfo", new AppId { Name = "Security" });
            Assert.Equal("Security", AppId.CurrentAppInfo.Name);

            // An unknown process name gives null rather than an exception.
            Assert.Null(Utils.GetCurrentUserProcess("no-such-process-here"));
        }

        /// <summary>
        /// Derives from ProxyBase, and the test expects each call to write Started and Completed
        /// trace lines that name the type and method.
        /// </summary>
        public class TracedCalculator : ProxyBase
        {
            public int Add(int a, int b) { return a + b; }
        }

        /// <summary>
        /// Only WriteLine is kept, so the asserts match whole lines; the lock covers traces written
        /// from other threads.
        /// </summary>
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
            // Added just for the call and removed in finally, so it collects no traces from other
            // tests; the asserts run afterwards on the captured lines.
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
            // A unique temporary directory, made the current directory because WebLogger writes
            // serviceProviderLogger.txt relative to it; the old directory is restored in finally
            // since the setting is process-wide.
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
            // Two writes append, in order, one line each.
            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(Path.Combine(dir, "serviceProviderLogger.txt")));
            Directory.Delete(dir, true);
        }
    
        /// <summary>
        /// Implements IEntityKey so the cache can find items by Key.
        /// </summary>
        public class PickItem : IEntityKey
        {
            public long Key { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void PickListCacheReadsWhatItWroteFiltersAndUpdates()
        {
            // A singleton, so what this test writes stays in the cache for the rest of the
            // process.
            var cache = PickListCache.Instance;
            // Written for the office of no login (0); read back with the current office.
            cache.SetCashData(new[] { new PickItem { Key = 1, Name = "Ali" }, new PickItem { Key = 2, Name = "Reza" }, new PickItem { Key = 2, Name = "Again" }, new PickItem { Key = 3, Name = "Sara" } }, 0L);
            Assert.True(cache.IsServiceLoaded(typeof(PickItem)));
            // Key 2 occurs twice; GetItem returns the first one, "Reza", and the criteria below
            // return key 2 only once.
            Assert.Equal("Reza", ((PickItem)cache.GetItem(2L, typeof(PickItem))).Name);

            var criteria = new Criteria();
            // Like "a" keeps Ali, Reza, Again and Sara, which includes Ali only if the match
            // ignores case; NotEqualTo 3 drops Sara, leaving keys 1 and 2.
            criteria.AddAndLike("Name", "a");
            criteria.AddNotEqualTo("Key", 3);
            Assert.Equal(new long[] { 1, 2 }, cache.GetData(typeof(PickItem), criteria).Select(i => i.Key));
            var either = new Criteria();
            // StartsWith "S" matches Sara (3), OR Key = 1 adds Ali, giving keys 1 and 3.
            either.AddAndStartsWith("Name", "S");
            either.AddOREqualTo("Key", 1);
            Assert.Equal(new long[] { 1, 3 }, cache.GetData(typeof(PickItem), either).Select(i => i.Key));
            var third = new Criteria();
            third.AddEqualTo("Key", 3);
            // Key = 3 AND the either criteria leaves only Sara.
            third.AddAndCriteria(either);
            Assert.Equal(new long[] { 3 }, cache.GetData(typeof(PickItem), third).Select(i => i.Key));

            // Adds Nima (4), changes key 1 to Ali2 and removes key 2, so asking for 1, 2 and 4
            // returns only Ali2 and Nima.
            cache.UpdateCache(new[] { new PickItem { Key = 4, Name = "Nima" } }, new[] { new PickItem { Key = 1, Name = "Ali2" } }, new[] { new PickItem { Key = 2 } });
            Assert.Equal(new[] { "Ali2", "Nima" }, cache.GetItems(new List<object> { 1, 2, 4 }, typeof(PickItem)).Cast<PickItem>().Select(i => i.Name));
        }

        /// <summary>The application's bindable list of entities, as EntityTransfer takes it.</summary>
        public class EntityList<T> : BindingList<T>, IDataSource where T : IBaseEntity
        {
            public bool FireTrackingEvents { get; set; }
            public IPropertyLoader PropertyLoader { get; set; }
            public IBaseEntity MasterRow { get; set; }
            public string CollectionName { get; set; }
            public bool SingleRowChange { get; set; }
            public bool BoundedCollection { get; set; }
            /// <summary>
            /// Change sessions are always 0 and uniqueness checks always pass, so these tests
            /// depend on neither.
            /// </summary>
            public int ChangeSession { get { return 0; } }
            public bool IsUniqMember(IBaseEntity entity, string propertyName) { return true; }
            public bool IsUniqMember(IBaseEntity entity, PropertyInfo property) { return true; }
            public string TranslateFieldName(string field) { return field; }
            /// <summary>
            /// Returns the entities in this list whose ObjectState matches the one given.
            /// </summary>
            public List<IBaseEntity> GetUpdatedEntities(ObjectState state) { return this.Cast<IBaseEntity>().Where(e => e.ObjectState == state).ToList(); }
            public int CreateNewChangeSession() { return 0; }
            public TValue GetOriginalPropertyValue<TValue>(IBaseEntity entity, string propertyName) { return default(TValue); }
        }

        /// <summary>
        /// Only properties marked PropertyVisibility are expected in the export; Clone is shallow,
        /// so a cloned Letter shares its Lines list.
        /// </summary>
        public class Line : BaseEntity
        {
            [PropertyVisibility] public override long Key { get; set; }
            [PropertyVisibility] public string Text { get; set; }
            public override object Clone() { return MemberwiseClone(); }
        }

        public class Letter : BaseEntity
        {
            [PropertyVisibility] public override long Key { get; set; }
            [PropertyVisibility] public string Subject { get; set; }
            [PropertyVisibility] public DateTime Sent { get; set; }
            /// <summary>
            /// Has no PropertyVisibility, and the test expects it to be null after import.
            /// </summary>
            public string NotExported { get; set; }
            [PropertyVisibility] public EntityList<Line> Lines { get; set; } = new EntityList<Line>();
            public override object Clone() { return MemberwiseClone(); }
        }

        [Fact]
        public void EntityTransferExportsAndImportsEntities()
        {
            var letter = new Letter { Key = 7, Subject = "Hello", Sent = new DateTime(2021, 3, 21), NotExported = "x" };
            letter.Lines.Add(new Line { Key = 1, Text = "first" });
            // The Deleted line must be left out of the export, so "gone" does not appear in the
            // XML.
            letter.Lines.Add(new Line { Key = 2, Text = "gone", ObjectState = ObjectState.Deleted });
            string xml = EntityTransfer.ExportEntity(new List<IBaseEntity> { letter });
            Assert.DoesNotContain("gone", xml);

            var letters = new EntityList<Letter>();
            // Importing with true adds the new entity to the list and gives it Key 0; importing
            // with false keeps Key 7.
            var copy = (Letter)EntityTransfer.ImportEntity(letters, xml, true).Single();
            Assert.Same(copy, letters.Single());
            Assert.Equal(0, copy.Key);
            Assert.Equal("Hello", copy.Subject);
            Assert.Equal(new DateTime(2021, 3, 21), copy.Sent);
            Assert.Null(copy.NotExported);
            Assert.Equal("first", copy.Lines.Single().Text);
            Assert.Equal(7, ((Letter)EntityTransfer.ImportEntity(new EntityList<Letter>(), xml, false).Single()).Key);
        }
    
        [Fact]
        public void LogHandlerWritesTheConfiguredLevelsToTheRollingFile()
        {
            // A unique marker lets the test pick its own lines out of a shared log file.
            string marker = Guid.NewGuid().ToString("N");
            // App.config turns debug and warn off.
            LogHandler.Debug("debug " + marker);
            LogHandler.Warn("warn " + marker);
            LogHandler.Info("info " + marker);
            LogHandler.Error("error " + marker, new InvalidOperationException("broken " + marker));
            LogHandler.Fatal("fatal " + marker);

            // The log file is Logging/<domain friendly name>.log under the base directory.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logging", AppDomain.CurrentDomain.FriendlyName + ".log");
            var lines = new List<string>();
            // Polls up to 100 times at 100 ms (about 10 s) until the fatal line shows up, since
            // the writes may land after the calls return.
            for (int i = 0; i < 100 && !lines.Any(l => l.Contains("fatal " + marker)); i++)
            {
                Thread.Sleep(100);
                // FileShare.ReadWrite lets the test read while the logger still holds the file
                // open for writing.
                if (File.Exists(file))
                    using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        lines = reader.ReadToEnd().Split('\n').Where(l => l.Contains(marker)).ToList();
            }
            // Four lines: info, error, the exception's own line carrying its message, and fatal;
            // debug and warn must be absent.
            Assert.Equal(4, lines.Count);
            Assert.Contains(" INFO ", lines[0]);
            Assert.Contains(" ERROR ", lines[1]);
            Assert.Contains("broken " + marker, lines[2]);
            Assert.Contains(" FATAL ", lines[3]);
        }

        [Fact]
        public void ZipHelperAndTempFiles()
        {
            var when = new DateTime(2021, 3, 21);
            // A DateTime survives a zip round trip; 5000 repeated bytes must compress below 1000;
            // garbage input must throw exactly Exception.
            Assert.Equal(when, ZipHelper.Extract<DateTime>(ZipHelper.Zip(when)));
            var bytes = System.Text.Encoding.UTF8.GetBytes(new string('a', 5000));
            byte[] zipped = ZipHelper.Zip(bytes);
            Assert.True(zipped.Length < 1000);
            Assert.Equal(bytes, ZipHelper.Extract<byte[]>(zipped));
            Assert.Throws<Exception>(() => ZipHelper.Extract<byte[]>(new byte[] { 1, 2, 3 }));

            // The attached file is expected to hold the unzipped bytes, not the zipped ones.
            string attached = TempFileHandler.Instance.AttachFile(zipped, "txt");
            Assert.Equal(bytes, File.ReadAllBytes(attached));
            string temp = TempFileHandler.Instance.GetTempFile("tmp");
            File.WriteAllText(temp, "x");
            foreach (var path in new[] { attached, temp })
            {
                // The handler knows its files by name.
                TempFileHandler.Instance.ReleaseFile(path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1));
                // Each file must be deleted once it is released by name.
                Assert.False(File.Exists(path));
            }
        }
    }
}
