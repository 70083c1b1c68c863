/*
 * Wraps anonymous calls to the actor service for login bookkeeping: the lock check made before a
 * credential is built, and the success and failure reports. Every call swallows its exceptions, so
 * a failing service never stops a login; for CanLogin a failure therefore returns 0, the value
 * callers treat as not locked.
 */
using System;
using Common;
using Common.sec;
using EnterpriseFramework.Client.ServiceProvider;
using EnterpriseFramework.Security.Common;
using EnterpriseFramework.Security.Common.Data;
using Common.sec.DTO;

namespace EnterpriseFramework.Security.Login
{
    public class SecurityLoginLog
    {
        public static double CanLogin(string userName)
        {
            try
            {
                // Returns the minutes the user still has to wait; LoginCredentialManager builds a
                // credential only when this is exactly 0.
                var result = ServiceProvider.AnonymousCallWithResult<IActorService, double>("CanLogin", userName);
                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static void successLogin(string userName, string ip)
        {
            try
            {
                ServiceProvider.AnonymousCallWithResult<IActorService, bool>("SuccessLogin", userName, ip);
            }
            catch (Exception)
            { }

        }

        public static void unSuccessLogin(string userName, string ip)
        {
            try
            {
                ServiceProvider.AnonymousCallWithResult<IActorService, bool>("UnsuccessLogin", userName, ip);
            }
            catch (Exception)
            { }

        }

        public static string GetIP()
        {
            try
            {
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
