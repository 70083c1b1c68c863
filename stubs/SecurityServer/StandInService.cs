// Stand-in for the base of the security services' server classes (not in this code): the members
// every contract takes from Common.IService2, which no security client calls, refuse; each
// operation runs under the store's lock.
using System;
using System.ServiceModel;
using Common;
using Common.DTO;
using EnterpriseFramework.Entity.Common.Base;
using WcfUtils;

namespace SecurityServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    abstract class StandInService : IService2
    {
        protected static Store S { get { return Store.Instance; } }

        protected static T Do<T>(Func<T> operation)
        {
            lock (S.Sync) return operation();
        }

        protected static void Do(Action operation)
        {
            lock (S.Sync) operation();
        }

        public void Dispose() { }

        public DTOContainer GetContainerList(string Condition, ServiceContext context) { throw new NotSupportedException(); }
        public void UpdatePackage(ref PersistencePakage UpdatePackage, ServiceContext context) { throw new NotSupportedException(); }
        public DTOContainer GetList(long[] p, ServiceContext context) { throw new NotSupportedException(); }
        public DTOContainer GetList(string Condition, ServiceContext context) { throw new NotSupportedException(); }
        public DTOContainer GetContainerList(long[] p, ServiceContext context) { throw new NotSupportedException(); }
        public DTOContainer GetAbstractList(ServiceContext context) { throw new NotSupportedException(); }
        public DTOContainer GetEntity(string condition, ObjectGraphDesc g, ServiceContext context) { throw new NotSupportedException(); }
    }
}
