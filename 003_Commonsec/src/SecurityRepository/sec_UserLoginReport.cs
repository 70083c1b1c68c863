/*
 * sec_UserLoginReport is an Entity Framework entity keyed by sec_UserLoginId. It stores the last
 * successful and unsuccessful login IP and time, an integer sec_LastUnsucesLoginTimes, a user name
 * and an integer isLocked. Every field except the key is nullable, and the entity has no
 * navigation properties. Each setter reports the change to the tracker around the write.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Common.sec.SecurityRepository
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="sec_UserLoginReport")]
    [DataContractAttribute(IsReference=true)]
    public class sec_UserLoginReport : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new sec_UserLoginReport object.
        /// </summary>
        /// <param name="sec_UserLoginId">Initial value of the sec_UserLoginId property.</param>
        public static sec_UserLoginReport Createsec_UserLoginReport(global::System.Int64 sec_UserLoginId)
        {
            // Only the key is set; every other field stays null until it is assigned.
            sec_UserLoginReport sec_UserLoginReport = new sec_UserLoginReport();
            sec_UserLoginReport.sec_UserLoginId = sec_UserLoginId;
            return sec_UserLoginReport;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Entity key; as a long it never holds null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long sec_UserLoginId
        {
            get
            {
                return _sec_UserLoginId;
            }
            set
            {
                // The comparison skips notification when the same key is assigned again.
                if (_sec_UserLoginId != value)
                {
                    ReportPropertyChanging("sec_UserLoginId");
                    _sec_UserLoginId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("sec_UserLoginId");
                }
            }
        }
        private long _sec_UserLoginId;
    
        /// <summary>
        /// IP addresses are plain strings; nothing here checks their format or length.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string sec_LastSuccessLoginIP
        {
            get
            {
                return _sec_LastSuccessLoginIP;
            }
            set
            {
                ReportPropertyChanging("sec_LastSuccessLoginIP");
                _sec_LastSuccessLoginIP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_LastSuccessLoginIP");
            }
        }
        private string _sec_LastSuccessLoginIP;
    
        /// <summary>
        /// A nullable string, accepted without format checks, like sec_LastSuccessLoginIP.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string sec_LastUnsuccessLoginIP
        {
            get
            {
                return _sec_LastUnsuccessLoginIP;
            }
            set
            {
                ReportPropertyChanging("sec_LastUnsuccessLoginIP");
                // The true argument lets SetValidValue accept null instead of throwing.
                _sec_LastUnsuccessLoginIP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_LastUnsuccessLoginIP");
            }
        }
        private string _sec_LastUnsuccessLoginIP;
    
        /// <summary>
        /// A nullable DateTime stored as given; the setter applies no time zone conversion.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> sec_LastSuccessLoginTime
        {
            get
            {
                return _sec_LastSuccessLoginTime;
            }
            set
            {
                ReportPropertyChanging("sec_LastSuccessLoginTime");
                _sec_LastSuccessLoginTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sec_LastSuccessLoginTime");
            }
        }
        private Nullable<global::System.DateTime> _sec_LastSuccessLoginTime;
    
        /// <summary>
        /// Nothing in this class keeps this in step with sec_LastUnsuccessLoginIP; each one is set
        /// on its own.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> sec_LastUnsuccessLoginTime
        {
            get
            {
                return _sec_LastUnsuccessLoginTime;
            }
            set
            {
                ReportPropertyChanging("sec_LastUnsuccessLoginTime");
                _sec_LastUnsuccessLoginTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sec_LastUnsuccessLoginTime");
            }
        }
        private Nullable<global::System.DateTime> _sec_LastUnsuccessLoginTime;
    
        /// <summary>
        /// The setter accepts any int value, including negatives, or null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> sec_LastUnsucesLoginTimes
        {
            get
            {
                return _sec_LastUnsucesLoginTimes;
            }
            set
            {
                ReportPropertyChanging("sec_LastUnsucesLoginTimes");
                _sec_LastUnsucesLoginTimes = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sec_LastUnsucesLoginTimes");
            }
        }
        private Nullable<global::System.Int32> _sec_LastUnsucesLoginTimes;
    
        /// <summary>
        /// A plain string, not a navigation property, so nothing here ties it to a User entity.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string sec_UserName
        {
            get
            {
                return _sec_UserName;
            }
            set
            {
                ReportPropertyChanging("sec_UserName");
                _sec_UserName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_UserName");
            }
        }
        private string _sec_UserName;
    
        /// <summary>
        /// Stored as a nullable int rather than a bool, so values other than 0 and 1 are accepted,
        /// as well as null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> isLocked
        {
            get
            {
                return _isLocked;
            }
            set
            {
                // As with the other scalar setters, the change is reported even if the same value
                // is assigned.
                ReportPropertyChanging("isLocked");
                _isLocked = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("isLocked");
            }
        }
        private Nullable<global::System.Int32> _isLocked;

        #endregion
    }
}
