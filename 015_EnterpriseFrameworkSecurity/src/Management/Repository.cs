/*
 * Process-wide entry point to the security management API. The single static Instance holds one
 * object of each manager, created along with it, plus the four shared validators for creating,
 * updating, deleting and reading. Managers reach one another and the validators through
 * Repository.Instance, for example when a permission rule is checked with ReadValidator.
 */
namespace EnterpriseFramework.Security.Management
{
	using EnterpriseFramework.Security.Common.Data;
	using EnterpriseFramework.Security.Management.Validator;
	using EnterpriseFramework.Security.Management;

	public class Repository : IRepository
	{
		/// <summary>
		/// Each validator object is shared by every caller that passes it to an entity's Accept.
		/// </summary>
		public readonly IApplicationRepositoryValidator CreationValidator = new CreatingProcessValidator();
		public readonly IApplicationRepositoryValidator UpdateValidator = new UpdateProcessValidator();
		public readonly IApplicationRepositoryValidator DeleteValidator = new DeleteProcessValidator();
		public readonly IApplicationRepositoryValidator ReadValidator = new ReadProcessValidator();


		private IApplicationManager _appMng = new ApplicationManagerImlp();
		private IPermissionManager _permissionMng = new PermissionManagerImp();
		private IUserGroupManager _userGroupMng = new UserGroupManagerImpl();
		private IRuleManager _ruleMng = new RuleManagerImpl();
		private IOfficeManager _office = new OfficeManagerImpl();
		private IViewDefinitionManager _viewDefinitionManager = new ViewDefinitionManagerImpl();

		/// <summary>
		/// Private, so Instance is the only Repository that exists.
		/// </summary>
		private Repository()
		{
		}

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

		public IViewDefinitionManager ViewDefinition
		{
			get { return _viewDefinitionManager; }
		}

		public static readonly Repository Instance = new Repository();

	}
}
