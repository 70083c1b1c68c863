/*
 * Holds one process-wide repository object that exposes five managers (rules, user groups,
 * permissions, applications, offices) through IRepository. It also holds four shared validators,
 * one each for create, update, delete and read. Each manager is created once, when the instance is
 * built, and every property read returns that same object, so all callers of Instance share
 * manager state.
 */
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Management.ApplicationManager
{
    internal class SRepository : IRepository
    {
        /// <summary>
        /// Set up together with the static validator fields when the class is first used; the
        /// private constructor means only this class can create further instances.
        /// </summary>
        public static SRepository Instance = new SRepository();

        public static readonly IApplicationRepositoryValidator CreationValidator = new CreatingProcessValidator();

        public static readonly IApplicationRepositoryValidator UpdateValidator = new UpdateProcessValidator();

        public static readonly IApplicationRepositoryValidator DeleteValidator = new DeleteProcessValidator();

        public static readonly IApplicationRepositoryValidator ReadValidator = new ReadProcessValidator();

        /// <summary>
        /// The manager fields are set by field initializers before any property can be read, and
        /// nothing here assigns them again.
        /// </summary>
        private IApplicationManager _appMng = new ApplicationManagerImlp();

        private IPermissionManager _permissionMng = new PermissionManagerImp();

        private IUserGroupManager _userGroupMng = new UserGroupManagerImpl();

        private IRuleManager _ruleMng = new RuleManagerImpl();

        private IOfficeManager _office = new OfficeManagerImpl(); 


        private SRepository()
        {
            //Constructor is private to ensure singleton instance behavior
        }

        #region IRepository Members

        public IRuleManager RuleDirectory
        {
            get { return _ruleMng; }
        }

        public IUserGroupManager UserGroupDirectory
        {
            get { return _userGroupMng; }
        }

        public IPermissionManager Permissions
        {
            get { return _permissionMng; }
        }

        public IApplicationManager Applications
        {
            get { return _appMng; }
        }

        public IOfficeManager Office
        {
            get { return _office; }
        }

        #endregion IRepository Members
    }
}
