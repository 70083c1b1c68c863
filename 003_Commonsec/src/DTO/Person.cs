/*
 * Holds a person's display and session details as a data contract that also notifies listeners of
 * changes. Every property setter stores its value and then raises PropertyChanged with that
 * property's name. The two-argument constructor writes the image URL and name fields directly, so
 * building an instance raises no events.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Common.sec.DTO
{
    [DataContract]
    public class Person : INotifyPropertyChanged
    {
        private string imageURL;

        private string name;
        public Person()
        {
        }

        public Person(String imageURL, String name)
        {
            this.imageURL = imageURL;
            this.name = name;
        }

        [DataMember]
        public String ImageURL
        {
            get { return imageURL; }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one.
                imageURL = value;
                OnPropertyChanged("ImageURL");
            }
        }
        [DataMember]
        public String Name
        {
            get { return name; }

            set
            {
                name = value;

                OnPropertyChanged("Name");
            }
        }
        /// <summary>
        /// PropertyChanged has no DataMember attribute, so its subscribers are not part of the
        /// serialized data.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the event is null and nothing is raised. The name passed must match
        /// the property name exactly for listeners to match it.
        /// </summary>
        protected void OnPropertyChanged(string propValue)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propValue));
            }
        }

        [DataMember]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
                OnPropertyChanged("UserName");
            }
        }
        private string _UserName;

        /// <summary>
        /// gnr_PersonId is spelled differently from UserDTO.gnr_Person_Id, so the two do not match
        /// by name.
        /// </summary>
        [DataMember]
        public long gnr_PersonId
        {
            get
            {
                return _gnr_PersonId;
            }
            set
            {
                _gnr_PersonId = value;
                OnPropertyChanged("gnr_PersonId");
            }
        }
        private long _gnr_PersonId;
        [DataMember]
        public string UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
                OnPropertyChanged("UserId");
            }
        }
        private string _UserId;
        [DataMember]
        public string Addr
        {
            get
            {
                return _Addr;
            }
            set
            {
                _Addr = value;
                OnPropertyChanged("Addr");
            }
        }
        private string _Addr;
        /// <summary>
        /// OfflineTime and OnlineTime are non-nullable, so an unset time reads as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime OfflineTime
        {
            get { return _OfflineTime; }
            set
            {
                _OfflineTime = value;
                OnPropertyChanged("OfflineTime");
            }
        }
        private DateTime _OfflineTime;
        [DataMember]
        public DateTime OnlineTime
        {
            get { return _OnlineTime; }
            set
            {
                _OnlineTime = value;
                OnPropertyChanged("OnlineTime");
            }
        }

        private DateTime _OnlineTime;
    }
}
