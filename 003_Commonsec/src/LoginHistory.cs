using System;

namespace Common.sec
{
    /// <summary>
    /// Login record whose string timestamp is derived from the DateTime and whose Type is derived
    /// from State.
    /// </summary>
    public class LoginHistory
    {
        public long loginHistoryId { get; set; }
        private DateTime _loginHistoryTime;

        /// <summary>
        /// sets the property and its representive string
        /// </summary>
        public DateTime loginHistoryTime
        {
            get { return _loginHistoryTime; }
            // Setting the time always overwrites loginHistoryTimeStr, so assign the string
            // afterwards to keep a custom value.
            set
            {
                _loginHistoryTime = value;
                _loginHistoryTimeStr =
                    DateTimeHelper.getStrPersianDateTime(_loginHistoryTime);
            }
        }

        private string _loginHistoryTimeStr;

        /// <summary>
        /// gets the property and its representive string
        /// </summary>
        public string loginHistoryTimeStr
        {
            get { return _loginHistoryTimeStr; }
            // A direct set here is not checked against loginHistoryTime and is lost on the next
            // time assignment.
            set { _loginHistoryTimeStr = value; }
        }
        public string loginHistoryIp { get; set; }
        public string userName { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// based on the state a simple types value must be assigned to the Type
        /// </summary>
        private int state;
        public int State
        {
            get { return state; }
            // Only 0, 1 and 2 set Type; any other value leaves the previous Type unchanged.
            set
            {
                state = value;
                switch (state)
                {
                    case 0: Type = "unsuccess login";
                        break;
                    case 1: Type = "success login";
                        break;
                    case 2: Type = "logout";
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
