/*
 * Tests the DTO base types: attribute validation on a PersonDM, with results by column and per row
 * state, and a DataContractSerializer round trip of a container declared as the base DTOContainer,
 * with PeopleContainer given as a known type.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Common.DTO;
using EnterpriseFramework.BaseArchitect.DDD.Common.StateFull;
using EnterpriseFramework.BaseArchitect.DDD.SL.Common.DTO;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Validation.Modeler.Attributes;
using Xunit;

namespace Security.Tests
{
    [DataContract]
    public class PersonDM : BaseDTODM
    {
        /// <summary>
        /// Name must be non-empty and at most 4 characters long.
        /// </summary>
        [DataMember, NotEmptyString, StringLength(Maximum = 4)]
        public string Name { get; set; }
    }

    [DataContract]
    public class PeopleContainer : DTOContainerDM
    {
        [DataMember]
        public List<PersonDM> People { get; set; }
    }

    public class DtoTests
    {
        [Fact]
        public void BaseDTO_ValidatesChangedRowsIntoColumnErrors()
        {
            // Updated state makes validation run; the empty-name message names the column in
            // parentheses.
            var person = new PersonDM { Name = "", State = EntityState.Updated };
            Assert.False(person.Validate(person));
            Assert.Contains("(Name)", person["Name"]);
            // "Sasha" has 5 characters, one over the limit, so the error text mentions 4.
            person.Name = "Sasha";
            Assert.False(person.Validate(person));
            Assert.Contains("4", person.Error);
            Assert.True(person.HasError);

            // Deleted rows are expected to pass validation and clear HasError.
            person.State = EntityState.Deleted;
            Assert.True(person.Validate(person));
            Assert.False(person.HasError);
        }

        [Fact]
        public void DTOContainer_CarriesBaseDTODMKeyAndStateAcrossTheBoundary()
        {
            var sent = new PeopleContainer { People = new List<PersonDM> { new PersonDM { Key = 5, Name = "Ann", ObjectState = ObjectState.Modified } } };
            // Declared as DTOContainer with PeopleContainer known, so the writer records the
            // derived type and ReadObject hands back a PeopleContainer.
            var serializer = new DataContractSerializer(typeof(DTOContainer), new[] { typeof(PeopleContainer) });
            var stream = new MemoryStream();
            serializer.WriteObject(stream, sent);
            stream.Position = 0;
            var received = ((PeopleContainer)serializer.ReadObject(stream)).People[0];
            // Key, Name and ObjectState inherited through BaseDTODM must all survive the round
            // trip.
            Assert.Equal(new object[] { 5L, "Ann", ObjectState.Modified }, new object[] { received.Key, received.Name, received.ObjectState });
        }
    }
}
