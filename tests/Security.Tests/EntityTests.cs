using System;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;
using EnterpriseFramework.Entity;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Entity.Projection;
using Xunit;
using Ef4 = System.Data.Objects.DataClasses;
using Ef6 = System.Data.Entity.Core.Objects.DataClasses;

namespace Security.Tests
{
    public class Customer4 : Ef4.EntityObject { }
    public class Line4 : Ef4.EntityObject { public int Qty { get; set; } }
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
        [ServerDateTime] public DateTime? CreatedOn { get; set; }
        public Line6 Line { get; set; }
        public Ef6.EntityReference<Customer6> Customer6Reference { get; } = new Ef6.EntityReference<Customer6>();
    }
    public class OrderPoco
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public int Order_RowVersion { get; set; }
        public DateTime? CreatedOn { get; set; }
        public object Line { get; set; }
    }

    [ProjectionMap(typeof(Line4))] public class Line4Dto { [ProjectionMap] public int Qty { get; set; } }
    [ProjectionMap(typeof(Line6))] public class Line6Dto { [ProjectionMap] public int Qty { get; set; } }
    public class OrderDto
    {
        [ProjectionMap, EntityKey(Container = "Shop.Orders")] public long Id { get; set; }
        [ProjectionMap] public string Title { get; set; }
        [ProjectionMap] public int Order_RowVersion { get; set; }
        [ProjectionMap, ServerDateTime] public DateTime? CreatedOn { get; set; }
        [EntityRef(Container = "Shop.Customers", KeyName = "Id", ReferenceEntityType = typeof(Customer4))]
        [EntityRef(Container = "Shop.Customers", KeyName = "Id", ReferenceEntityType = typeof(Customer6))]
        public long CustomerId { get; set; }
    }
    public class Order4Dto : OrderDto { [ProjectionMap] public Line4Dto Line { get; set; } = new Line4Dto(); }
    public class Order6Dto : OrderDto { [ProjectionMap] public Line6Dto Line { get; set; } = new Line6Dto(); }

    public class KeyedRow : IEntityKey
    {
        public long Key { get; set; }
        public EntityState State { get; set; }
    }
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
        public KeyedRow Shared = new KeyedRow { Key = 99 };
        public bool Force;
        public AssemblerConvertionResult Convert(object source, object target)
        {
            return new AssemblerConvertionResult { ForcePersistantState = Force, Result = { target, Shared } };
        }
    }

    public class EntityTests
    {
        static T NewOrder<T>(object line) where T : OrderDto, new()
        {
            var dto = new T { Id = 7, Title = "t", Order_RowVersion = 4, CustomerId = 3, CreatedOn = new DateTime(2001, 2, 3) };
            typeof(T).GetProperty("Line").SetValue(dto, line, null);
            return dto;
        }

        [Fact]
        public void EntityProjector_CopiesDtoOntoEf4EntityAndBack()
        {
            var projector = new EntityProjector();
            var entity = (Order4)projector.FromDataTransferObject.Copy(NewOrder<Order4Dto>(new Line4Dto { Qty = 2 }), new Order4());

            Assert.Equal(7L, entity.EntityKey.EntityKeyValues.Single(m => m.Key == "Id").Value);
            Assert.Equal(3L, entity.Customer4Reference.EntityKey.EntityKeyValues[0].Value);
            Assert.Equal(5, entity.Order_RowVersion);
            Assert.True((DateTime.Now - entity.CreatedOn.Value).TotalMinutes < 1);
            Assert.Equal(0, entity.CreatedOn.Value.Millisecond);
            Assert.Equal(2, entity.Line.Qty);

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
            var projector = new EF6EntityProjector(true);
            var entity = (Order6)projector.FromDataTransferObject.Copy(NewOrder<Order6Dto>(new Line6Dto { Qty = 2 }), new Order6());

            Assert.Equal(7L, entity.EntityKey.EntityKeyValues.Single(m => m.Key == "Id").Value);
            Assert.Equal(3L, entity.Customer6Reference.EntityKey.EntityKeyValues[0].Value);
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
            var package = new PersistencePakage { DataSourceAssembler = assembler };
            var box = new PersistenceBox { Validate = package.Validate };
            KeyedRow added = new KeyedRow { Key = 1 }, changed = new KeyedRow { Key = 2 }, removed = new KeyedRow { Key = 3 };
            box.AddNewEntity(new RowWrapper { UnderlayEntity = added });
            box.AddNewEntity(new RowWrapper { UnderlayEntity = added });
            box.AddModifyEntity(new RowWrapper { UnderlayEntity = changed });
            var removing = new RowWrapper { UnderlayEntity = removed };
            box.AddRemoveEntity(removing);
            package.AddBox(box);

            Assert.Equal(new object[] { added, assembler.Shared }, box.NewEnities);
            Assert.Equal(new object[] { changed }, box.ModifyEnities);
            Assert.Equal(new object[] { removed }, box.DeletedEnities);
            Assert.Equal(new[] { EntityState.Inserted, EntityState.Updated, EntityState.Deleted, EntityState.Deleted },
                new[] { added.State, changed.State, removed.State, removing.RowState });

            // An assembler that forces the rows' own State routes them by its name.
            var forced = new PersistenceBox { Validate = new PersistencePakage { DataSourceAssembler = new RowAssembler { Force = true } }.Validate };
            forced.AddNewEntity(new RowWrapper { UnderlayEntity = new KeyedRow { Key = 4, State = EntityState.Deleted } });
            Assert.Equal(2, forced.DeletedEnities.Count);

            // Without an assembler a second row of the same type and key is a repeat.
            var plain = new PersistenceBox();
            plain.AddNewEntity(new KeyedRow { Key = 5 });
            plain.AddNewEntity(new KeyedRow { Key = 5 });
            Assert.Single(plain.NewEnities);
        }

        [Fact]
        public void Identity_And_ConfigurationSetting_GiveKeysAndSettings()
        {
            Assert.NotEqual(Identity.Instance.Key, Identity.Instance.Key);
            var settings = ConfigurationSetting.Instance;
            Assert.Equal("Security", settings.SystemTitle);
            Assert.Equal(LanguageType.English, settings.SystemDefaultLanguage);
            Assert.True(settings.HasCurrencyUnit && settings.GetBoolData("HasCurrencyUnit"));
            Assert.False(settings.GetBoolData("NoSuchSetting"));
            Assert.Equal("true", settings.GetData("HasCurrencyUnit"));
        }

        [Fact]
        public void DescriptionHelper_ReadsCaptionsOfTheLanguage()
        {
            Assert.Equal("عنوان كالا", DescriptionHelper.Instance.GetCaption("Title"));
            Assert.Equal("عنوان كالا", DescriptionHelper.Instance.GetCaption("Order", "Title"));
            Assert.Equal("Unknown", DescriptionHelper.Instance.GetCaption("Unknown"));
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
            var row = new ObjectStateHelper { LockType = EnmLocktType.LockInstance, TargetId = 424242 };
            var type = new ObjectStateHelper { LockType = EnmLocktType.LockType, TargetType = "Order424242" };
            // Ids equal in value but boxed apart, as two calls of one caller give them.
            object context = 7L, sameContext = 7L;
            Assert.True(locks.CanEdit(row, context));
            Assert.False(locks.CanEdit(row, sameContext));
            Assert.True(locks.CanEdit(type, context));
            Assert.False(locks.CanEdit(new ObjectStateHelper { LockType = EnmLocktType.LockType, TargetType = new string("Order424242".ToCharArray()) }, sameContext));
            locks.ClearLock(row, sameContext);
            locks.ClearLock(type, sameContext);
            Assert.True(locks.CanEdit(row, context));
            Assert.True(locks.CanEdit(type, context));
            locks.ClearLock(row, context);
            locks.ClearLock(type, context);
        }

        [Fact]
        public void FilterExpressions_SplitsAtAndThenOr()
        {
            var parts = new FilterExpressions("a=1 AND b='x' or c=3");
            Assert.Equal(new[] { "a=1", "b='x'", "c=3" },
                Enumerable.Range(0, parts.Count).Select(i => parts.Item(i).Expression));
        }
    }
}
