/*
 * Checks that resource descriptors built from code types, namely a class's methods, its
 * description, a view and a workflow address, match what the security repository has registered,
 * and how an application identity is resolved from an attribute, a resource name or an Application
 * object. Both tests share the SecurityServer collection and the seeded data.
 */
using System.Linq;
using EnterpriseFramework.Security;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;
using EnterpriseFramework.Security.PermissionControl;
using EnterpriseFramework.Security.Registry;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Tests in one collection run one after another and share its fixture.
    /// </summary>
    [Collection("SecurityServer")]
    public class RegistryTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this initializer runs before every test.
        /// </summary>
        readonly PermissionSeed _seed = PermissionSeed.Get();

        // Descriptors made from code (registered methods, descriptor names, view provider,
        // workflow address) are what the managers registered and read back.
        [Fact]
        public void DescriptorsFromCodeAreRegistered()
        {
            var methods = SourceAddressFactory.CreateMethodAddress(typeof(Ledger));
            // Operations come back in the declared order of Ledger's registered methods.
            Assert.Equal(new[] { "Post", "Void", "Look", "Audit" }, methods.Select(m => DataFactory.CreateOperation(0, m).Name));
            var ledger = (ClassResource)DataFactory.CreateClassResource(0, SourceAddressFactory.CreateClassAddress(typeof(Ledger)));
            Assert.Equal("ledger of the permission tests", ledger.Description);
            var resources = Repository.Instance.Applications.Resources;
            Assert.True(resources.TypedReader.TryReadClass(ledger));
            // Repository order is not guaranteed, so the names are sorted before comparing.
            Assert.Equal(new[] { "Audit", "Look", "Post", "Void" }, resources.Operations.List(ledger).Select(o => o.Name).OrderBy(n => n));
            var view = (ViewResource)DataFactory.CreateViewResource(0, SourceAddressFactory.CreateViewAddress(typeof(LedgerForm))[0]);
            Assert.True(resources.TypedReader.TryReadView(view));
            // A view is registered under the same application as the class.
            Assert.Equal(ledger.ApplicationID, view.ApplicationID);
            Assert.True(resources.TypedReader.TryReadWorkflow(DataFactory.CreateWorkflowResource(0, SourceAddressFactory.CreateWorkflowAddress("i9.wf", "i9 Approval", "2"))));
            // Only version 2 of the workflow is registered; the same name and address at version 3
            // is not found.
            Assert.False(resources.TypedReader.TryReadWorkflow(DataFactory.CreateWorkflowResource(0, SourceAddressFactory.CreateWorkflowAddress("i9.wf", "i9 Approval", "3"))));
        }

        // The application a method belongs to, from its attribute, an adapted object, or a
        // resource's application.
        [Fact, ApplicationIdentifier(PermissionSeed.AppNs, PermissionSeed.AppName, PermissionSeed.Version)]
        public void ApplicationIdentityIsFound()
        {
            // The test method itself carries the ApplicationIdentifier attribute, which is what
            // the adapter reports as current.
            Assert.True(ApplicationIdentifierAdapter.IsAttributeDefined);
            var current = ApplicationIdentifierAdapter.CurrentAttribute;
            Assert.Equal(PermissionSeed.AppName, current.Name);
            // Resolved from the resource name alone, it must give the same namespace, name and
            // version as the attribute.
            var byResource = ApplicationIdentifierAdapter.GetApplication("i9 Approve");
            Assert.Equal(new[] { PermissionSeed.AppNs, PermissionSeed.AppName, PermissionSeed.Version }, new[] { byResource.Namespace, byResource.Name, byResource.Version });
            var adapted = ApplicationIdentifierAdapter.Create(new Application { Name = "n", Namespace = "ns", Version = "v" });
            Assert.Equal("ns n v", adapted.Namespace + " " + adapted.Name + " " + adapted.Version);
            // Passing an existing identifier returns the same instance rather than a wrapped copy.
            Assert.Same(current, ApplicationIdentifierAdapter.Create(current));
            // A permission built from either identity points to the same application record.
            Assert.Equal(new ClassPermission(byResource).Application.ID, new ClassPermission(current).Application.ID);
        }
    }
}
