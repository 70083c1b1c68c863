/*
 * Service response model. Each ServiceResponse ties a service name and an optional entity to a
 * list of ResponseMessage items, which are reports or exception messages. A
 * ServiceResponseContainer gathers several responses. It can tell whether any of them holds an
 * exception, and it can flatten matching messages into ResponseMessageQuery objects. Each query
 * keeps the entity and service name the message came from, and results follow response order, then
 * message order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.DomainObject;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp.OtherExp;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Rpt;
using System.Linq;
using System.ServiceModel;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse
{
    #region Response
    /// <summary>
    /// The KnownType attributes let the DataContract serializer send ExceptionMsg and ReportMsg
    /// subclasses where the declared type is ResponseMessage.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ExceptionMsg))]
    [KnownType(typeof(ReportMsg))]
    public abstract class ResponseMessage
    {
        private List<string> _Properties = new List<string>();
        [DataMember]
        public List<string> Properties { get { return _Properties; } set { _Properties = value; } }
        private string _Id;
        [DataMember]
        public string Id { get { return _Id; } set { _Id = value; } }
        private string _Description;
        [DataMember]
        public string Description { get { return _Description; } set { _Description = value; } }

        /// <summary>
        /// The given list replaces the default empty one, so a null argument leaves Properties
        /// null.
        /// </summary>
        public ResponseMessage(string id, string description, List<string> properties)
        {
            _Id = id;
            _Description = description;
            _Properties = properties;
        }
    }

    [DataContract]
    public class ServiceResponse
    {
        private BaseEntity _CurrentObject = null;
        [DataMember]
        public BaseEntity CurrentObject { get { return _CurrentObject; } set { _CurrentObject = value; } }
        private List<ResponseMessage> _ResponseMessageLst = new List<ResponseMessage>();
        [DataMember]
        public List<ResponseMessage> ResponseMessageLst { get { return _ResponseMessageLst; } set { _ResponseMessageLst = value; } }
        private string _ServiceName;
        [DataMember]
        public string ServiceName { get { return _ServiceName; } set { _ServiceName = value; } }

        /// <summary>
        /// The list is stored as given, not copied. A null list leaves ResponseMessageLst null, and
        /// HasException and the Get methods would then throw on it.
        /// </summary>
        public ServiceResponse(string serviceName, BaseEntity currentObject, List<ResponseMessage> responseMessageLst)
        {
            _ServiceName = serviceName;
            _CurrentObject = currentObject;

            _ResponseMessageLst = responseMessageLst;
        }

        /// <summary>
        /// Keeps the default empty message list, so messages can be added right away.
        /// </summary>
        public ServiceResponse(string serviceName, BaseEntity currentObject)
        {
            _ServiceName = serviceName;
            _CurrentObject = currentObject;
        }
    }

    /// <summary>
    /// Flattened, non-serialized view of one message together with the response it came from.
    /// </summary>
    public class ResponseMessageQuery
    {
        private BaseEntity _CurrentObject = null;
        public BaseEntity CurrentObject { get { return _CurrentObject; } set { _CurrentObject = value; } }
        private ResponseMessage _ResponseMessage;
        public ResponseMessage ResponseMessage { get { return _ResponseMessage; } set { _ResponseMessage = value; } }
        private string _ServiceName;
        public string ServiceName { get { return _ServiceName; } set { _ServiceName = value; } }

        public ResponseMessageQuery(BaseEntity currentObject, ResponseMessage responseMessage, string serviceName)
        {
            _CurrentObject = currentObject;
            _ResponseMessage = responseMessage;
            _ServiceName = serviceName;
        }
    }

    [DataContract]
    public class ServiceResponseContainer
    {
        [DataMember]
        public List<ServiceResponse> ServiceResponseLst = new List<ServiceResponse>();

        /// <summary>
        /// True when any message in any response is a ConfirmationException or an OtherException.
        /// It is false for an empty container or one that holds only reports.
        /// </summary>
        public bool HasException
        {
            get
            {
                return ServiceResponseLst.Exists(res => res.ResponseMessageLst.Exists(rm => rm is ConfirmationException || rm is OtherException));
            }
        }

        /// <summary>
        /// Only ReportMsg items are considered, and the ReportType argument is treated as a set of
        /// flags.
        /// </summary>
        public List<ResponseMessageQuery> GetReports(ReportType reportTypeEnum)
        {
            List<ResponseMessageQuery> result = new List<ResponseMessageQuery>();
            foreach (ServiceResponse serviceResponse in ServiceResponseLst)
            {
                List<ResponseMessage> lst = serviceResponse.ResponseMessageLst.Where(rm => rm is ReportMsg).ToList();
                foreach (ResponseMessage rm in lst)
                {
                    var resMessageQry = new ResponseMessageQuery(serviceResponse.CurrentObject, rm, serviceResponse.ServiceName);
                    // HasFlag(All) is true when every bit of All is in the argument, so such an
                    // argument returns every report, whatever its kind.
                    if (reportTypeEnum.HasFlag(ReportType.All))
                        result.Add(resMessageQry);
                    else
                    {
                        // Otherwise a report is kept only when its own kind is requested. Each
                        // report has one ReportType, so it is added at most once. Kinds other than
                        // these two are dropped.
                        if ((rm as ReportMsg).ReportType == ReportTypeEnum.DomainChangeReport && reportTypeEnum.HasFlag(ReportType.DomainChangeReport))
                            result.Add(resMessageQry);
                        if ((rm as ReportMsg).ReportType == ReportTypeEnum.SimpleReport && reportTypeEnum.HasFlag(ReportType.SimpleReport))
                            result.Add(resMessageQry);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same walk as GetReports, but over ExceptionMsg items, filtered by ExceptionEnum flags.
        /// </summary>
        public List<ResponseMessageQuery> GetExceptions(ExceptionEnum exceptionEnum)
        {
            List<ResponseMessageQuery> result = new List<ResponseMessageQuery>();
            foreach (ServiceResponse serviceResponse in ServiceResponseLst)
            {
                List<ResponseMessage> lst = serviceResponse.ResponseMessageLst.Where(rm => rm is ExceptionMsg).ToList();
                foreach (ResponseMessage rm in lst)
                {
                    var resMessageQry = new ResponseMessageQuery(serviceResponse.CurrentObject, rm, serviceResponse.ServiceName);
                    if (exceptionEnum.HasFlag(ExceptionEnum.All))
                        result.Add(resMessageQry);
                    else
                    {
                        // Each of the four checks maps one exception kind to its flag, and a
                        // message fits at most one, so there are no duplicates. Without All, an
                        // OtherException whose type is not Business, UnKnown or Validation is
                        // never returned.
                        if (rm is OtherException && (rm as OtherException).OtherExceptionType == OtherExceptionEnum.Business && exceptionEnum.HasFlag(ExceptionEnum.BusinessExp))
                            result.Add(resMessageQry);
                        if (rm is ConfirmationException && exceptionEnum.HasFlag(ExceptionEnum.ConfirmationExp))
                            result.Add(resMessageQry);
                        if (rm is OtherException && (rm as OtherException).OtherExceptionType == OtherExceptionEnum.UnKnown && exceptionEnum.HasFlag(ExceptionEnum.UnKnownExp))
                            result.Add(resMessageQry);
                        if (rm is OtherException && (rm as OtherException).OtherExceptionType == OtherExceptionEnum.Validation && exceptionEnum.HasFlag(ExceptionEnum.ValidationExp))
                            result.Add(resMessageQry);
                    }
                }
            }
            return result;
        }
    }

    #endregion
}
