/*
 * Report message tagged with a ReportTypeEnum. Its three constructors differ only in which of id,
 * description and properties they set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Rpt
{
    [DataContract]
    public class ReportMsg : ResponseMessage
    {
        [DataMember]
        public ReportTypeEnum ReportType { set; get; }

        /// <summary>
        /// Id and description stay null; only the kind and the properties are set.
        /// </summary>
        public ReportMsg(ReportTypeEnum reportType, List<string> properties)
            : base(null, null, properties)

        {
            this.ReportType = reportType;
        }

        /// <summary>
        /// Properties stays null.
        /// </summary>
        public ReportMsg(ReportTypeEnum reportType, string id, string descriptor)
            : base(id, descriptor, (List<string>)null)
        {
            this.ReportType = reportType;
        }

        public ReportMsg(ReportTypeEnum reportType, List<string> properties, string id, string descriptor)
            : base(id, descriptor, properties)
        {
            this.ReportType = reportType;
        }
    }
}
