/*
 * Creates preset OtherException messages. The Business kinds use fixed ids "gen00" to "gen03" with
 * set descriptions, and the validation kind sets only its type.
 */
using System.Collections.Generic;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.DomainObject;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp.OtherExp
{
    public class OtherExceptionFactory
    {
        /// <summary>
        /// Id, Description and Properties all stay null here.
        /// </summary>
        public static OtherException CreateValidationException()
        {
            return new OtherException() { OtherExceptionType = OtherExceptionEnum.Validation };

        }

        public static OtherException CreateOfficeIsIncorrected()
        {
            return new OtherException()
            {
                OtherExceptionType = OtherExceptionEnum.Business,
                Id = "gen00",
                Description = "OfficeIsIncorrected",
                Properties = null
            };
        }

        /// <summary>
        /// Uses the caller's list as it is, null included.
        /// </summary>
        public static OtherException CreateDublicatedId(List<string> properties)
        {
            return new OtherException()
            {
                OtherExceptionType = OtherExceptionEnum.Business,
                Id = "gen01",
                Description = "DublicatedId",
                Properties = properties
            };
        }

        public static OtherException CreateEntityModelImpl()
        {
            return new OtherException()
            {
                OtherExceptionType = OtherExceptionEnum.Business,
                Id = "gen02",
                Description = "You must override MyEntityModel property",
                Properties = null
            };
        }

        /// <summary>
        /// The description uses entity.GetType(), so an Entity Framework proxy shows its proxy type
        /// name. A null entity throws.
        /// </summary>
        public static OtherException CreateIllegalEntity(BaseEntity entity)
        {
            return new OtherException()
            {
                OtherExceptionType = OtherExceptionEnum.Business,
                Id = "gen03",
                Description = string.Format("The {0} is not compatible with this usecase", (entity.GetType().ToString())),
                Properties = null
            };
        }
    }
}
