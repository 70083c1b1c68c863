/*
 * Binds a namespace prefix to its namespace string. Both properties are settable, so the
 * parameterless constructor lets callers fill them in afterwards.
 */
namespace EnterpriseFramework.Notification.Builder.Subscription.Parts
{
    public class PrefixNameSpacePair
    {
        public string Prefix { get; set; }
        public string NameSpace { get; set; }

        public PrefixNameSpacePair()
        { }

        public PrefixNameSpacePair(string perifx, string nameSpace)
        {
            this.Prefix = perifx;
            this.NameSpace = nameSpace;
        }
    }
}
