/*
 * Client-side interface that mirrors the chat callbacks without any WCF attributes. Its last
 * member is named UserForceLeave instead of ForceLeave.
 */
using System.ServiceModel;
using Common.sec.DTO;

namespace Common.sec
{
    public interface IChatClient
    {
        void Receive(Person person, string msg);
        void ReceiveWhisper(Person person, string msg);
        void UserEnter(Person person);
        void UserLeave(Person person);
        void UserForceLeave();

    }

}
