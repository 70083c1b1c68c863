namespace Common
{
    using System.Data.Objects;
    using System.Data.EntityClient;
    using Common.Audit;
    
    /// <summary>
    /// Object context over the model container named Entity. Each instance tracks the entities it
    /// loads or adds, and saving writes all tracked changes together.
    /// </summary>
    public class Entity : ObjectContext
    {
        #region Constructors
        /// <summary>
        /// ObjectContext routes its other SaveChanges overloads through this virtual one, so
        /// overriding it here puts the audit step in front of every save. The return value is the
        /// count of affected state entries from the base save.
        /// </summary>
        public override int SaveChanges(SaveOptions options)
        {
            // This must run before base.SaveChanges. With the default options, the base call
            // accepts all changes afterward: Added and Modified entries become Unchanged and
            // Deleted ones are detached, so the pending changes could no longer be read. If the
            // audit step throws, nothing is saved.
            AuditUpdateHolder.Instance.CacheChanges(this);
            // If the base save throws, the changes stay pending on the context. Saving again runs
            // the audit step again.
            return base.SaveChanges(options);
        }
        /// <summary>
        /// Reads the connection string named Entity from the application configuration. "Entity" is
        /// the default container, and the entity set names below are resolved against it.
        /// </summary>
        public Entity()
            : base("name=Entity", "Entity")
        {
            // Lazy loading is switched on in every constructor, so navigation properties load on
            // first access. That access needs this context still open.
            base.ContextOptions.LazyLoadingEnabled = true;
    	}
    
        /// <summary>
        /// Accepts either an EntityClient connection string or a "name=..." reference to a
        /// configuration entry.
        /// </summary>
        public Entity(string connectionString)
            : base(connectionString, "Entity")
        {
            base.ContextOptions.LazyLoadingEnabled = true;  
      }
    
        /// <summary>
        /// Uses an existing EntityConnection instead of building one from configuration.
        /// </summary>
        public Entity(EntityConnection connection)
            : base(connection, "Entity")
        {
            base.ContextOptions.LazyLoadingEnabled = true;
    	}
        #endregion
        #region ObjectSet Properties
    
        /// <summary>
        /// Each set property creates its ObjectSet on first read and caches it for this context's
        /// lifetime, so repeated reads return the same instance. The string passed to
        /// CreateObjectSet must match the entity set name in the model, or creation throws.
        /// </summary>
        public ObjectSet<ctl_ContentViewSettings> ctl_ContentViewSettings
        {
            get  { return _ctl_ContentViewSettings  ?? (_ctl_ContentViewSettings = CreateObjectSet<ctl_ContentViewSettings>("ctl_ContentViewSettings")); }
        }
        private ObjectSet<ctl_ContentViewSettings> _ctl_ContentViewSettings;
    
        public ObjectSet<ctl_Field> ctl_Field
        {
            get  { return _ctl_Field  ?? (_ctl_Field = CreateObjectSet<ctl_Field>("ctl_Field")); }
        }
        private ObjectSet<ctl_Field> _ctl_Field;
    
        public ObjectSet<ctl_Form> ctl_Form
        {
            get  { return _ctl_Form  ?? (_ctl_Form = CreateObjectSet<ctl_Form>("ctl_Form")); }
        }
        private ObjectSet<ctl_Form> _ctl_Form;
    
        public ObjectSet<ctl_FormCustomizer> ctl_FormCustomizer
        {
            get  { return _ctl_FormCustomizer  ?? (_ctl_FormCustomizer = CreateObjectSet<ctl_FormCustomizer>("ctl_FormCustomizer")); }
        }
        private ObjectSet<ctl_FormCustomizer> _ctl_FormCustomizer;
    
        public ObjectSet<ctl_FormField> ctl_FormField
        {
            get  { return _ctl_FormField  ?? (_ctl_FormField = CreateObjectSet<ctl_FormField>("ctl_FormField")); }
        }
        private ObjectSet<ctl_FormField> _ctl_FormField;
    
        public ObjectSet<ctl_FormsSettings> ctl_FormsSettings
        {
            get  { return _ctl_FormsSettings  ?? (_ctl_FormsSettings = CreateObjectSet<ctl_FormsSettings>("ctl_FormsSettings")); }
        }
        private ObjectSet<ctl_FormsSettings> _ctl_FormsSettings;
    
        public ObjectSet<ctl_Object> ctl_Object
        {
            get  { return _ctl_Object  ?? (_ctl_Object = CreateObjectSet<ctl_Object>("ctl_Object")); }
        }
        private ObjectSet<ctl_Object> _ctl_Object;
    
        public ObjectSet<sysdiagrams> sysdiagrams
        {
            get  { return _sysdiagrams  ?? (_sysdiagrams = CreateObjectSet<sysdiagrams>("sysdiagrams")); }
        }
        private ObjectSet<sysdiagrams> _sysdiagrams;
    
        public ObjectSet<tblIntgSystem> tblIntgSystem
        {
            get  { return _tblIntgSystem  ?? (_tblIntgSystem = CreateObjectSet<tblIntgSystem>("tblIntgSystem")); }
        }
        private ObjectSet<tblIntgSystem> _tblIntgSystem;
    
        public ObjectSet<ctl_ShortKey> ctl_ShortKey
        {
            get  { return _ctl_ShortKey  ?? (_ctl_ShortKey = CreateObjectSet<ctl_ShortKey>("ctl_ShortKey")); }
        }
        private ObjectSet<ctl_ShortKey> _ctl_ShortKey;
    
        public ObjectSet<ctl_SystemAppSetting> ctl_SystemAppSetting
        {
            get  { return _ctl_SystemAppSetting  ?? (_ctl_SystemAppSetting = CreateObjectSet<ctl_SystemAppSetting>("ctl_SystemAppSetting")); }
        }
        private ObjectSet<ctl_SystemAppSetting> _ctl_SystemAppSetting;
    
        public ObjectSet<ctl_UserAppSetting> ctl_UserAppSetting
        {
            get  { return _ctl_UserAppSetting  ?? (_ctl_UserAppSetting = CreateObjectSet<ctl_UserAppSetting>("ctl_UserAppSetting")); }
        }
        private ObjectSet<ctl_UserAppSetting> _ctl_UserAppSetting;
    
        public ObjectSet<acc_VoucherIntegeration> acc_VoucherIntegeration
        {
            get  { return _acc_VoucherIntegeration  ?? (_acc_VoucherIntegeration = CreateObjectSet<acc_VoucherIntegeration>("acc_VoucherIntegeration")); }
        }
        private ObjectSet<acc_VoucherIntegeration> _acc_VoucherIntegeration;
    
        public ObjectSet<ctl_Desktop> ctl_Desktop
        {
            get  { return _ctl_Desktop  ?? (_ctl_Desktop = CreateObjectSet<ctl_Desktop>("ctl_Desktop")); }
        }
        private ObjectSet<ctl_Desktop> _ctl_Desktop;
    
        public ObjectSet<ctl_DesktopGroup> ctl_DesktopGroup
        {
            get  { return _ctl_DesktopGroup  ?? (_ctl_DesktopGroup = CreateObjectSet<ctl_DesktopGroup>("ctl_DesktopGroup")); }
        }
        private ObjectSet<ctl_DesktopGroup> _ctl_DesktopGroup;
    
        public ObjectSet<ctl_PrintDesign> ctl_PrintDesign
        {
            get  { return _ctl_PrintDesign  ?? (_ctl_PrintDesign = CreateObjectSet<ctl_PrintDesign>("ctl_PrintDesign")); }
        }
        private ObjectSet<ctl_PrintDesign> _ctl_PrintDesign;
    
        public ObjectSet<ctl_MenuItems> ctl_MenuItems
        {
            get  { return _ctl_MenuItems  ?? (_ctl_MenuItems = CreateObjectSet<ctl_MenuItems>("ctl_MenuItems")); }
        }
        private ObjectSet<ctl_MenuItems> _ctl_MenuItems;

    
       #endregion
    #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_ContentViewSettings EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_ContentViewSettings(ctl_ContentViewSettings ctl_ContentViewSettings)
        {
            // AddObject marks the entity as Added in this context. The row is inserted on the next
            // SaveChanges, which also passes it through the audit step. Passing null throws, and
            // the set name must match an entity set in the Entity container.
            base.AddObject("ctl_ContentViewSettings", ctl_ContentViewSettings);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_Field EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_Field(ctl_Field ctl_Field)
        {
            // Like every AddTo method here, this one differs from the others only in the target
            // set name.
            base.AddObject("ctl_Field", ctl_Field);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_Form EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_Form(ctl_Form ctl_Form)
        {
            base.AddObject("ctl_Form", ctl_Form);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_FormCustomizer EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_FormCustomizer(ctl_FormCustomizer ctl_FormCustomizer)
        {
            base.AddObject("ctl_FormCustomizer", ctl_FormCustomizer);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_FormField EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_FormField(ctl_FormField ctl_FormField)
        {
            base.AddObject("ctl_FormField", ctl_FormField);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_FormsSettings EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_FormsSettings(ctl_FormsSettings ctl_FormsSettings)
        {
            base.AddObject("ctl_FormsSettings", ctl_FormsSettings);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_Object EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_Object(ctl_Object ctl_Object)
        {
            base.AddObject("ctl_Object", ctl_Object);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the sysdiagrams EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTosysdiagrams(sysdiagrams sysdiagrams)
        {
            base.AddObject("sysdiagrams", sysdiagrams);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the tblIntgSystem EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTotblIntgSystem(tblIntgSystem tblIntgSystem)
        {
            base.AddObject("tblIntgSystem", tblIntgSystem);
        }


        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_ShortKey EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_ShortKey(ctl_ShortKey ctl_ShortKey)
        {
            base.AddObject("ctl_ShortKey", ctl_ShortKey);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_SystemAppSetting EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_SystemAppSetting(ctl_SystemAppSetting ctl_SystemAppSetting)
        {
            base.AddObject("ctl_SystemAppSetting", ctl_SystemAppSetting);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_UserAppSetting EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_UserAppSetting(ctl_UserAppSetting ctl_UserAppSetting)
        {
            base.AddObject("ctl_UserAppSetting", ctl_UserAppSetting);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the acc_VoucherIntegeration EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToacc_VoucherIntegeration(acc_VoucherIntegeration acc_VoucherIntegeration)
        {
            base.AddObject("acc_VoucherIntegeration", acc_VoucherIntegeration);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_Desktop EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_Desktop(ctl_Desktop ctl_Desktop)
        {
            base.AddObject("ctl_Desktop", ctl_Desktop);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_DesktopGroup EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_DesktopGroup(ctl_DesktopGroup ctl_DesktopGroup)
        {
            base.AddObject("ctl_DesktopGroup", ctl_DesktopGroup);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_PrintDesign EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_PrintDesign(ctl_PrintDesign ctl_PrintDesign)
        {
            base.AddObject("ctl_PrintDesign", ctl_PrintDesign);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the ctl_MenuItems EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToctl_MenuItems(ctl_MenuItems ctl_MenuItems)
        {
            base.AddObject("ctl_MenuItems", ctl_MenuItems);
        }

        #endregion
    }
}
