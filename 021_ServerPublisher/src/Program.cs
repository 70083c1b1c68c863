/*
 * Starts PublisherHost as a service, passing the command-line arguments through.
 */
using WcfUtils;

namespace Server.Publisher
{
    class Program
    {
        static void Main(string[] args)
        {
            RendanixServiceBase.StartService<PublisherHost>(args);
        }
    }
}
