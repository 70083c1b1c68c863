/*
 * Exercises the domain-entity base through a small Person entity, and the service-fault path. The
 * first two tests drive change notification, vetoes, read-only properties and attribute
 * validation, including how ObjectState decides whether validation counts. The third builds a
 * response container holding mixed reports and exceptions, throws it through ExpUtil as a typed
 * fault, and reads it back from a SOAP message as a client would, checking which messages survive.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using EnterpriseFramework.BaseArchitect.DDD.Common.StateFull;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.DomainObject;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp.OtherExp;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Rpt;
using EnterpriseFramework.Validation.Modeler.Attributes;
using Xunit;

namespace Security.Tests
{
    public class BaseArchitectTests
    {
        /// <summary>
        /// Name and Code go through SetPropertyValue, so the base can raise change events, apply
        /// vetoes and honour ReadonlyProperties; Level, Grade and Customer are plain
        /// auto-properties whose rules are only checked by Validate.
        /// </summary>
        public class Person : BaseEntity
        {
            private string _name;
            private long _code;

            /// <summary>
            /// Allowed length is 2 to 5, so "abcdefg" (7) and "x" (1) are both out of range.
            /// </summary>
            [StringLength(Minimum = 2, Maximum = 5)]
            public string Name { get { return _name; } set { SetPropertyValue("Name", ref _name, value); } }

            public long Code { get { return _code; } set { SetPropertyValue("Code", ref _code, value); } }

            [SmallerThan(10, true)] public int Level { get; set; }
            /// <summary>
            /// Grade starts at 5, inside its range, so it only fails where a test sets it out of
            /// range.
            /// </summary>
            [Between(3, false, 8, true)] public int Grade { get; set; } = 5;
            [NotEmptyString] public string Customer { get; set; }

            public override long Key { get; set; }
        }

        [Fact]
        public void EntityStateVetoReadOnlyAndValidation()
        {
            // The test expects Validate to pass even though this name is too long, while the
            // entity is still in the state it was created in.
            var person = new Person { Name = "abcdefg" };
            Assert.True(person.Validate());
            person.ObjectState = ObjectState.Added;
            Assert.True(Helper.IsNewEntity(person));

            var changed = new List<string>();
            // With the handlers below, writing "veto" is cancelled by PropertyChanging and Code is
            // made read-only, so both writes that follow must leave the old values and raise no
            // PropertyChanged.
            person.ManualTracking = true;
            person.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            person.PropertyChanging += (s, e) => e.Cancel = "veto".Equals(e.ProposedValue);
            person.ReadonlyProperties.Add("Code");
            person.Name = "veto";
            person.Code = 7;
            Assert.Equal("abcdefg", person.Name);
            Assert.Equal(0, person.Code);
            Assert.Empty(changed);

            // "x" is not vetoed, so it is stored and raises a single PropertyChanged; being 1
            // character, it also sets HasError and puts a Name message in Error.
            person.Name = "x";
            Assert.Equal(new[] { "Name" }, changed);
            Assert.True(person.HasError);
            Assert.False(person.Validate());
            Assert.Contains("Name:", person.Error);
            // Once the entity is Deleted, the test expects Validate to pass despite the bad name.
            person.ObjectState = ObjectState.Deleted;
            Assert.True(person.Validate());
        }

        [Fact]
        public void ValidationMessagesShowTheirLimits()
        {
            // Each property breaks one rule: Name 1 < 2, Level 20 is not below 10, Grade 2 < 3,
            // Customer is empty; Modified makes the checks count.
            var person = new Person { Name = "x", Level = 20, Grade = 2, Customer = "", ObjectState = ObjectState.Modified };
            Assert.False(person.Validate());
            // The indexer returns the message for one property; the empty-string message is
            // compared as the exact literal.
            Assert.Equal("نمي تواند خالي باشد", person["Customer"]);
            Assert.Contains("2", person["Name"]);
            Assert.Contains("5", person["Name"]);
            Assert.Contains("10", person["Level"]);
            Assert.Contains("\u200D3 ", person["Grade"].Split('\\')[1]);
        }

        [Fact]
        public void FaultCarriesTheResponseMessagesToTheClient()
        {
            // PersonService carries a report, a confirmation and a duplicated-id business
            // exception; LogService carries only a domain-change report.
            var src = new ServiceResponseContainer();
            var response = new ServiceResponse("PersonService", null);
            response.ResponseMessageLst.Add(new ReportMsg(ReportTypeEnum.SimpleReport, "r1", "Saved"));
            response.ResponseMessageLst.Add(ConfirmationExceptionFactory.CreateDoYouSure(new List<string> { "Name" }));
            response.ResponseMessageLst.Add(OtherExceptionFactory.CreateDublicatedId(new List<string> { "Code" }));
            var reportOnly = new ServiceResponse("LogService", null);
            reportOnly.ResponseMessageLst.Add(new ReportMsg(ReportTypeEnum.DomainChangeReport, "r2", "Changed"));
            src.ServiceResponseLst.Add(response);
            src.ServiceResponseLst.Add(reportOnly);

            var fault = Assert.Throws<FaultException<ServiceResponseContainer>>(() =>
                ExpUtil.ThrowException("PersonService", new ResponseException(src, new InvalidOperationException("db down"))));
            // Read back as a client does: from the fault message's detail.
            Message message = Message.CreateMessage(MessageVersion.Soap11, fault.CreateMessageFault(), "urn:fault");
            // Writing the fault into a SOAP 1.1 message and reading its detail back proves the
            // container survives serialization, not just the in-memory exception.
            var read = MessageFault.CreateFault(message, int.MaxValue).GetDetail<ServiceResponseContainer>();

            // Expected result: only the response that has exceptions is kept, reports are dropped,
            // and the three exceptions are the confirmation (DoYouSure, YesNo), the business
            // exception naming Code, and an unknown exception built from the inner exception's
            // message.
            Assert.True(read.HasException);
            Assert.Equal("PersonService", Assert.Single(read.ServiceResponseLst).ServiceName);
            Assert.Empty(read.GetReports(ReportType.All));
            var confirm = Assert.IsType<ConfirmationException>(Assert.Single(read.GetExceptions(ExceptionEnum.ConfirmationExp)).ResponseMessage);
            Assert.Equal("DoYouSure", confirm.Description);
            Assert.Equal(ConfirmTypeEnum.YesNo, confirm.ConfirmType);
            Assert.Equal(new[] { "Code" }, Assert.Single(read.GetExceptions(ExceptionEnum.BusinessExp)).ResponseMessage.Properties);
            Assert.Contains("db down", Assert.Single(read.GetExceptions(ExceptionEnum.UnKnownExp)).ResponseMessage.Description);
            Assert.Equal(3, read.GetExceptions(ExceptionEnum.All).Count);

            // A plain Exception, not wrapped in ResponseException, still becomes a fault holding
            // one unknown exception with the given service name and message.
            fault = Assert.Throws<FaultException<ServiceResponseContainer>>(() => ExpUtil.ThrowException("Svc", new Exception("plain")));
            var unknown = Assert.Single(fault.Detail.GetExceptions(ExceptionEnum.UnKnownExp));
            Assert.Equal("Svc", unknown.ServiceName);
            Assert.Equal("plain", unknown.ResponseMessage.Description);
        }
    }
}
