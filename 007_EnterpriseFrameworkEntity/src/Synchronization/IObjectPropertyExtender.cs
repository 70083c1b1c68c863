namespace EnterpriseFramework.Entity.Synchronization
{
    /// <summary>
    /// Defines a property extender of a bindable entity 
    /// </summary>
    public interface IObjectPropertyExtender
    {  
        IObjectPropertyProvider ExtenderProvider { get; }
       
        /// <summary>
        /// Supplies the provider whose properties the extender reads and writes, including the
        /// "StateExtend_" entries.
        /// </summary>
        void Register(IObjectPropertyProvider provider);
        void Unregister();
    }
}
