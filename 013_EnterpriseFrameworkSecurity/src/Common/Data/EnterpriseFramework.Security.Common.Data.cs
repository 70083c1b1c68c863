using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Principal;
using System.ServiceModel;
namespace EnterpriseFramework.Security.Common.Data
{
    /// <summary>
    /// Actor kinds as written to the log by Actor.Type; users, groups and roles are each actors.
    /// </summary>
    public enum ActorType
    {
        User,
        Role,
        Group
    }
    /// <summary>
    /// Determines the way the permission record works.
    /// </summary>
    public enum Operator : byte
    {
        /// <summary>
        /// a permission is true if its debendend rule and the core permission's value is true.
        /// </summary>
        And,
        /// <summary>
        /// A permission is true if its dependend rule or the core permission's value is true.
        /// </summary>
        Or
    }
    /// <summary>
    /// Starts at 1 so the default 0 means unset; validators reject an operation with Type 0.
    /// </summary>
    public enum OperationType : byte
    {
        /// <summary>
        /// Identifies an operation related to a class instance access.
        /// </summary>
        ClassMethod = 1,
        /// <summary>
        /// Identifies a permission corresponding to a workflow activity
        /// </summary>
        WorkflowActivity = 2,
        /// <summary>
        /// Identifies a permission which accesses a virtual member of a class.
        /// </summary>
        VirtualMember = 3,
        /// <summary>
        /// Identifies a permission which accesses to a use case.
        /// </summary>
        UseCase = 4
    }
    /// <summary>
    /// Determines a type for a resource.
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// A CLR creatable instance.
        /// </summary>
        Class = 1,
        /// <summary>
        /// A visible membership of an application
        /// </summary>
        View = 2,
        /// <summary>
        /// A workflow application for instance development environment of GARDEVIO
        /// </summary>
        Workflow = 3,
        /// <summary>
        /// A use case including methods on a service and succeeding method calls of services
        /// </summary>
        Usecase = 4
    }
    /// <summary>
    /// Identifies type of a rule.
    /// </summary>
    public enum RuleType : byte
    {
        /// <summary>
        /// The rule can be evaluated as a boolean value. It could be a dependency rule for def=fering evaluation of macro permission.
        /// </summary>
        Boolean = 0,
        /// <summary>
        /// Defines an instance of User class. This instance is used as security handler to obtain the permission rule of a use case.
        /// </summary>
        TextTemplate=1,
        /// <summary>
        /// A Razor script which has a call to decide wether the method call on a instance of class is permitted or not. 
        /// This rule call the process() static method of the rule with the instance of User in the argument 
        /// The return types could be boolean or IDictionary[string,bool] in which boolean corresponds to the valid resource. 
        /// The IDictionary is used to address members of a resource
        /// </summary>
        Procedure=2
    }
    /// <summary>
    /// this interface defines the basic privileges service for the specific type of permission
    /// </summary>
    public interface IPermissionAccess
    {
        /// <summary>
        /// Permission Id
        /// </summary>
        int PermissionID { get; set; }
        /// <summary>
        /// Identifies whether the permission has an access to the corresponding resource or not. 
        /// If it is null, check the rule to decide whether there is an access or not. 
        /// </summary>
        bool? Access { get; set; }
        /// <summary>
        /// Identifies the rule applied for the resource access.
        /// </summary>
        Rule Rule { get; set; }
    }

    /// <summary>
    /// Defines the interface of managing permissions.
    /// </summary>
    public interface IPermissionRecord:IPermissionAccess
    {
        /// <summary>
        /// Identifies the scope.
        /// </summary>
        Scope Scope { get; }
        /// <summary>
        /// Identifies the actor.
        /// </summary>
        Actor Actor { get; }
        /// <summary>
        /// Identifies the member of a resource.
        /// </summary>
        ResourceMember Member { get; }
        /// <summary>
        /// Identifies the application
        /// </summary>
        Application Application { set; }
        /// <summary>
        /// Gets or sets office id on a permission
        /// </summary>
        long? OfficeId { get; set; }
    }


    #region logging Interface
    public interface IDbLogger
    {
        /// <summary>
        /// Inputs and outputs are lists of arbitrary objects, matching what
        /// ParamSerializer.Serialize(object) can write; the overload with a user records who acted.
        /// </summary>
        void LogToDb(List<object> inputs, List<object> outputs, string action);
        void LogToDb(List<object> inputs, List<object> outputs, string action, User user);
    }
    public interface IFileLogger
    {
        void LogToFile(List<object> inputs, List<object> outputs, string action);
        void LogToFile(List<object> inputs, List<object> outputs, string action, User user);

    }
    #endregion
}
