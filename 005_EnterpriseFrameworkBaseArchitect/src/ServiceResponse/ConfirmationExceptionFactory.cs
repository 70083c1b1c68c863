/*
 * Builds the yes/no confirmation message with id "gen00" and description "DoYouSure". The
 * parameterless overload leaves Properties null, because the ExceptionMsg constructor passes null.
 */
using System.Collections.Generic;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse
{
    public class ConfirmationExceptionFactory
    {
        public static ConfirmationException CreateDoYouSure(List<string> properties)
        {
            return new ConfirmationException("gen00", "DoYouSure", ConfirmTypeEnum.YesNo, properties);
        }

        public static ConfirmationException CreateDoYouSure()
        {
            return new ConfirmationException("gen00", "DoYouSure", ConfirmTypeEnum.YesNo);
        }
    }
}
