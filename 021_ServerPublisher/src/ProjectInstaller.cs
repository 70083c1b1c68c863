/*
 * Registers the publisher as a Windows service. The constructor first reads the service name and
 * dependencies from the assembly's .config file, then builds process and service installers that
 * run as LocalSystem with automatic start. After installation, it starts the service. The config
 * must be read before ServiceName and ServicesDependedOn are assigned, since those fields hold
 * defaults until overwritten.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Xml.Linq;

namespace Server.Publisher
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {

        #region Private Members
        private ServiceProcessInstaller process;
        private ServiceInstaller service;
        private string serviceName = "Rendanix_PublisherService";
        private string[] servicesDependedOn = new String[] { ""};
        #endregion

        public ProjectInstaller()
        {
            loadConfigDocument();
            process = new ServiceProcessInstaller();
            process.Account = ServiceAccount.LocalSystem;

            service = new ServiceInstaller();
            service.AfterInstall += new InstallEventHandler(service_AfterInstall);

            service.StartType = ServiceStartMode.Automatic;

            // The default single empty entry, or a setting whose first entry is blank, leaves
            // dependencies unset; a setting "A;B" gives two dependencies.
            if (servicesDependedOn.Length > 0 && servicesDependedOn[0].Trim() != "")
            {
                service.ServicesDependedOn = servicesDependedOn;
            }

            service.ServiceName = serviceName;

            Installers.Add(process);
            Installers.Add(service);
        }

        internal void loadConfigDocument()
        {
            XDocument doc = null;

            try
            {
                doc = XDocument.Load(Assembly.GetExecutingAssembly().Location + ".config");
                XElement appSettingsElement = doc.Root.Element("appSettings");

                foreach (XElement el in appSettingsElement.Elements())
                {
                    // An element matches when its first attribute's text, name and value together,
                    // contains the keyword; its last attribute supplies the value.
                    if (el.FirstAttribute.ToString().Contains("ServiceName"))
                        serviceName = el.LastAttribute.Value.ToString();
                    else if (el.FirstAttribute.ToString().Contains("ServiceDependency"))
                        servicesDependedOn = el.LastAttribute.Value.ToString().Split(';');
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                // Only a missing config file is wrapped; other load or lookup errors propagate
                // unchanged.
                throw new Exception("No configuration clientFileName found.", ex);
            }
        }

        void service_AfterInstall(object sender, InstallEventArgs e)
        {
            ServiceController controller = new ServiceController(service.ServiceName);
            controller.Start();
        }
    }
}
