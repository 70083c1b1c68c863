/*
 * Converts a login credential to and from a small XML string with no XML declaration. Serialize
 * writes the user fields, then the authentication type, authenticated flag, name, selected role
 * and role hierarchy, always in the same order. Deserialize moves the reader forward in that same
 * order and takes each element only if the reader is on it. Optional elements that Serialize left
 * out are therefore skipped, but elements in a different order would be missed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text; 
using System.Xml; 

using EnterpriseFramework.Security.Common; 
using EnterpriseFramework.Security.Common.Data; 

namespace EnterpriseFramework.Security
{
    public class LoginCredentialSerializer
    {
        public string Serialize(ILoginCredential credential)
        {
            StringBuilder ms = new StringBuilder();

            XmlWriterSettings settings = new XmlWriterSettings();

            settings.OmitXmlDeclaration = true;

            XmlWriter reader = XmlWriter.Create(ms, settings);

            reader.WriteStartElement("LoginCredential");

            reader.WriteStartElement("User");

            // Empty IDs and null strings are left out entirely, while QualifiedName,
            // IsAuthenticated, Name, SelectedRole and RoleHierarchy are always written.
            if (credential.User.ID != Guid.Empty)
            {
                reader.WriteStartElement("ID");
                reader.WriteValue(credential.User.ID.ToString());
                reader.WriteEndElement();
            }

            if (credential.User.Name != null)
            {
                reader.WriteStartElement("Name");
                reader.WriteValue(credential.User.Name);
                reader.WriteEndElement();
            }

            reader.WriteStartElement("QualifiedName");
            reader.WriteValue(credential.User.QualifiedName);
            reader.WriteEndElement();

            if (credential.User.Password != null)
            {
                reader.WriteStartElement("Password");
                reader.WriteValue(credential.User.Password);
                reader.WriteEndElement();
            }

            if (credential.User.RegistrationID != Guid.Empty)
            {
                reader.WriteStartElement("RegistrationID");
                reader.WriteValue(credential.User.RegistrationID.ToString());
                reader.WriteEndElement();
            }

            if (credential.User.Description != null)
            {
                reader.WriteStartElement("Description");
                reader.WriteValue(credential.User.Description);
                reader.WriteEndElement();
            }

            // Closes User. The top-level Name written below is the credential's name, which is
            // separate from User/Name.
            reader.WriteEndElement();

            if (credential.AuthenticationType != null)
            {
                reader.WriteStartElement("AuthenticationType");
                reader.WriteValue(credential.AuthenticationType);
                reader.WriteEndElement();
            }

            reader.WriteStartElement("IsAuthenticated");
            reader.WriteValue(credential.IsAuthenticated);
            reader.WriteEndElement();

            reader.WriteStartElement("Name");
            reader.WriteValue(credential.Name);
            reader.WriteEndElement();

            reader.WriteStartElement("SelectedRole");
            reader.WriteValue(credential.SelectedRole.ToString());
            reader.WriteEndElement();

            reader.WriteStartElement("RoleHierarchy");
            foreach (Guid id in credential.RoleHierarchy)
            {
                reader.WriteStartElement("ID");
                reader.WriteValue(id.ToString());
                reader.WriteEndElement();
            }
            reader.WriteEndElement();

            reader.WriteEndElement();

            // Pushes the writer's buffered output into the StringBuilder; without it the returned
            // string can be incomplete.
            reader.Flush();

            return ms.ToString();
        }

        /// <summary>
        /// Rebuilds a LoginCredential from Serialize's output. Absent values keep their defaults.
        /// Malformed GUID or boolean text throws a FormatException from the Guid constructor or
        /// bool.Parse.
        /// </summary>
        public ILoginCredential Deserialize(string loginCredential)
        {
            string value = null;
            LoginCredential login = new LoginCredential();
            login.User = new User();
            XmlReader reader = XmlReader.Create(new StringReader(loginCredential));
            reader.ReadStartElement("LoginCredential");
            reader.ReadStartElement("User");

            if (Read("ID", login, reader, out value)) login.User.ID = new Guid(value);

            if (Read("Name", login, reader, out value)) login.User.Name = value;

            if (Read("QualifiedName", login, reader, out value)) login.User.QualifiedName = value;

            if (Read("Password", login, reader, out value)) login.User.Password = value;

            if (Read("RegistrationID", login, reader, out value)) login.User.RegistrationID = new Guid(value);

            if (Read("Description", login, reader, out value)) login.User.Description = value;

            // Consumes the User end tag only if the reader is on it, since Read has already moved
            // past each element it took.
            if (reader.Name == "User") reader.ReadEndElement();

            if (Read("AuthenticationType", login, reader, out value)) login.AuthenticationType = value;

            if (Read("IsAuthenticated", login, reader, out value)) login.IsAuthenticated = bool.Parse(value);

            // After User is closed this matches the top-level Name, so it sets the credential's
            // name, not the user's.
            if (Read("Name", login, reader, out value)) login.Name = value;

            if (Read("SelectedRole", login, reader, out value)) login.SelectedRole = new Guid(value);

            if (reader.Name == "RoleHierarchy")
            {
                reader.ReadStartElement("RoleHierarchy");
                List<Guid> roles = new List<Guid>();
                // Each ID sits at depth 2 (LoginCredential is 0, RoleHierarchy 1, ID 2). Once the
                // last ID is read, the reader reaches the RoleHierarchy end tag at depth 1 and the
                // loop stops; for two roles, the array holds both in the order they were written.
                while (reader.Depth == 2)
                {
                    roles.Add(new Guid(reader.ReadElementContentAsString()));
                }
                login.RoleHierarchy = roles.ToArray();
                if (reader.Name == "RoleHierarchy") reader.ReadEndElement();
            }

            if (reader.Name == "LoginCredential") reader.ReadEndElement();

            return login;
        }

        /// <summary>
        /// Consumes one simple element when the reader is positioned on it: start tag, text
        /// content, then end tag. It returns false without moving the reader when the current
        /// element has another name, which is how absent optional elements are skipped.
        /// </summary>
        private bool Read(string name, LoginCredential login, XmlReader xml, out string value)
        {
            value = null;
            if (xml.Name == name)
            {
                xml.ReadStartElement(name);
                value = xml.ReadContentAsString();
                if (xml.Name == name) xml.ReadEndElement();
                return true;
            }
            else
                return false;
        }
    }
}
