/*
 * Event payload carrying a message type, the sending person and message text.
 */
namespace Common.sec
{
    public class ChatEventArgs : System.EventArgs
    {
        public MessageType msgType;
        public DTO.Person person;
        public string message;
    }
}
