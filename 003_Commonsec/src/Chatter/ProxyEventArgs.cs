/*
 * Payload carrying the person list raised after joining the chat.
 */
namespace Chatter
{
    public class ProxyEventArgs : System.EventArgs
    {
        public Common.sec.DTO.Person[] list;
    }
}
