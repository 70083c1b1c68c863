/*
 * Tests for the entity layer, run against small fixture types declared at the top. They cover
 * copying DTOs onto EF4 and EF6 entity objects and back, gathering rows into persistence boxes,
 * settings, captions and object locks, and splitting filter text. They then check change tracking
 * and editing master, detail and extender rows through DataSource and SmartDataSource into save
 * packages. ConfigurationSetting.Instance and ObjectLockManager.Instance are shared singletons, so
 * the tests that change them put them back or clear their locks before they end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common.DTO;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;
using EnterpriseFramework.Entity;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Entity.SmartCommon;
using EnterpriseFramework.Entity.Synchronization;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common;
using EnterpriseFramework.Validation.Modeler.Attributes;
using Xunit;
using Ef4 = System.Data.Objects.DataClasses;
using Ef6 = System.Data.Entity.Core.Objects.DataClasses;

namespace Security.Tests
{
    public class Customer4 : Ef4.EntityObject { }
    public class Line4 : Ef4.EntityObject { public int Qty { get; set; } }
    /// <summary>
    /// The properties that OrderDto marks with ProjectionMap have counterparts of the same names
    /// here, and Customer4Reference is the reference that CustomerId's EntityRef for Customer4
    /// fills.
    /// </summary>
    public class Order4 : Ef4.EntityObject
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public int Order_RowVersion { get; set; }
        public DateTime? CreatedOn { get; set; }
        public Line4 Line { get; set; }
        public Ef4.EntityReference<Customer4> Customer4Reference { get; } = new Ef4.EntityReference<Customer4>();
    }
    public class Customer6 : Ef6.EntityObject { }
    public class Line6 : Ef6.EntityObject { public int Qty { get; set; } }
    public class Order6 : Ef6.EntityObject
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public int Order_RowVersion { get; set; }
        /// <summary>
        /// Unlike Order4, this entity's CreatedOn carries ServerDateTime itself.
        /// </summary>
        [ServerDateTime] public DateTime? CreatedOn { get; set; }
        public Line6 Line { get; set; }
        public Ef6.EntityReference<Customer6> Customer6Reference { get; } = new Ef6.EntityReference<Customer6>();
    }
    /// <summary>
    /// A target with no EntityKey and no entity references, used to check that the projector still
    /// copies plain values into such a class.
    /// </summary>
    public class OrderPoco
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public int Order_RowVersion { get; set; }
        public DateTime? CreatedOn { get; set; }
        public object Line { get; set; }
    }

    /// <summary>
    /// Order4Dto's Line has this type, so the nested Qty is projected onto Line4 (2 in,
    /// entity.Line.Qty is 2 out).
    /// </summary>
    [ProjectionMap(typeof(Line4))] public class Line4Dto { [ProjectionMap] public int Qty { get; set; } }
    [ProjectionMap(typeof(Line6))] public class Line6Dto { [ProjectionMap] public int Qty { get; set; } }
    public class OrderDto
    {
        /// <summary>
        /// The test expects the entity's EntityKey to hold a member "Id" with the value 7 taken
        /// from here.
        /// </summary>
        [ProjectionMap, EntityKey(Container = "Shop.Orders")] public long Id { get; set; }
        [ProjectionMap] public string Title { get; set; }
        [ProjectionMap] public int Order_RowVersion { get; set; }
        /// <summary>
        /// With ServerDateTime the DTO's CreatedOn (2001-02-03) is not kept: the entity gets a time
        /// within a minute of now.
        /// </summary>
        [ProjectionMap, ServerDateTime] public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// One EntityRef per entity type: CustomerId 3 becomes the key value of Customer4Reference
        /// or Customer6Reference, depending on which entity is the target.
        /// </summary>
        [EntityRef(Container = "Shop.Customers", KeyName = "Id", ReferenceEntityType = typeof(Customer4))]
        [EntityRef(Container = "Shop.Customers", KeyName = "Id", ReferenceEntityType = typeof(Customer6))]
        public long CustomerId { get; set; }
    }
    public class Order4Dto : OrderDto { [ProjectionMap] public Line4Dto Line { get; set; } = new Line4Dto(); }
    public class Order6Dto : OrderDto { [ProjectionMap] public Line6Dto Line { get; set; } = new Line6Dto(); }

    /// <summary>
    /// PersistenceBox writes State on these rows (Inserted, Updated, Deleted), and a repeat of the
    /// same type and Key is not added twice.
    /// </summary>
    public class KeyedRow : IEntityKey
    {
        public long Key { get; set; }
        public EntityState State { get; set; }
    }
    /// <summary>
    /// Only RowState and UnderlayEntity matter to the box; the property accessors return null and
    /// the setter does nothing.
    /// </summary>
    public class RowWrapper : IEntityBase
    {
        public EntityState RowState { get; set; }
        public object UnderlayEntity { get; set; }
        public object GetPropertyNullableValue(string propertyName) { return null; }
        public object GetPropertyValue(string propertyName) { return null; }
        public void SetPropertyValue(string propertyName, object Value) { }
    }
    /// <summary>Converts a wrapper into its row and a row shared by all wrappers.</summary>
    public class RowAssembler : ISmartDataSourceAssemblerBase
    {
        /// <summary>
        /// Every Convert call returns this same instance, so the box receives it once per call.
        /// </summary>
        public KeyedRow Shared = new KeyedRow { Key = 99 };
        /// <summary>
        /// Copied into ForcePersistantState, which makes the box route rows by their own State.
        /// </summary>
        public bool Force;
        public AssemblerConvertionResult Convert(object source, object target)
        {
            // The result lists the given target first and then Shared, so one call hands the box
            // two rows.
            return new AssemblerConvertionResult { ForcePersistantState = Force, Result = { target, Shared } };
        }
    }

    /// <summary>
    /// Only properties marked PropertyChangeTrack are followed by the change tracker; the tests
    /// change Title here.
    /// </summary>
    public class OrderRow : BaseDTO
    {
        public override long Key { get; set; }
        [PropertyChangeTrack] public string Title { get; set; }
    }
    /// <summary>
    /// Both OrderId and Qty are tracked; when only Qty changes, only Qty is listed.
    /// </summary>
    public class LineRow : BaseDTO
    {
        public override long Key { get; set; }
        [PropertyChangeTrack] public long OrderId { get; set; }
        [PropertyChangeTrack] public int Qty { get; set; }
    }

    /// <summary>
    /// The DTO that ItemAssembler fills from an ItemRow.
    /// </summary>
    public class ItemDto : BaseDTO
    {
        public override long Key { get; set; }
        public string Name { get; set; }
    }
    /// <summary>
    /// Name's setter goes through SetPropertyValue, so writing it directly on a row raises the
    /// SmartDataSource's edit events.
    /// </summary>
    public class ItemRow : BindableDTO
    {
        private string _name;
        public override string ParentKeyName { get { return null; } }
        public override long ParentKey { get; set; }
        public override long Key { get; set; }
        /// <summary>
        /// Shallow copy: _name and the keys are copied as they are.
        /// </summary>
        public override object Clone() { return MemberwiseClone(); }
        /// <summary>
        /// An empty name fails NotEmptyString, and a name of four characters such as "long" fails
        /// StringLength, whose limit is 3.
        /// </summary>
        [PropertyVisibility, NotEmptyString, StringLength(Maximum = 3)]
        public string Name { get { return _name; } set { SetPropertyValue("Name", ref _name, value); } }
    }
    /// <summary>Converts a row into its DTO; other rows (extender values) are kept as they are.</summary>
    public class ItemAssembler : ISmartDataSourceAssembler
    {
        public AssemblerConvertionResult Convert(object source, object target)
        {
            // The target is null as an ItemDto when the call is for another kind of row; the
            // source is then returned unchanged.
            var dto = target as ItemDto;
            if (dto != null)
            {
                dto.Key = ((ItemRow)source).Key;
                dto.Name = ((ItemRow)source).Name;
            }
            // For example, the PropertyEntityValue of an extender column passes through here as
            // itself and reaches NewEnities.
            return new AssemblerConvertionResult { Result = { dto ?? source } };
        }
        /// <summary>
        /// Always reports true, whatever the arguments.
        /// </summary>
        public bool ReLoad(SmartDataSource parentDS, BindableDTO bindableDTO, System.Collections.IList relatedDS, string prop) { return true; }
    }

    public class EntityTests
    {
        /// <summary>
        /// Every order built here has Id 7, Title "t", row version 4, CustomerId 3 and CreatedOn
        /// 2001-02-03.
        /// </summary>
        static T NewOrder<T>(object line) where T : OrderDto, new()
        {
            var dto = new T { Id = 7, Title = "t", Order_RowVersion = 4, CustomerId = 3, CreatedOn = new DateTime(2001, 2, 3) };
            // Line is set by reflection because Order4Dto and Order6Dto declare it with different
            // types; null is allowed.
            typeof(T).GetProperty("Line").SetValue(dto, line, null);
            return dto;
        }

        [Fact]
        public void EntityProjector_CopiesDtoOntoEf4EntityAndBack()
        {
            var projector = new EntityProjector();
            // Copy fills the Order4 instance passed in and returns it as object.
            var entity = (Order4)projector.FromDataTransferObject.Copy(NewOrder<Order4Dto>(new Line4Dto { Qty = 2 }), new Order4());

            Assert.Equal(7L, entity.EntityKey.EntityKeyValues.Single(m => m.Key == "Id").Value);
            Assert.Equal(3L, entity.Customer4Reference.EntityKey.EntityKeyValues[0].Value);
            // Row version 4 arrives as 5: it is raised by one on the way to the entity, and the
            // copy back keeps the 5.
            Assert.Equal(5, entity.Order_RowVersion);
            Assert.True((DateTime.Now - entity.CreatedOn.Value).TotalMinutes < 1);
            // Besides being current, the server time has its milliseconds cut to zero.
            Assert.Equal(0, entity.CreatedOn.Value.Millisecond);
            Assert.Equal(2, entity.Line.Qty);

            // One DTO comes back per input element, even when both elements are the same entity.
            var back = projector.FromEntityObject.CopyArray<Order4Dto>(new object[] { entity, entity });
            Assert.Equal(2, back.Length);
            Assert.All(back, d => Assert.Equal(new object[] { 7L, "t", 5, 3L, 2 },
                new object[] { d.Id, d.Title, d.Order_RowVersion, d.CustomerId, d.Line.Qty }));

            // A target without EntityKey or references takes the plain values.
            var poco = projector.FromDataTransferObject.Copy<OrderPoco>(NewOrder<Order4Dto>(null));
            Assert.Equal("t", poco.Title);
        }

        [Fact]
        public void EF6EntityProjector_CopiesDtoOntoEf6EntityAndBack()
        {
            // The same checks as for EF4, except the milliseconds of CreatedOn.
            var projector = new EF6EntityProjector(true);
            var entity = (Order6)projector.FromDataTransferObject.Copy(NewOrder<Order6Dto>(new Line6Dto { Qty = 2 }), new Order6());

            Assert.Equal(7L, entity.EntityKey.EntityKeyValues.Single(m => m.Key == "Id").Value);
            Assert.Equal(3L, entity.Customer6Reference.EntityKey.EntityKeyValues[0].Value);
            // The EF6 projector also raises the row version from 4 to 5.
            Assert.Equal(5, entity.Order_RowVersion);
            Assert.True((DateTime.Now - entity.CreatedOn.Value).TotalMinutes < 1);
            Assert.Equal(2, entity.Line.Qty);

            var back = projector.FromEntityObject.CopyArray<Order6Dto>(new object[] { entity });
            Assert.Equal(new object[] { 7L, "t", 5, 3L, 2 },
                new object[] { back[0].Id, back[0].Title, back[0].Order_RowVersion, back[0].CustomerId, back[0].Line.Qty });
        }
    
        [Fact]
        public void PersistencePakage_GathersEntitiesOnceThroughItsAssembler()
        {
            var assembler = new RowAssembler();
            // The box's Validate is the package's, so each Add call goes through the package's
            // RowAssembler.
            var package = new PersistencePakage { DataSourceAssembler = assembler };
            var box = new PersistenceBox { Validate = package.Validate };
            KeyedRow added = new KeyedRow { Key = 1 }, changed = new KeyedRow { Key = 2 }, removed = new KeyedRow { Key = 3 };
            box.AddNewEntity(new RowWrapper { UnderlayEntity = added });
            // The same row is added a second time; it is still expected only once.
            box.AddNewEntity(new RowWrapper { UnderlayEntity = added });
            box.AddModifyEntity(new RowWrapper { UnderlayEntity = changed });
            var removing = new RowWrapper { UnderlayEntity = removed };
            box.AddRemoveEntity(removing);
            package.AddBox(box);

            // Shared comes back from all four Convert calls, yet it appears once and only among
            // the new rows, where it came first: a row already gathered is not gathered again in
            // any list.
            Assert.Equal(new object[] { added, assembler.Shared }, box.NewEnities);
            Assert.Equal(new object[] { changed }, box.ModifyEnities);
            Assert.Equal(new object[] { removed }, box.DeletedEnities);
            // The removed row's wrapper is marked Deleted as well as the row under it.
            Assert.Equal(new[] { EntityState.Inserted, EntityState.Updated, EntityState.Deleted, EntityState.Deleted },
                new[] { added.State, changed.State, removed.State, removing.RowState });

            // An assembler that forces the rows' own State routes them by its name.
            var forced = new PersistenceBox { Validate = new PersistencePakage { DataSourceAssembler = new RowAssembler { Force = true } }.Validate };
            forced.AddNewEntity(new RowWrapper { UnderlayEntity = new KeyedRow { Key = 4, State = EntityState.Deleted } });
            // The count of 2 covers the row whose State is Deleted and the assembler's Shared row.
            Assert.Equal(2, forced.DeletedEnities.Count);

            // Without an assembler a second row of the same type and key is a repeat.
            var plain = new PersistenceBox();
            plain.AddNewEntity(new KeyedRow { Key = 5 });
            plain.AddNewEntity(new KeyedRow { Key = 5 });
            // Both rows are KeyedRow with Key 5, so the second one is dropped.
            Assert.Single(plain.NewEnities);
        }

        [Fact]
        public void Identity_And_ConfigurationSetting_GiveKeysAndSettings()
        {
            // Each read of Key yields a new value.
            Assert.NotEqual(Identity.Instance.Key, Identity.Instance.Key);
            var settings = ConfigurationSetting.Instance;
            // Expected values of the shared ConfigurationSetting; a missing key reads as false in
            // GetBoolData, and GetData returns the stored text "true".
            Assert.Equal("Security", settings.SystemTitle);
            Assert.Equal(LanguageType.English, settings.SystemDefaultLanguage);
            Assert.True(settings.HasCurrencyUnit && settings.GetBoolData("HasCurrencyUnit"));
            Assert.False(settings.GetBoolData("NoSuchSetting"));
            Assert.Equal("true", settings.GetData("HasCurrencyUnit"));
        }

        [Fact]
        public void DescriptionHelper_ReadsCaptionsOfTheLanguage()
        {
            // The two-argument form, with the entity name "Order", gives the same caption; a name
            // with no caption comes back unchanged, as "Unknown" shows.
            Assert.Equal("عنوان كالا", DescriptionHelper.Instance.GetCaption("Title"));
            Assert.Equal("عنوان كالا", DescriptionHelper.Instance.GetCaption("Order", "Title"));
            Assert.Equal("Unknown", DescriptionHelper.Instance.GetCaption("Unknown"));
            // The language is a setting of the shared singleton, so the finally block sets it back
            // to default(LanguageType) for the other tests.
            ConfigurationSetting.Instance.LanguageType = LanguageType.English;
            try
            {
                Assert.Equal("Heading", DescriptionHelper.Instance.GetCaption("Title"));
            }
            finally
            {
                ConfigurationSetting.Instance.LanguageType = default(LanguageType);
            }
        }

        [Fact]
        public void ObjectLockManager_LocksPerContextUntilCleared()
        {
            var locks = ObjectLockManager.Instance;
            // One lock by instance (TargetId) and one by type (TargetType), on the shared
            // ObjectLockManager.Instance.
            var row = new ObjectStateHelper { LockType = EnmLocktType.LockInstance, TargetId = 424242 };
            var type = new ObjectStateHelper { LockType = EnmLocktType.LockType, TargetType = "Order424242" };
            // Ids equal in value but boxed apart, as two calls of one caller give them.
            object context = 7L, sameContext = 7L;
            // The first context to ask takes the lock and is allowed; another boxed 7L is refused,
            // so contexts are told apart as objects, not by value.
            Assert.True(locks.CanEdit(row, context));
            Assert.False(locks.CanEdit(row, sameContext));
            Assert.True(locks.CanEdit(type, context));
            // A type name built as a new string with the same characters is refused too, so target
            // types are compared by text.
            Assert.False(locks.CanEdit(new ObjectStateHelper { LockType = EnmLocktType.LockType, TargetType = new string("Order424242".ToCharArray()) }, sameContext));
            locks.ClearLock(row, sameContext);
            locks.ClearLock(type, sameContext);
            // After the other context's clear calls, the holder can still edit; the final clears
            // by the holder leave no lock of these targets in the singleton.
            Assert.True(locks.CanEdit(row, context));
            Assert.True(locks.CanEdit(type, context));
            locks.ClearLock(row, context);
            locks.ClearLock(type, context);
        }

        [Fact]
        public void FilterExpressions_SplitsAtAndThenOr()
        {
            // Splitting ignores the case of the keywords: "AND" and "or" both divide, giving three
            // parts in order.
            var parts = new FilterExpressions("a=1 AND b='x' or c=3");
            Assert.Equal(new[] { "a=1", "b='x'", "c=3" },
                Enumerable.Range(0, parts.Count).Select(i => parts.Item(i).Expression));
        }
    
        [Fact]
        public void TrackableEntity_TracksDirtyStateOldValuesHistoryAcceptAndReject()
        {
            var line = new LineRow { Qty = 5 };
            var row = new TrackableEntity(line);
            var qty = row.GetProperty("Qty");
            qty.Value = 7;
            // A repeat of the same value is not a new change: the history after the writes 7, 7
            // and 9 is 7, 9.
            qty.Value = 7;
            Assert.Equal(PropertyValueState.Dirty, qty.State);
            // OldValue stays the value before the first edit, 5.
            Assert.Equal(5, qty.OldValue);
            Assert.Equal(EntityState.Modified, row.RowState);
            Assert.Contains("Qty", row.GetDirtyProperties());
            qty.Value = 9;
            Assert.Equal(new object[] { 7, 9 }, qty.GetChangeHistory().Select(h => h.HistoryValue));

            // Reject writes 5 back into the LineRow itself and marks the property Unchanged again.
            row.RejectChanges();
            Assert.Equal(new object[] { 5, 5, PropertyValueState.Unchanged }, new object[] { line.Qty, qty.Value, qty.State });
            qty.Value = 8;
            // Accept makes 8 the baseline and drops the old value, so a later reject keeps 8.
            row.AcceptChanges();
            Assert.False(qty.HasOldValue);
            row.RejectChanges();
            Assert.Equal(8, line.Qty);
        }

        [Fact]
        public void EntityChangeTracker_RejectsAfterItsHistoryIsCleared()
        {
            var line = new LineRow { Qty = 5 };
            var tracker = new EntityChangeTracker();
            tracker.Track(line, line.GetType());
            tracker.ClearHistory(line);
            // A reject with its history cleared must not fail and leaves the row as it was.
            tracker.RejectChanges(line);
            Assert.Equal(5, line.Qty);
        }

        [Fact]
        public void EntityChangeTracker_ListsOnlyChangedPropertiesAndNothingAfterClear()
        {
            var line = new LineRow { OrderId = 1, Qty = 5 };
            var tracker = new EntityChangeTracker();
            tracker.Track(line, line.GetType());
            line.Qty = 7;
            // OrderId was not changed, so Qty is the only entry, with old value 5 and current
            // value 7.
            var change = tracker.GetChangeHistory(line).Single();
            Assert.Equal(new object[] { "Qty", 5, 7 }, new object[] { change.PropertyName, change.HistoryValue, change.CurrentValue });
            tracker.ClearHistory(line);
            Assert.Empty(tracker.GetChangeHistory(line));
            Assert.Empty(tracker.GetChangeHistory(line, "Qty"));

            var order = new OrderRow { Title = "b" };
            // An empty array is accepted; then rows of two types are tracked in one call, one of
            // them already tracked.
            tracker.TrackAll(new object[0]);
            tracker.TrackAll(new object[] { line, order });
            order.Title = "c";
            Assert.Equal("Title", tracker.GetChangeHistory(order).Single().PropertyName);
        }

        static DataSource Orders()
        {
            // Two master orders, Key 1 titled "b" and Key 2 titled "a"; the "lnkLines" relation
            // matches LineRow.OrderId to the master key, and both lines belong to order 1.
            var ds = new DataSource(BindableEntity.CreateList(new object[] { new OrderRow { Key = 1, Title = "b" }, new OrderRow { Key = 2, Title = "a" } }), null);
            ds.CreateReference("lnkLines", "OrderId", new List<LineRow> { new LineRow { Key = 11, OrderId = 1, Qty = 1 }, new LineRow { Key = 12, OrderId = 1, Qty = 2 } }, typeof(LineRow));
            return ds;
        }

        [Fact]
        public void DataSource_EditsMasterAndDetailRowsIntoASavePackage()
        {
            var ds = Orders();
            // The relation can be read by master key or by master row.
            var lines = ds.GetRelation(1L, "lnkLines");
            Assert.Equal(new[] { 11L, 12L }, lines.Select(l => (long)l.RealObjectId));
            // Order 2 has no lines, yet its relation holds one row, in the Temporary state.
            Assert.Equal(EntityState.Temporary, ds.GetRelation(ds[1], "lnkLines").Single().RowState);

            // HasChild becomes true once a detail row is edited.
            Assert.False(ds[0].HasChild);
            lines[0].SetPropertyValue("Qty", 5);
            Assert.True(ds[0].HasChild);
            var added = (BindableEntity)lines.AddNew();
            lines.RemoveAt(1);
            ds[1].SetPropertyValue("Title", "c");
            var order = (BindableEntity)ds.AddNew();
            // A line added through the relation list takes OrderId 1 from its master.
            Assert.Equal(1L, ((LineRow)added.UnderlayEntity).OrderId);
            Assert.Equal(new[] { EntityState.Modified, EntityState.New, EntityState.Modified, EntityState.New },
                new[] { lines[0].RowState, added.RowState, ds[1].RowState, order.RowState });

            var boxes = ds.GetChanges().PersitEnities;
            Assert.Equal(3, boxes.Count);
            Assert.Equal(new object[] { lines[0].UnderlayEntity }, boxes[0].ModifyEnities);
            Assert.Equal(new object[] { added.UnderlayEntity }, boxes[0].NewEnities);
            Assert.Equal(12L, ((LineRow)boxes[0].DeletedEnities.Single()).Key);
            Assert.Equal(new object[] { ds[1].UnderlayEntity }, boxes[1].ModifyEnities);
            Assert.Equal(new object[] { order.UnderlayEntity }, boxes[2].NewEnities);
            Assert.Equal(EntityState.Inserted, ((OrderRow)order.UnderlayEntity).State);

            // After accepting, nothing remains to save and the new order counts as Original.
            ds.AcceptChanges();
            Assert.False(ds.HasChanges());
            Assert.Equal(EntityState.Original, order.RowState);
        }

        [Fact]
        public void DataSource_SortsSearchesFiltersAndRejects()
        {
            var ds = Orders();
            // Sorting by Title puts "a" first, so Find gives index 1 for "b".
            var title = TypeDescriptor.GetProperties(ds[0])["Title"];
            ((IBindingList)ds).ApplySort(title, ListSortDirection.Ascending);
            Assert.Equal(new[] { "a", "b" }, ds.Select(r => r.GetPropertyValue("Title")));
            Assert.Equal(1, ((IBindingList)ds).Find(title, "b"));
            // A condition may name the property with or without "me."; only "b" matches here.
            ds.Filter = "me.Title = 'b' or Title = 'c'";
            Assert.Equal("b", ds.Single().GetPropertyValue("Title"));
            ds.Filter = "me.Title = 'z'";
            // No row has been edited yet, so there is nothing to save while the filter hides every
            // row.
            Assert.Empty(ds.GetChanges().PersitEnities);
            ds.RemoveFilter();

            ds[0].SetPropertyValue("Title", "x");
            // After the sort, index 0 is "a", now renamed "x", and index 1 is "b", now removed, so
            // the next filter shows only "x".
            ds.RemoveAt(1);
            ds.Filter = "me.Title = 'b' or Title = 'x'";
            Assert.Equal("x", ds.Single().GetPropertyValue("Title"));
            ds.RemoveFilter();
            ds.AddNew();
            // Reject undoes the edit, brings back the removed row and drops the added one; the
            // titles are compared sorted.
            ds.RejectChanges();
            Assert.Equal(new object[] { "a", "b" }, ds.Select(r => r.GetPropertyValue("Title")).OrderBy(t => t));
            Assert.All(ds, r => Assert.Equal(EntityState.Original, r.RowState));
        }
    
        static SmartDataSource Items(List<BindableDTO> rows, List<string> events)
        {
            // ItemAssembler turns ItemRow rows into ItemDto; the handlers record each before and
            // after event with the row's key.
            var ds = new SmartDataSource(typeof(ItemRow), typeof(ItemDto), rows, new ItemAssembler());
            ds.OnBeforeEditRow += (s, e) => events.Add("edit " + e.Row.Key);
            ds.OnAfterEditRow += (s, e) => events.Add("edited " + e.Row.Key);
            ds.OnBeforeNewRow += (s, e) => events.Add("new");
            ds.OnAfterNewRow += (s, e) => events.Add("added");
            ds.OnBeforeDeleteRow += (s, e) => events.Add("delete " + e.Row.Key);
            ds.OnAfterDeleteRow += (s, e) => events.Add("deleted " + e.Row.Key);
            return ds;
        }

        static List<BindableDTO> ItemRows()
        {
            // Each row carries an ItemDto as its UnderlayEntity.
            return new List<BindableDTO> { new ItemRow { Key = 1, Name = "a", UnderlayEntity = new ItemDto() }, new ItemRow { Key = 2, Name = "b", UnderlayEntity = new ItemDto() } };
        }

        [Fact]
        public void SmartDataSource_TracksRowsEventsAndChangesThenAccepts()
        {
            var events = new List<string>();
            var rows = ItemRows();
            var ds = Items(rows, events);
            ((ItemRow)rows[0]).Name = "c";
            var added = (ItemRow)ds.AddNew();
            ds.Remove(rows[1]);
            // Editing, adding and removing each raise a before and an after event, in that order.
            Assert.Equal(new[] { "edit 1", "edited 1", "new", "added", "delete 2", "deleted 2" }, events);
            // A row made by AddNew is NewVolatile, not New.
            Assert.Equal(new[] { EntityState.Modified, EntityState.NewVolatile, EntityState.Deleted },
                new[] { rows[0].RowState, added.RowState, rows[1].RowState });

            // The boxes hold the DTOs made by the assembler: the edited one named "c", the new one
            // with the new row's key, and the removed one marked Deleted.
            var boxes = ds.GetChanges().PersitEnities;
            Assert.Equal("c", ((ItemDto)boxes[0].ModifyEnities.Single()).Name);
            Assert.Equal(added.Key, ((ItemDto)boxes[1].NewEnities.Single()).Key);
            Assert.Equal(EntityState.Deleted, ((ItemDto)boxes[2].DeletedEnities.Single()).State);

            ds.AcceptChanges();
            Assert.All(ds, r => Assert.Equal(EntityState.Unchanged, r.RowState));
            Assert.False(ds.HasChanges());
        }

        [Fact]
        public void SmartDataSource_RejectsRestoresAndValidates()
        {
            var rows = ItemRows();
            var ds = Items(rows, new List<string>());
            ds.Remove(rows[1]);
            // The first restore of key 2 succeeds, while a second has nothing left to restore and
            // returns false.
            Assert.True(ds.RestoreDeleted(2));
            Assert.False(ds.RestoreDeleted(2));
            Assert.Equal(new[] { EntityState.Unchanged, EntityState.Unchanged }, ds.Select(r => r.RowState).ToArray());

            ((ItemRow)rows[0]).Name = "c";
            ds.AddNew();
            ds.Remove(rows[1]);
            // Reject undoes the edit, the add and the removal together, leaving "a" and "b"
            // unchanged.
            ds.RejectChanges();
            Assert.Equal(new object[] { "a", "b" }, ds.Select(r => ((ItemRow)r).Name).OrderBy(n => n));
            Assert.All(ds, r => Assert.Equal(EntityState.Unchanged, r.RowState));

            var row = (ItemRow)rows[0];
            row.Name = "";
            // Validate returns false, and the indexer gives the message for Name, which contains
            // "(Name)".
            Assert.False(row.Validate(row));
            Assert.Contains("(Name)", row["Name"]);
            row.Name = "long";
            Assert.False(row.Validate(row));
            // The error for a name that is too long mentions the limit 3.
            Assert.Contains("3", row.Error);
        }

        /// <summary>
        /// Registers string attribute-extender columns of these names on the row and gives the first one's property.
        /// </summary>
        static PropertyDescriptor ExtenderColumn(BindableDTO row, params string[] names)
        {
            // Each name becomes a string column with a null default.
            var handler = new EnterpriseFramework.Entity.SmartCommon.AttributeExtendHandler();
            foreach (string name in names)
                handler.RegisterAttribute(name, typeof(string), null);
            // When a column value is added, the extender raises a change of the first column's
            // name on the master row.
            row.Extender = new BindableDTOExtender { extender_ExtenderAdded = e => e.MasterRow.OnPropertyChanged(e.MasterRow, names[0]) };
            row.Extender.Register(handler, row, row);
            // The registered columns appear as properties of the row, found through
            // TypeDescriptor.
            return TypeDescriptor.GetProperties(row)[names[0]];
        }

        [Fact]
        public void AttributeExtender_ColumnsAreReadWrittenAndSaved()
        {
            // Made without a list of rows, the source holds exactly one row, which Single reads.
            var ds = new SmartDataSource(typeof(ExtenderDTO), typeof(ItemDto), new ItemAssembler());
            var row = ds.Single();
            var color = ExtenderColumn(row, "Color");
            color.SetValue(row, "red");
            Assert.Equal("red", color.GetValue(row));
            // Writing a column value makes the row NewVolatile.
            Assert.Equal(EntityState.NewVolatile, row.RowState);

            // The saved row is a PropertyEntityValue carrying the column name, the value and the
            // row's Key as ParentKey.
            var value = (PropertyEntityValue)ds.GetChanges().PersitEnities.Single().NewEnities.Single();
            Assert.Equal(new object[] { "Color", "red", row.Key }, new object[] { value.PropertyValue_Name, value.PropertyValue_Value, value.ParentKey });

            // Two columns set on one row are both saved.
            var twoColumns = new SmartDataSource(typeof(ExtenderDTO), typeof(ItemDto), new ItemAssembler());
            var other = twoColumns.Single();
            ExtenderColumn(other, "Color", "Size").SetValue(other, "red");
            TypeDescriptor.GetProperties(other)["Size"].SetValue(other, "M");
            Assert.Equal(new object[] { "Color", "Size" }, twoColumns.GetChanges().PersitEnities.Single().NewEnities
                .Cast<PropertyEntityValue>().Select(v => v.PropertyValue_Name).OrderBy(n => n));

            // A value model handed in for a column, not made by Register, tracks its writes too.
            var handed = new SmartDataSource(typeof(ExtenderDTO), typeof(ItemDto), new ItemAssembler()).Single();
            var handler = new EnterpriseFramework.Entity.SmartCommon.AttributeExtendHandler();
            handler.RegisterAttribute("Size", typeof(string), "S");
            // A value model made beforehand, in the Fetched state with "S", is registered for the
            // column.
            var size = new PropertyEntityValue(null) { RowState = EntityState.Fetched, PropertyValue_Value = "S" };
            handler.RegisteExtenderObjectModel(size, "Size");
            handed.Extender = new BindableDTOExtender();
            handed.Extender.Register(handler, handed, handed);
            TypeDescriptor.GetProperties(handed)["Size"].SetValue(handed, "M");
            // A write through the column moves the handed-in model from Fetched to Changed and
            // stores "M".
            Assert.Equal(new object[] { EntityState.Changed, "M" }, new object[] { size.RowState, size.PropertyValue_Value });
        }

        [Fact]
        public void AttributeExtender_ColumnEditedAgainAfterAcceptIsSavedAgain()
        {
            // No assembler is given here; the extender value is still saved.
            var ds = new SmartDataSource(typeof(ExtenderDTO), typeof(ItemDto), null);
            var row = ds.Single();
            var weight = ExtenderColumn(row, "Weight");
            weight.SetValue(row, "Weight edited");
            ds.GetChanges();
            ds.AcceptChanges();

            weight.SetValue(row, "Weight edited again");
            // After the accept, the second edit is saved again, now among the modified rows, and
            // the row is Modified.
            var changes = ds.GetChanges().PersitEnities.Single().ModifyEnities;
            Assert.Equal(new object[] { "Weight edited again", EntityState.Modified },
                new object[] { changes.OfType<PropertyEntityValue>().Single().PropertyValue_Value, row.RowState });
        }
    }
}
