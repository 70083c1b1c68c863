/*
 * Holds the repository record of the workflow application, looked up by namespace, name and
 * version. The static constructor tries the lookup once and stores null on any exception. The
 * property retries the lookup while the value is null, and it throws if the value is still null or
 * has ID 0.
 */
using System;
using Common.sec;
using WcfUtils;
using Common.sec.DTO;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    public class RegistryStatics
    {
        static private EnterpriseFramework.Security.Common.Data.Application _workFlowApp;

        static RegistryStatics()
        {
            _workFlowApp = new EnterpriseFramework.Security.Common.Data.Application
            {
                Namespace = "http://EnterpriseFramework/HWFMS",
                Name = "Human Workflow Management System",
                Version = "1.0.0.0"
            };

            // Any failure is caught here, so type initialization itself does not fail; the
            // property retries the read later.
            try
            {
                _workFlowApp = Repository.Instance.Applications.Read(_workFlowApp);
            }
            catch (Exception)
            {
                _workFlowApp = null;
            }
        }

        static public EnterpriseFramework.Security.Common.Data.Application HumanWorkflowApplication
        {
            get
            {
                // A failure in this retry is not caught and reaches the caller of the property.
                if (_workFlowApp == null)
                    ReadWorkflowApplication();

                validateHwmsApp();
                return _workFlowApp;
            }
        }

        private static void validateHwmsApp()
        {
            // An application read back with ID 0 is treated the same as no application.
            if (_workFlowApp == null || _workFlowApp.ID == 0)
                throw new Exception("Human Workflow Management System has not been registered in repository.");
        }

        private static void ReadWorkflowApplication()
        {
            EnterpriseFramework.Security.Common.Data.Application app = new EnterpriseFramework.Security.Common.Data.Application
                {
                    Namespace = "http://EnterpriseFramework/HWFMS",
                    Name = "Human Workflow Management System",
                    Version = "1.0.0.0"
                };

            app = Repository.Instance.Applications.Read(app);
            _workFlowApp = app;
        }
    }
}
