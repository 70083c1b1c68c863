/*
 * Tells whether two server names share a group in the ServerIntegration app setting, with groups
 * split by semicolons and names by commas.
 */
using System;
using System.Configuration;
using System.Linq;

namespace Common
{
    public static class  ServerIntegration
    {
        public static bool IsTogether(string server1, string server2)
        {
            var serversStr = ConfigurationManager.AppSettings["ServerIntegration"];
            if (serversStr == null)
                return false;
            var dimSrv = serversStr.Split(';');
            foreach (var srv in dimSrv)
            {
                var servers = srv.Split(',');
                // Example: with a,b;c, a and b give true, but a and c give false. Names match
                // exactly, untrimmed.
                if (servers.Contains(server1) && servers.Contains(server2))
                    return true;
            }
            return false;
        }
    }
}
