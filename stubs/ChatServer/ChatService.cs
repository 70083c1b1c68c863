// Stand-in for the chat server's service (not in this code): the members of 003's duplex
// Common.sec.IChatService that ChatProxySingleton calls. It keeps the connected persons with their
// callback channels and passes what one says on to the others through IChatCallback.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;

namespace ChatServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ChatService : IChatService
    {
        readonly object _sync = new object();
        readonly List<KeyValuePair<Person, IChatCallback>> _persons = new List<KeyValuePair<Person, IChatCallback>>();

        public void Join(Person name)
        {
            var callback = OperationContext.Current.GetCallbackChannel<IChatCallback>();
            List<IChatCallback> others;
            lock (_sync)
            {
                _persons.RemoveAll(p => p.Key.UserName == name.UserName);
                others = _persons.Select(p => p.Value).ToList();
                _persons.Add(new KeyValuePair<Person, IChatCallback>(name, callback));
            }
            name.OnlineTime = DateTime.Now;
            Send(others, c => c.UserEnter(name));
        }

        public void Leave(Person person)
        {
            if (Remove(person.UserName) != null)
                Send(Others(null), c => c.UserLeave(person));
        }

        public void Say(Person from, string msg)
        {
            Send(Others(from.UserName), c => c.Receive(from, msg));
        }

        public void Whisper(Person from, string to, string msg)
        {
            List<IChatCallback> targets;
            lock (_sync)
                targets = _persons.Where(p => p.Key.Name == to || p.Key.UserName == to).Select(p => p.Value).ToList();
            Send(targets, c => c.ReceiveWhisper(from, msg));
        }

        public Person[] GetPersonList()
        {
            lock (_sync)
                return _persons.Select(p => p.Key).ToArray();
        }

        /// <summary>
        /// Removes another person: that person's client hears ForceLeave, the others UserLeave.
        /// </summary>
        public void ExitPerson(Person person)
        {
            var removed = Remove(person.UserName);
            if (removed == null)
                return;
            Send(new List<IChatCallback> { removed }, c => c.ForceLeave());
            Send(Others(null), c => c.UserLeave(person));
        }

        /// <summary>
        /// Whether a person of this user name is connected (the address is not compared).
        /// </summary>
        public bool existUser(string userName, string addr = "")
        {
            lock (_sync)
                return _persons.Any(p => p.Key.UserName == userName);
        }

        public void Dispose()
        {
        }

        IChatCallback Remove(string userName)
        {
            lock (_sync)
            {
                var index = _persons.FindIndex(p => p.Key.UserName == userName);
                if (index < 0)
                    return null;
                var callback = _persons[index].Value;
                _persons.RemoveAt(index);
                return callback;
            }
        }

        List<IChatCallback> Others(string userName)
        {
            lock (_sync)
                return _persons.Where(p => p.Key.UserName != userName).Select(p => p.Value).ToList();
        }

        /// <summary>
        /// A client whose channel is gone is dropped from the room.
        /// </summary>
        void Send(List<IChatCallback> targets, Action<IChatCallback> call)
        {
            foreach (var target in targets)
            {
                try
                {
                    call(target);
                }
                catch (Exception)
                {
                    lock (_sync)
                        _persons.RemoveAll(p => p.Value == target);
                }
            }
        }
    }
}
