/*
 * Payload for relayed chat callbacks; message defaults to empty and person to null.
 */
using Common.sec.DTO;
namespace Chatter
{
    public class ProxyCallBackEventArgs : System.EventArgs
    {
        public CallBackType callbackType;
        public string message = "";
        public Person person = null;
    }
}
