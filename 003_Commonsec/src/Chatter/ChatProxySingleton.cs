/*
 * Bridges a duplex chat channel to local events through one shared instance. Connect wraps this
 * object in an InstanceContext, so the server's callbacks (Receive, ReceiveWhisper, UserEnter,
 * UserLeave) arrive here. Each callback is packed into ProxyCallBackEventArgs and raised as
 * ProxyCallBackEvent, and the member list fetched after joining is raised as ProxyEvent. The
 * sending methods all use the proxy field that Connect assigns, so Connect must run first or they
 * throw NullReferenceException.
 */
using System;

using System.ServiceModel;
using Common.sec.DTO;


namespace Chatter
{
    /// <summary>
    /// Callbacks run on channel threads instead of a captured synchronization context, and several
    /// may run at once, so ProxyCallBackEvent handlers must marshal to a UI thread and tolerate
    /// concurrent calls themselves.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class ChatProxySingleton : Common.sec.IChatCallback
    {
        /// <summary>
        /// Created once at type initialization, and the private constructor keeps it the only
        /// instance; it is also the callback target for every proxy that Connect builds.
        /// </summary>
        public static ChatProxySingleton Instance = new ChatProxySingleton();

        #region fields
        ChatProxy proxy;        
        #endregion

        #region events
        public delegate void ProxyEventHandler(object sender, ProxyEventArgs e);
        public event ProxyEventHandler ProxyEvent;

        public delegate void ProxyCallBackEventHandler(object sender, ProxyCallBackEventArgs e);
        public event ProxyCallBackEventHandler ProxyCallBackEvent;
        #endregion

        private ChatProxySingleton()
        {}

        #region messages
        public void Receive(Person sender, string message)
        {
            Receive(sender, message, CallBackType.Receive);
        }

        public void ReceiveWhisper(Person sender, string message)
        {
            Receive(sender, message, CallBackType.ReceiveWhisper);
        }

        /// <summary>
        /// Shared by both message callbacks; callbackType is the only value that lets handlers tell
        /// a whisper from an ordinary message.
        /// </summary>
        private void Receive(Person sender, string message, CallBackType callbackType)
        {

            ProxyCallBackEventArgs e = new ProxyCallBackEventArgs();
            e.message = message;
            e.callbackType = callbackType;
            e.person = sender;
            OnProxyCallBackEvent(e);

        }
        #endregion

       

        #region users
        public void UserEnter(Person person)
        {
            UserEnterLeave(person, CallBackType.UserEnter);
        }
        public void UserLeave(Person person)
        {
            UserEnterLeave(person, CallBackType.UserLeave);
        }        
        private void UserEnterLeave(Person person, CallBackType callbackType)
        {

            ProxyCallBackEventArgs e = new ProxyCallBackEventArgs();
            e.person = person;
            e.callbackType = callbackType;
            

            OnProxyCallBackEvent(e);
        }
        #endregion

        /// <summary>
        /// Connects to the chat room.
        /// </summary>
        #region Senders


        public void Connect(Person p)
        {
            System.Console.WriteLine("Call Connect In Proxy_Singleton " +
                                 DateTime.Now.Minute + ":" +
                                 DateTime.Now.Millisecond);


            
                // Each call builds a fresh proxy tied to this callback object and replaces the
                // previous one in the proxy field.
                InstanceContext site = new InstanceContext(this);
             proxy = new ChatProxy(site);
            
                proxy.Join(p);
                HandleEndJoin(proxy.GetPersonList());

           

        }
        #endregion

        #region handlers
      

        /// <summary>
        /// Updates the users on the chat.
        /// </summary>
        /// <param name="list">The users on the chat.</param>
        void HandleEndJoin(Person[] list)
        {          
            // A null list raises no ProxyEvent, so subscribers only ever receive a non-null array.
            if (list == null) return;
            ProxyEventArgs e = new ProxyEventArgs();
            e.list = list;
            OnProxyEvent(e);
        }
        
        #endregion



        protected void OnProxyCallBackEvent(ProxyCallBackEventArgs e)
        {
            if (ProxyCallBackEvent != null)
            {
                ProxyCallBackEvent(this, e);
            }
        }

        protected void OnProxyEvent(ProxyEventArgs e)
        {
            if (ProxyEvent != null)
            {
                ProxyEvent(this, e);
            }
        }

        public void SayAndClear(Person from, string to, string msg, bool pvt)
        {
            // With pvt false the to argument is ignored and the text goes through Say; with pvt
            // true it goes through Whisper to the named user.
            if(!pvt)
                proxy.Say(from,msg);
            else
                proxy.Whisper(from,to,msg);
        }
        

        public bool CanOnline(string uname,string addr)
        {
            return proxy.existUser(uname, addr);
        }


        public void ExitChatSession(Person person)
        {
            proxy.Leave(person);
        }



        public void ForceExit(Person person)
        {
            proxy.ExitPerson(person);
        }


        /// <summary>
        /// Raises a local userForceLeave callback without contacting the server; the args keep
        /// their defaults, so message is empty and person is null.
        /// </summary>
        public void ForceLeave()
         {
             UserForceLeave(CallBackType.userForceLeave);
         }
        
        private void UserForceLeave(CallBackType callbackType)
        {

            ProxyCallBackEventArgs e = new ProxyCallBackEventArgs();
            e.callbackType = callbackType;


            OnProxyCallBackEvent(e);
        }


        public Person[] GetPersonList()
        {

            return proxy.GetPersonList();

        }



        
    }

   
}
