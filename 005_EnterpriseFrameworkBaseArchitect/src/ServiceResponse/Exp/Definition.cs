/*
 * Exception messages and the path that turns any exception into a WCF fault. ThrowException always
 * ends by throwing FaultException<ServiceResponseContainer>. For a ResponseException it reuses the
 * container it carries, with report messages stripped out. For other exceptions it starts a new
 * container. An inner exception of a ResponseException, or any other exception, becomes an UnKnown
 * OtherException placed in an entity-less response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.DomainObject;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp.OtherExp;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Rpt;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp
{
    #region Exception
    /// <summary>
    /// The KnownType attributes let the serializer carry both subclasses where ExceptionMsg is
    /// declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(OtherException))]
    [KnownType(typeof(ConfirmationException))]
    public abstract class ExceptionMsg : ResponseMessage
    {
        /// <summary>
        /// Leaves Properties null.
        /// </summary>
        public ExceptionMsg(string id, string descriptor)
            : base(id, descriptor, null)
        {
        }

        public ExceptionMsg(string id, string descriptor, List<string> properties)
            : base(id, descriptor, properties)
        {

        }
    }

    [DataContract]
    public class ConfirmationException : ExceptionMsg
    {
        [DataMember]
        public ConfirmTypeEnum ConfirmType { set; get; }

        public ConfirmationException(string id, string description, ConfirmTypeEnum confirmType)
            : base(id, description)
        {
            ConfirmType = confirmType;
        }

        public ConfirmationException(string id, string description, ConfirmTypeEnum confirmType, List<string> properties)
            : base(id, description, properties)
        {
            ConfirmType = confirmType;
        }

    }

    public class ExpUtil
    {
        /// <summary>
        /// A ResponseException with no container and no inner exception yields a fault with an
        /// empty container.
        /// </summary>
        public static void ThrowException(string serviceName, Exception exp)
        {
            ServiceResponseContainer src = null;
            if (exp is ResponseException)
            {
                var responseExp = exp as ResponseException;
                if (responseExp.ServiceResponseContainer != null)
                {
                    src = responseExp.ServiceResponseContainer;
                    // Reports are cleared before the unknown error is added, so the fault carries
                    // only exception messages from this container.
                    FixServiceResponse(src);
                }
                else
                    src = new ServiceResponseContainer();
                if (exp.InnerException != null)
                    AddUnknownExp(src, exp, serviceName);
            }
            else
            {
                src = new ServiceResponseContainer();
                AddUnknownExp(src, exp, serviceName);
            }
            // The reason text is empty, so callers must read the detail container for the
            // messages.
            throw new FaultException<ServiceResponseContainer>(src, new FaultReason(""));
        }

        private static void FixServiceResponse(ServiceResponseContainer src)
        {
            ClearReportResponce(src);
        }

        /// <summary>
        /// Removes every ReportMsg, then drops responses emptied by that removal. A response that
        /// held no reports stays, even if it is empty. Responses to drop are collected first,
        /// because removing from ServiceResponseLst while iterating it would throw.
        /// </summary>
        private static void ClearReportResponce(ServiceResponseContainer src)
        {
            List<ServiceResponse> lst = new List<ServiceResponse>();
            foreach (var sr in src.ServiceResponseLst)
            {
                List<ResponseMessage> reportMsgLst = sr.ResponseMessageLst.Where(item => item is ReportMsg).ToList();
                if (reportMsgLst.Count() != 0)
                {
                    reportMsgLst.ForEach(item => sr.ResponseMessageLst.Remove(item));
                    if (sr.ResponseMessageLst.Count == 0)
                        lst.Add(sr);
                }
            }
            foreach (var item in lst)
                src.ServiceResponseLst.Remove(item);
        }

        /// <summary>
        /// The exception message (for a ResponseException, its inner exception's) goes into Description. The message
        /// is added to the first response that has no entity, or to a new one under serviceName.
        /// </summary>
        private static void AddUnknownExp(ServiceResponseContainer src, Exception exp, string serviceName)
        {
            // If a ResponseException has no inner exception, its own Message is used.
            var msg = (exp is ResponseException ? exp.InnerException ?? exp : exp).Message;
            // Id stays null; only the kind and the description are set.
            ResponseMessage responseMsg = new OtherException() { OtherExceptionType = OtherExceptionEnum.UnKnown };
            responseMsg.Description = msg;
            ServiceResponse serviceResponse = null;
            // Reuses the first response with a null entity. It keeps that response's own
            // ServiceName rather than serviceName.
            serviceResponse = src.ServiceResponseLst.FirstOrDefault(item => item.CurrentObject == null);
            if (serviceResponse == null)
            {
                serviceResponse = new ServiceResponse(serviceName, null);
                src.ServiceResponseLst.Add(serviceResponse);
            }
            serviceResponse.ResponseMessageLst.Add(responseMsg);
        }
    }

    #endregion

    #region Shared

    /// <summary>
    /// Carries a prepared container out of service code so that ThrowException can turn it into a
    /// fault. Its Message is the empty string passed to the base constructor.
    /// </summary>
    [DataContract]
    public class ResponseException : Exception
    {
        private ServiceResponseContainer _serviceResponseContainer;
        [DataMember]
        public ServiceResponseContainer ServiceResponseContainer { get { return _serviceResponseContainer; } }

        public ResponseException(ServiceResponseContainer serviceResponseContainer, Exception innerException)
            : base("", innerException)
        {
            _serviceResponseContainer = serviceResponseContainer;
        }
    }

    #endregion
}
