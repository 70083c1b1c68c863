namespace EnterpriseFramework.Security.Common.Data
{
    public partial class ResourceHierarchy
    {
        /// <summary>
        /// Takes the properties of the resource this node stands for.
        /// </summary>
        private void assignInternalProperties(Resource res)
        {
            ID = res.ID;
            ApplicationID = res.ApplicationID;
            Name = res.Name;
            Description = res.Description;
            Namespace = res.Namespace;
        }
    }
}
