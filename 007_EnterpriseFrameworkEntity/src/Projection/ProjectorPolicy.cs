namespace EnterpriseFramework.Entity.Projection
{
    /// <summary>
    /// By default both key creations are on and all properties are copied. Adding a name to
    /// Includes or Excludes switches on filtering for that list.
    /// </summary>
    public class ProjectorPolicy
    {
        ListPolicy _includes = new ListPolicy();
        ListPolicy _excludes = new ListPolicy();

        public ProjectorPolicy()
        {
            CreateEntityKey = true;
            CreateEntityReference = true;
            /* 
             * 
             * Why we have used BypassIncludes and BypassExcludes property, 
             * instead of checking the number of property in the Includes or Excludes property?
             * It's more efficient!
             * */
            BypassExcludes = BypassIncludes = true;
            // The bypass flags stay false after Remove or Clear, so an emptied Includes list then
            // ignores every property.
            _includes.Added += (sender, e) => BypassIncludes = false;
            _excludes.Added += (sender, e) => BypassExcludes = false;
        }

        public bool CreateEntityKey { get; set; }

        public bool CreateEntityReference { get; set; }

        public bool BypassIncludes { get; set; }

        public bool BypassExcludes { get; set; }

        public ListPolicy Includes { get { return this._includes; } }

        public ListPolicy Excludes { get { return this._excludes; } }
    }
}
