/*
 * Converts the security model's domain objects (actors, applications, resources, members,
 * permissions, rules, scopes, offices, views) to their DTO counterparts and back, and turns DTO
 * containers into domain arrays and domain arrays into DTO containers. Each Map pair copies
 * properties field by field, and a null input gives a null result. The Actor, Resource and
 * ResourceMember overloads check the runtime type and forward to the concrete overload. Composite
 * types such as Permission, Task, Application and ViewDefinition call the other Map overloads for
 * their nested objects. The container helpers loop over a list or array and call Map on each
 * element; the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.sec.DTO;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    /// <summary>
    /// Stateless static class, so its methods can be called from any thread in any order. The
    /// compiler picks an overload from the argument's declared type, not its runtime type. An
    /// argument declared as a base type such as Actor or Resource therefore always goes to the
    /// dispatching overload, which then forwards to the concrete one.
    /// </summary>
    static class MapSecurityDataType
    {
        /// <summary>
        /// Tests the runtime type in the order User, Group, Role, and the first match wins. The
        /// cast before each inner call makes the compiler pick the concrete overload; without it
        /// the call would bind back to this method and recurse without end. Any other Actor subtype
        /// reaches the final branch and throws a plain Exception with no message.
        /// </summary>
        internal static ActorDTO Map(Actor actor)
        {            
            if (actor == null)
                return null;

            else if(actor is User)
            return Map((User)actor);

            else if (actor is Common.Data.Group)
                return Map((Common.Data.Group)actor);

            else if (actor is Role)
                return Map((Role)actor);

            else
                throw new Exception();
        }
        /// <summary>
        /// Mirror of the Actor dispatcher for the DTO side: UserDTO, GroupDTO and RoleDTO are
        /// tested in that order. Any other ActorDTO subtype throws a plain Exception, which aborts
        /// any Permission or container conversion that contains it.
        /// </summary>
        internal static Actor Map(ActorDTO actorDTO)
        {
            if (actorDTO == null)
                return null;

            else if (actorDTO is UserDTO)
                return Map((UserDTO)actorDTO);

            else if (actorDTO is GroupDTO)
                return Map((GroupDTO)actorDTO);

            else if (actorDTO is RoleDTO)
                return Map((RoleDTO)actorDTO);

            else
                throw new Exception();
        }
        /// <summary>
        /// Copies the scalar fields directly. The default scope goes through Map(Scope), so it
        /// becomes a ScopeDTO, and a missing scope stays null.
        /// </summary>
        internal static ApplicationDTO Map(Application application)
        {
            if (application == null)
                return null;
            return new ApplicationDTO()
            {
                DefaultScope = application.DefaultScope == null ? null : Map(application.DefaultScope),
                Description = application.Description,
                ID = application.ID,
                Name = application.Name,
                Namespace = application.Namespace,
                Version = application.Version
            };
        }

        /// <summary>
        /// Reverse of the Application mapping. DefaultScope goes back through Map(ScopeDTO), so a
        /// DTO with no default scope yields an Application whose DefaultScope is null.
        /// </summary>
        internal static Application Map(ApplicationDTO applicationDTO)
        {
            if (applicationDTO == null)
                return null;

            return new Application
           {
               DefaultScope = applicationDTO.DefaultScope == null ? null : Map(applicationDTO.DefaultScope),
               Description = applicationDTO.Description,
               ID = applicationDTO.ID,
               Name = applicationDTO.Name,
               Namespace = applicationDTO.Namespace,
               Version = applicationDTO.Version
           };
        }
        /// <summary>
        /// Reached directly or through the Resource dispatcher when the runtime type is
        /// ClassResource. Copies the owning ApplicationID and the Assembly/Namespace/Name triple
        /// unchanged.
        /// </summary>
        internal static ClassResourceDTO Map(ClassResource classResource)
        {
            if (classResource == null)
                return null;

            return new ClassResourceDTO()
            {
                ApplicationID = classResource.ApplicationID,
                Assembly = classResource.Assembly,
                Description = classResource.Description,
                ID = classResource.ID,
                Name = classResource.Name,
                Namespace = classResource.Namespace
            };
        }

        /// <summary>
        /// Reverse of the ClassResource mapping, reached from the ResourceDTO dispatcher for
        /// ClassResourceDTO instances.
        /// </summary>
        internal static ClassResource Map(ClassResourceDTO classResourceDTO)
        {
            if (classResourceDTO == null)
                return null;

            return new ClassResource
            {
                ApplicationID = classResourceDTO.ApplicationID,
                Assembly = classResourceDTO.Assembly,
                Description = classResourceDTO.Description,
                ID = classResourceDTO.ID,
                Name = classResourceDTO.Name,
                Namespace = classResourceDTO.Namespace
            };
        }
        /// <summary>
        /// Copies only Description, ID, Name and QualifiedName; no other Group property is assigned
        /// on the DTO.
        /// </summary>
        internal static GroupDTO Map(Common.Data.Group group)
        {
            if (group == null)
                return null;

            return new GroupDTO()
            {
                Description = group.Description,
                ID = group.ID,
                Name = group.Name,
                QualifiedName = group.QualifiedName
            };
        }

        /// <summary>
        /// Builds a Group from the same four fields. Unlike Map(UserDTO), it does not set an actor
        /// Type on the result.
        /// </summary>
        internal static Common.Data.Group Map(GroupDTO groupDTO)
        {
            if (groupDTO == null)
                return null;

            return new Common.Data.Group
            {
                Description = groupDTO.Description,
                ID = groupDTO.ID,
                Name = groupDTO.Name,
                QualifiedName = groupDTO.QualifiedName
            };
        }

        /// <summary>
        /// Copies the five office fields as they are; the IsActive and IsMain flags pass through
        /// without any check.
        /// </summary>
        internal static OfficeDTO Map(Office office)
        {
            if (office == null)
                return null;

            return new OfficeDTO()
            {
                Name = office.Name,
                OfficeID = office.OfficeID,
                OfficeRef = office.OfficeRef,
                IsActive = office.IsActive,
                IsMain = office.IsMain
            };
        }

        /// <summary>
        /// Reverse of the Office mapping, with the same five fields.
        /// </summary>
        internal static Office Map(OfficeDTO officeDTO)
        {
            if (officeDTO == null)
                return null;

            return new Office()
            {
                Name = officeDTO.Name,
                OfficeID = officeDTO.OfficeID,
                OfficeRef = officeDTO.OfficeRef,
                IsActive = officeDTO.IsActive,
                IsMain = officeDTO.IsMain
            };
        }

        /// <summary>
        /// Each nested object goes through its own Map overload: Actor and Member use the type
        /// dispatchers, and Application, Resource, Rule and Scope use their overloads. A null
        /// nested object stays null. An Actor, Resource or Member of a type the dispatchers don't
        /// know throws, and no PermissionDTO is returned.
        /// </summary>
        internal static PermissionDTO Map(Permission permission)
        {
            if (permission == null)
                return null;

            return new PermissionDTO
            {
                Access = permission.Access,
                Actor = Map(permission.Actor),
                Application = Map(permission.Application),
                Member = Map(permission.Member),
                OfficeId = permission.OfficeId,
                PermissionID = permission.PermissionID,
                Resource = Map(permission.Resource),
                Rule = Map(permission.Rule),
                Scope = Map(permission.Scope)
            };
        }

        /// <summary>
        /// Reverse of the Permission mapping. The nested DTOs are rebuilt through the DTO-side
        /// dispatchers, so an unexpected DTO subtype throws there.
        /// </summary>
        internal static Permission Map(PermissionDTO permissionDTO)
        {
            if (permissionDTO == null)
                return null;

            return new Permission
            {
                Access = permissionDTO.Access,
                Actor = Map(permissionDTO.Actor),
                Application = Map(permissionDTO.Application),
                Member = Map(permissionDTO.Member),
                OfficeId = permissionDTO.OfficeId,
                PermissionID = permissionDTO.PermissionID,
                Resource = Map(permissionDTO.Resource),
                Rule = Map(permissionDTO.Rule),
                Scope = Map(permissionDTO.Scope)
            };
        }

        /// <summary>
        /// The DTO holds the enums as numbers: OperationType, RuleType and ResourceType become int,
        /// and Operator becomes short. For example, an enum member with underlying value 3 is sent
        /// as the integer 3. The remaining fields, including Actor and Rule, are copied as they are
        /// without being mapped.
        /// </summary>
        internal static PermissionResultDTO Map(PermissionResult permissionResult)
        {
            if (permissionResult == null)
                return null;

            return new PermissionResultDTO
            {
                Access = permissionResult.Access,
                Actor = permissionResult.Actor,
                OperationName = permissionResult.OperationName,
                OperationSignature = permissionResult.OperationSignature,
                OperationType = (int)permissionResult.OperationType,
                ResourceAssembly = permissionResult.ResourceAssembly,
                ResourceName = permissionResult.ResourceName,
                ResourceNamespace = permissionResult.ResourceNamespace,
                Rule = permissionResult.Rule,
                RuleType = (int)permissionResult.RuleType,
                ScopeName = permissionResult.ScopeName,
                AppliacationId = permissionResult.AppliacationId,
                OfficeId = permissionResult.OfficeId,
                ResourceType = (int)permissionResult.ResourceType,
                Operator = (short)permissionResult.Operator
            };
        }

        /// <summary>
        /// OperationType, RuleType and Operator are narrowed to byte before the enum cast. In C#'s
        /// default unchecked context, a value above 255 wraps: 258 becomes 2. ResourceType is cast
        /// straight from int without this narrowing. An int that matches no enum member still
        /// produces an enum value holding that number.
        /// </summary>
        internal static PermissionResult Map(PermissionResultDTO permissionResultDTO)
        {
            if (permissionResultDTO == null)
                return null;

            return new PermissionResult
            {
                Access = permissionResultDTO.Access,
                Actor = permissionResultDTO.Actor,
                OperationName = permissionResultDTO.OperationName,
                OperationSignature = permissionResultDTO.OperationSignature,
                OperationType = (OperationType)(byte)permissionResultDTO.OperationType,
                ResourceAssembly = permissionResultDTO.ResourceAssembly,
                ResourceName = permissionResultDTO.ResourceName,
                ResourceNamespace = permissionResultDTO.ResourceNamespace,
                Rule = permissionResultDTO.Rule,
                RuleType = (RuleType)(byte)permissionResultDTO.RuleType,
                ScopeName = permissionResultDTO.ScopeName,
                AppliacationId = permissionResultDTO.AppliacationId,
                ResourceType = (ResourceType)permissionResultDTO.ResourceType,
                OfficeId = permissionResultDTO.OfficeId,
                Operator = (Operator)(byte)permissionResultDTO.Operator
            };
        }

        /// <summary>
        /// Tests the runtime type in the order ClassResource, ViewResource, WorkflowResource,
        /// UsecaseResource, and the first match wins. Each cast makes the compiler call the
        /// concrete overload instead of recursing into this one. Any other Resource subtype throws
        /// a plain Exception.
        /// </summary>
        internal static ResourceDTO Map(Resource resource)
        {
            if (resource == null)
                return null;

            else if (resource is ClassResource)
                return Map((ClassResource)resource);

            else if (resource is ViewResource)
                return Map((ViewResource)resource);

            else if (resource is WorkflowResource)
                return Map((WorkflowResource)resource);

            else if (resource is UsecaseResource)
                return Map((UsecaseResource)resource);

            else
                throw new Exception();
        }

        /// <summary>
        /// DTO-side Resource dispatcher, with the same test order and the same throw for unknown
        /// subtypes.
        /// </summary>
        internal static Resource Map(ResourceDTO resourceDTO)
        {
            if (resourceDTO == null)
                return null;

            else if (resourceDTO is ClassResourceDTO)
                return Map((ClassResourceDTO)resourceDTO);

            else if (resourceDTO is ViewResourceDTO)
                return Map((ViewResourceDTO)resourceDTO);

            else if (resourceDTO is WorkflowResourceDTO)
                return Map((WorkflowResourceDTO)resourceDTO);

            else if (resourceDTO is UsecaseResourceDTO)
                return Map((UsecaseResourceDTO)resourceDTO);
            else
                throw new Exception();
        }

        /// <summary>
        /// A ResourceMember is either an Operation or a Task here. Any other subtype throws, and a
        /// Permission whose Member is of another type therefore cannot be converted.
        /// </summary>
        internal static ResourceMemberDTO Map(ResourceMember resourceMember)
        {
            if (resourceMember == null)
                return null;

            else if (resourceMember is Operation)
                return Map((Operation)resourceMember);

            else if (resourceMember is Task)
                return Map((Task)resourceMember);

            else
                throw new Exception();
        }

        /// <summary>
        /// DTO-side member dispatcher. A TaskDTO goes to Map(TaskDTO), which also rebuilds the
        /// task's operations.
        /// </summary>
        internal static ResourceMember Map(ResourceMemberDTO resourceMemberDTO)
        {
            if (resourceMemberDTO == null)
                return null;

            else if (resourceMemberDTO is OperationDTO)
                return Map((OperationDTO)resourceMemberDTO);

            else if (resourceMemberDTO is TaskDTO)
                return Map((TaskDTO)resourceMemberDTO);

            else
                throw new Exception();
        }

        /// <summary>
        /// Copies ApplicationID and ScopeName along with the common identity fields.
        /// </summary>
        internal static RoleDTO Map(Role role)
        {
            if (role == null)
                return null;

            return new RoleDTO()
                {
                    ApplicationID = role.ApplicationID,
                    Description = role.Description,
                    ID = role.ID,
                    Name = role.Name,
                    QualifiedName = role.QualifiedName,
                    ScopeName = role.ScopeName,
                };
        }

        /// <summary>
        /// Reverse of the Role mapping. Unlike Map(UserDTO), it does not set an actor Type on the
        /// Role.
        /// </summary>
        internal static Role Map(RoleDTO roleDTO)
        {
            if (roleDTO == null)
                return null;

            return new Role
                {
                    ApplicationID = roleDTO.ApplicationID,
                    Description = roleDTO.Description,
                    ID = roleDTO.ID,
                    Name = roleDTO.Name,
                    QualifiedName = roleDTO.QualifiedName,
                    ScopeName = roleDTO.ScopeName
                }; 
        }

        /// <summary>
        /// Type and Operator are stored on the DTO as short. Content, the rule's body, is copied as
        /// it is.
        /// </summary>
        internal static RuleDTO Map(Rule rule)
        {
            if (rule == null)
                return null;

            return new RuleDTO
            {
                Content = rule.Content,
                Description = rule.Description,
                ID = rule.ID,
                Name = rule.Name,
                Version = rule.Version,
                Type = (short)rule.Type,
                Operator = (short)rule.Operator
            };
        }

        /// <summary>
        /// Type and Operator are narrowed to byte before the enum cast. A short such as 300 wraps
        /// to 44 when overflow checking is off, so values are only kept whole within 0–255.
        /// </summary>
        internal static Rule Map(RuleDTO ruleDTO)
        {
            if (ruleDTO == null)
                return null;

            return new Rule
            {
                Content = ruleDTO.Content,
                Description = ruleDTO.Description,
                ID = ruleDTO.ID,
                Name = ruleDTO.Name,
                Version = ruleDTO.Version,
                Type = (RuleType)(byte)ruleDTO.Type,
                Operator = (Operator)(byte)ruleDTO.Operator
            };
        }

        /// <summary>
        /// Copies the scope's owning ApplicationID, QualifiedName and Title. Application, Role-free
        /// tasks and Permission call this for their nested scopes.
        /// </summary>
        internal static ScopeDTO Map(Scope scope)
        {
            if (scope == null)
                return null;

            return new ScopeDTO()
            {
                ApplicationID = scope.ApplicationID,
                Description = scope.Description,
                ID = scope.ID,
                QualifiedName = scope.QualifiedName,
                Title = scope.Title
            };
        }

        /// <summary>
        /// Reverse of the Scope mapping. Map(ApplicationDTO), Map(TaskDTO) and Map(PermissionDTO)
        /// use it for their nested scopes.
        /// </summary>
        internal static Scope Map(ScopeDTO scopeDTO)
        {
            if (scopeDTO == null)
                return null;

            return new Scope()
            {
                ApplicationID = scopeDTO.ApplicationID,
                Description = scopeDTO.Description,
                ID = scopeDTO.ID,
                QualifiedName = scopeDTO.QualifiedName,
                Title = scopeDTO.Title
            };
        }

        /// <summary>
        /// Type is assigned as it is, with no cast, so Operation.Type and OperationDTO.Type must
        /// have compatible types. ResourceID links the operation to its resource by ID only; the
        /// resource itself is not mapped.
        /// </summary>
        internal static OperationDTO Map(Operation operation)
        {
            if (operation == null)
                return null;

            return new OperationDTO()
                {
                    Description = operation.Description,
                    ID = operation.ID,
                    Name = operation.Name,
                    ResourceID = operation.ResourceID,
                    Signature = operation.Signature,
                    Type = operation.Type                    
                };
        }

        /// <summary>
        /// Reverse of the Operation mapping, also used for each element of a TaskDTO's Operations
        /// list and of OperationContainer.
        /// </summary>
        internal static Operation Map(OperationDTO operationDTO)
        {
            if (operationDTO == null)
                return null;

            return new Operation()
            {
                Description = operationDTO.Description,
                ID = operationDTO.ID,
                Name = operationDTO.Name,
                ResourceID = operationDTO.ResourceID,
                Signature = operationDTO.Signature,
                Type = operationDTO.Type
            };
        }

        /// <summary>
        /// Maps the task's fields and its Scope, then rebuilds its operations as a new list.
        /// </summary>
        internal static TaskDTO Map(Task task)
        {
            if (task == null)
                return null;

            TaskDTO taskDTO = new TaskDTO
                {
                    Description = task.Description,
                    ID = task.ID,
                    Name = task.Name,
                    Title = task.Title,
                    Scope = Map(task.Scope)
                };

            // The DTO always gets a fresh, non-null list, even when the task has no operations.
            taskDTO.Operations = new List<OperationDTO>();
            // GetOperations may return null; the empty-array fallback turns that into an empty
            // Operations list instead of a NullReferenceException.
            foreach (Operation opr in task.GetOperations() ?? new Operation[0])
            {
                taskDTO.Operations.Add(Map(opr));
            }

            return taskDTO;
        }

        /// <summary>
        /// Reverse of the Task mapping. Operations are rebuilt in list order and handed to the task
        /// as an array through SetOperations.
        /// </summary>
        internal static Task Map(TaskDTO taskDTO)
        {
            if (taskDTO == null)
                return null;

            Task task = new Task
            {
                Description = taskDTO.Description,
                ID = taskDTO.ID,
                Name = taskDTO.Name,
                Title = taskDTO.Title,
                Scope = Map(taskDTO.Scope)
            };

            List<Operation> oprList = new List<Operation>();
            // No null fallback here: a TaskDTO whose Operations is null throws
            // NullReferenceException from the foreach. TaskDTOs produced by Map(Task) always have
            // a non-null list.
            foreach (OperationDTO oprDTO in taskDTO.Operations)
            {
                oprList.Add(Map(oprDTO));
            }

            // The operations are set only after the whole list is mapped, so a failure while
            // mapping leaves no partly filled task to the caller.
            task.SetOperations(oprList.ToArray());
            return task;
        }

        /// <summary>
        /// ParentId is copied as a plain value, so a use-case hierarchy is carried by ID
        /// references, not nested objects.
        /// </summary>
        internal static UsecaseResourceDTO Map(UsecaseResource usecaseResource)
        {
            if (usecaseResource == null)
                return null;

            return new UsecaseResourceDTO()
                {
                    ApplicationID = usecaseResource.ApplicationID,
                    Description = usecaseResource.Description,
                    ID = usecaseResource.ID,
                    Name = usecaseResource.Name,
                    Namespace = usecaseResource.Namespace,
                    ParentId = usecaseResource.ParentId
                };
        }

        /// <summary>
        /// Reverse of the UsecaseResource mapping, reached from the ResourceDTO dispatcher.
        /// </summary>
        internal static UsecaseResource Map(UsecaseResourceDTO usecaseResourceDTO)
        {
            if (usecaseResourceDTO == null)
                return null;

            return new UsecaseResource()
            {
                ApplicationID = usecaseResourceDTO.ApplicationID,
                Description = usecaseResourceDTO.Description,
                ID = usecaseResourceDTO.ID,
                Name = usecaseResourceDTO.Name,
                Namespace = usecaseResourceDTO.Namespace,
                ParentId = usecaseResourceDTO.ParentId
            };
        }
        /// <summary>
        /// Copies the password and its bookkeeping fields (ForceChangePassword,
        /// Password_LastUpdate) into the DTO as they are, together with identity and status fields
        /// such as gnr_Person_Id and RegistrationID.
        /// </summary>
        internal static UserDTO Map(User user)
        {
            if (user == null)
                return null;

            return new UserDTO()
                {
                    Description = user.Description,
                    IsActive = user.IsActive,
                    gnr_Person_Id = user.gnr_Person_Id,
                    Handler = user.Handler,
                    ID = user.ID,
                    Name = user.Name,
                    Password = user.Password,
                    ForceChangePassword = user.ForceChangePassword,
                    Password_LastUpdate = user.Password_LastUpdate,
                    QualifiedName = user.QualifiedName,
                    RegistrationID = user.RegistrationID
                };
        }

        /// <summary>
        /// Copies the same fields back and also sets Type to ActorType.User. The DTO carries no
        /// Type field, and the Group and Role mappings set none.
        /// </summary>
        internal static User Map(UserDTO userDTO)
        {
            if (userDTO == null)
                return null;

            return new User()
                {
                    Description = userDTO.Description,
                    gnr_Person_Id = userDTO.gnr_Person_Id,
                    IsActive = userDTO.IsActive,
                    Handler = userDTO.Handler,
                    ID = userDTO.ID,
                    Name = userDTO.Name,
                    Password_LastUpdate = userDTO.Password_LastUpdate,
                    ForceChangePassword = userDTO.ForceChangePassword,
                    Password = userDTO.Password,
                    QualifiedName = userDTO.QualifiedName,
                    RegistrationID = userDTO.RegistrationID,
                    Type = ActorType.User
             }; 
        }

        /// <summary>
        /// InstanceIdentifier is copied alongside the usual resource fields.
        /// </summary>
        internal static ViewResourceDTO Map(ViewResource viewResource)
        {
            if (viewResource == null)
                return null;

            return new ViewResourceDTO()
                {
                    ApplicationID = viewResource.ApplicationID,
                    Description = viewResource.Description,
                    ID = viewResource.ID,
                    InstanceIdentifier = viewResource.InstanceIdentifier,
                    Name = viewResource.Name,
                    Namespace = viewResource.Namespace
                };
        }

        /// <summary>
        /// Reverse of the ViewResource mapping, reached from the ResourceDTO dispatcher.
        /// </summary>
        internal static ViewResource Map(ViewResourceDTO viewResourceDTO)
        {
            if (viewResourceDTO == null)
                return null;

            return new ViewResource()
            {
                ApplicationID = viewResourceDTO.ApplicationID,
                Description = viewResourceDTO.Description,
                ID = viewResourceDTO.ID,
                InstanceIdentifier = viewResourceDTO.InstanceIdentifier,
                Name = viewResourceDTO.Name,
                Namespace = viewResourceDTO.Namespace
            };
        }

        /// <summary>
        /// Workflow resources carry a Version, which is copied unchanged.
        /// </summary>
        internal static WorkflowResourceDTO Map(WorkflowResource workflowResource)
        {
            if (workflowResource == null)
                return null;

            return new WorkflowResourceDTO()
                {
                    ApplicationID = workflowResource.ApplicationID,
                    Description = workflowResource.Description,
                    ID = workflowResource.ID,
                    Name = workflowResource.Name,
                    Namespace = workflowResource.Namespace,
                    Version = workflowResource.Version
                };
        }

        /// <summary>
        /// Reverse of the WorkflowResource mapping, reached from the ResourceDTO dispatcher.
        /// </summary>
        internal static WorkflowResource Map(WorkflowResourceDTO workflowResourceDTO)
        {
            if (workflowResourceDTO == null)
                return null;

            return new WorkflowResource()
            {
                ApplicationID = workflowResourceDTO.ApplicationID,
                Description = workflowResourceDTO.Description,
                ID = workflowResourceDTO.ID,
                Name = workflowResourceDTO.Name,
                Namespace = workflowResourceDTO.Namespace,
                Version = workflowResourceDTO.Version
            };
        }

        /// <summary>
        /// Sizes the result from the list's Count and maps each entry by index, so order is kept.
        /// An empty list gives an empty array, and a null entry gives a null slot. Each entry goes
        /// through the ActorDTO dispatcher, so one unknown subtype makes the whole call throw. A
        /// null container throws NullReferenceException.
        /// </summary>
        internal static Actor[] GetArrayFromContainer(ActorContainer container)
        {
            Actor[] tmp = new Actor[container.ActorDTOLst.Count];

            for (int i = 0; i < container.ActorDTOLst.Count; i++)
            {
                tmp[i] = Map(container.ActorDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for roles: one Role per RoleDTO, in list order, with null entries kept as
        /// null.
        /// </summary>
        internal static Role[] GetArrayFromContainer(RoleContainer container)
        {
            Role[] tmp = new Role[container.RoleDTOLst.Count];

            for (int i = 0; i < container.RoleDTOLst.Count; i++)
            {
                tmp[i] = Map(container.RoleDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for users. Every non-null result has Type set to ActorType.User by
        /// Map(UserDTO).
        /// </summary>
        internal static User[] GetArrayFromContainer(UserContainer container)
        {
            User[] tmp = new User[container.UserDTOLst.Count];

            for (int i = 0; i < container.UserDTOLst.Count; i++)
            {
                tmp[i] = Map(container.UserDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for groups, returning Common.Data.Group instances.
        /// </summary>
        internal static Common.Data.Group[] GetArrayFromContainer(GroupContainer container)
        {
            Common.Data.Group[] tmp = new Common.Data.Group[container.GroupDTOLst.Count];

            for (int i = 0; i < container.GroupDTOLst.Count; i++)
            {
                tmp[i] = Map(container.GroupDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for operations, through Map(OperationDTO).
        /// </summary>
        internal static Operation[] GetArrayFromContainer(OperationContainer container)
        {
            Operation[] tmp = new Operation[container.OperationDTOLst.Count];

            for (int i = 0; i < container.OperationDTOLst.Count; i++)
            {
                tmp[i] = Map(container.OperationDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for scopes.
        /// </summary>
        internal static Scope[] GetArrayFromContainer(ScopeContainer container)
        {
            Scope[] tmp = new Scope[container.ScopeDTOLst.Count];

            for (int i = 0; i < container.ScopeDTOLst.Count; i++)
            {
                tmp[i] = Map(container.ScopeDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for rules, so each rule's Type and Operator go through the byte narrowing
        /// in Map(RuleDTO).
        /// </summary>
        internal static Rule[] GetArrayFromContainer(RuleContainer container)
        {
            Rule[] tmp = new Rule[container.RuleDTOLst.Count];

            for (int i = 0; i < container.RuleDTOLst.Count; i++)
            {
                tmp[i] = Map(container.RuleDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for resources. Each entry goes through the ResourceDTO dispatcher, so the
        /// array holds concrete resource subtypes, and an unknown subtype throws.
        /// </summary>
        internal static Resource[] GetArrayFromContainer(ResourceContainer container)
        {
            Resource[] tmp = new Resource[container.ResourceDTOLst.Count];

            for (int i = 0; i < container.ResourceDTOLst.Count; i++)
            {
                tmp[i] = Map(container.ResourceDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for permissions. Each element's nested actor, resource, member, rule, scope
        /// and application are rebuilt as well.
        /// </summary>
        internal static Permission[] GetArrayFromContainer(PermissionContainer container)
        {
            Permission[] tmp = new Permission[container.PermissionDTOLst.Count];

            for (int i = 0; i < container.PermissionDTOLst.Count; i++)
            {
                tmp[i] = Map(container.PermissionDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for permission results, including the numeric-to-enum conversions in
        /// Map(PermissionResultDTO).
        /// </summary>
        internal static PermissionResult[] GetArrayFromContainer(PermissionResultContainer container)
        {
            PermissionResult[] tmp = new PermissionResult[container.PermissionResultDTOLst.Count];

            for (int i = 0; i < container.PermissionResultDTOLst.Count; i++)
            {
                tmp[i] = Map(container.PermissionResultDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for offices.
        /// </summary>
        internal static Office[] GetArrayFromContainer(OfficeContainer container)
        {
            Office[] tmp = new Office[container.OfficeDTOLst.Count];

            for (int i = 0; i < container.OfficeDTOLst.Count; i++)
            {
                tmp[i] = Map(container.OfficeDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for applications, each with its default scope mapped.
        /// </summary>
        internal static Application[] GetArrayFromContainer(ApplicationContainer container)
        {
            Application[] tmp = new Application[container.ApplicationDTOLst.Count];

            for (int i = 0; i < container.ApplicationDTOLst.Count; i++)
            {
                tmp[i] = Map(container.ApplicationDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Same pattern for view definitions. Each definition's ViewItems list must be non-null,
        /// because Map(ViewDefinitionDTO) iterates it.
        /// </summary>
        internal static ViewDefinition[] GetArrayFromContainer(ViewDefinitionContainer container)
        {
            ViewDefinition[] tmp = new ViewDefinition[container.ViewDefinitionDTOLst.Count];

            for (int i = 0; i < container.ViewDefinitionDTOLst.Count; i++)
            {
                tmp[i] = Map(container.ViewDefinitionDTOLst[i]);
            }

            return tmp;
        }

        /// <summary>
        /// Because of params, callers can pass single actors or an array. Calling with no arguments
        /// gives a container with an empty list, and passing a null array throws from the foreach.
        /// Items are appended to the list the new container exposes, in argument order, and null
        /// items are added as null entries.
        /// </summary>
        internal static ActorContainer GetContainerFromArray(params Actor[] arr)
        {
            ActorContainer container = new ActorContainer();
            
            foreach (Actor item in arr)
            {
                container.ActorDTOLst.Add(Map(item));
            }

            return container;
        }

        /// <summary>
        /// Same pattern for applications; each default scope is mapped as part of Map(Application).
        /// </summary>
        internal static ApplicationContainer GetContainerFromArray(params Application[] arr)
        {
            ApplicationContainer container = new ApplicationContainer();

            foreach (Application item in arr)
            {
                container.ApplicationDTOLst.Add(Map(item));
            }

            return container;
        }

        /// <summary>
        /// Same pattern for offices.
        /// </summary>
        internal static OfficeContainer GetContainerFromArray(params Office[] arr)
        {
            OfficeContainer container = new OfficeContainer();

            foreach (Office item in arr)
            {
                container.OfficeDTOLst.Add(Map(item));
            }

            return container;
        }

        /// <summary>
        /// Same pattern for operations.
        /// </summary>
        internal static OperationContainer GetContainerFromArray(params Operation[] arr)
        {
            OperationContainer container = new OperationContainer();

            foreach (Operation item in arr)
            {
                container.OperationDTOLst.Add(Map(item));
            }

            return container;
        }

        /// <summary>
        /// Same pattern for permissions. An actor, resource or member of an unknown subtype throws
        /// and no container is returned.
        /// </summary>
        internal static PermissionContainer GetContainerFromArray(params Permission[] arr)
        {
            PermissionContainer container = new PermissionContainer();

            foreach (Permission item in arr)
            {
                container.PermissionDTOLst.Add(Map(item));
            }

            return container;
        }

        /// <summary>
        /// Same pattern for resources, through the Resource dispatcher.
        /// </summary>
        internal static ResourceContainer GetContainerFromArray(params Resource[] arr)
        {
            ResourceContainer container = new ResourceContainer();

            foreach (Resource item in arr)
            {
                container.ResourceDTOLst.Add(Map(item));
            }

            return container;
        }

        /// <summary>
        /// Same pattern for scopes.
        /// </summary>
        internal static ScopeContainer GetContainerFromArray(params Scope[] arr)
        {
            ScopeContainer container = new ScopeContainer();

            foreach (Scope item in arr)
            {
                container.ScopeDTOLst.Add(Map(item));
            }

            return container;
        }

        /// <summary>
        /// Same pattern for tasks. Each task's operations are copied too, and a task whose
        /// GetOperations returns null yields an empty Operations list.
        /// </summary>
        internal static TaskContainer GetContainerFromArray(params Task[] arr)
        {
            TaskContainer container = new TaskContainer();

            foreach (Task item in arr)
            {
                container.TaskDTOLst.Add(Map(item));
            }

            return container;
        }

        /// <summary>
        /// Same pattern for view definitions. Each definition must have a non-null ViewItems list.
        /// </summary>
        internal static ViewDefinitionContainer GetContainerFromArray(params ViewDefinition[] arr)
        {
            ViewDefinitionContainer container = new ViewDefinitionContainer();

            foreach (ViewDefinition item in arr)
            {
                container.ViewDefinitionDTOLst.Add(Map(item));
            }

            return container;
        }

        /// <summary>
        /// Copies the header fields, then builds a new ViewItems list in the same order.
        /// </summary>
        internal static ViewDefinitionDTO Map(ViewDefinition viewDefinition)
        {
            if (viewDefinition == null)
                return null;

            ViewDefinitionDTO viewDefinitionDTO = new ViewDefinitionDTO
                {
                    Description = viewDefinition.Description,
                    ID = viewDefinition.ID,
                    Name = viewDefinition.Name,
                    Namespace = viewDefinition.Namespace,
                    Version = viewDefinition.Version
                };

            viewDefinitionDTO.ViewItems = new List<ViewItemDTO>();
            // ViewItems is iterated without a null check, so a definition with a null list throws
            // NullReferenceException. Null items inside the list become null entries in the DTO
            // list.
            foreach (ViewItem viewItem in viewDefinition.ViewItems)
            {
                viewDefinitionDTO.ViewItems.Add(Map(viewItem));
            }

            return viewDefinitionDTO;
        }

        /// <summary>
        /// Reverse of the ViewDefinition mapping. The domain object always gets a new list, so
        /// later changes to it do not touch the DTO's list.
        /// </summary>
        internal static ViewDefinition Map(ViewDefinitionDTO viewDefinitionDTO)
        {
            if (viewDefinitionDTO == null)
                return null;

            ViewDefinition viewDefinition = new ViewDefinition
            {
                Description = viewDefinitionDTO.Description,
                ID = viewDefinitionDTO.ID,
                Name = viewDefinitionDTO.Name,
                Namespace = viewDefinitionDTO.Namespace,
                Version = viewDefinitionDTO.Version
            };

            viewDefinition.ViewItems = new List<ViewItem>();
            // As in the forward direction, a null ViewItems list on the DTO throws
            // NullReferenceException here.
            foreach (ViewItemDTO viewItemDTO in viewDefinitionDTO.ViewItems)
            {
                viewDefinition.ViewItems.Add(Map(viewItemDTO));
            }

            return viewDefinition;
        }

        /// <summary>
        /// Copies only Description, ID and Name; the item is not linked back to its definition.
        /// </summary>
        internal static ViewItemDTO Map(ViewItem viewItem)
        {
            if (viewItem == null)
                return null;

            return new ViewItemDTO
            {
                Description = viewItem.Description,
                ID = viewItem.ID,
                Name = viewItem.Name
            };
        }

        /// <summary>
        /// Reverse of the ViewItem mapping, with the same three fields.
        /// </summary>
        internal static ViewItem Map(ViewItemDTO viewItemDTO)
        {
            if (viewItemDTO == null)
                return null;

            return new ViewItem
            {
                Description = viewItemDTO.Description,
                ID = viewItemDTO.ID,
                Name = viewItemDTO.Name
            };
        }
    }
}
