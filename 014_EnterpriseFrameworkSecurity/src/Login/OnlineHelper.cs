/*
 * Tells the chat server that a user has come online or gone offline, but only when the
 * ChatServerActivation setting is true; otherwise both calls do nothing. Online sends the user
 * name as both Name and UserName, while Offline sets only UserName.
 */
using Chatter;
using EnterpriseFramework.Entity.Common.Base;
using Common.sec.DTO;

namespace EnterpriseFramework.Security.Login
{
    public class OnlineHelper
    {
        public static void Offline(string userName)
        {
            if (ConfigurationSetting.Instance.GetBoolData("ChatServerActivation"))
            {
                var person = new Person() { UserName = userName };
                ChatProxySingleton.Instance.ExitChatSession(person);
            };

        }

        public static void Online(string userName)
        {
            if (ConfigurationSetting.Instance.GetBoolData("ChatServerActivation"))
            {
                var person = new Person() { Name = userName, UserName = userName };
                ChatProxySingleton.Instance.Connect(person);
            };
        }
    }
}
