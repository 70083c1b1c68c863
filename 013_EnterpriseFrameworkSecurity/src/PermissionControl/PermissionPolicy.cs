/*
 * Immutable pair of an OverridenMode and a MissingAttitudeMode, set once by the constructor and
 * exposed only through read-only properties.
 */
namespace EnterpriseFramework.Security.PermissionControl
{
    public class PermissionPolicy
    {
        OverridenMode _override;
        MissingAttitudeMode _attitude;

        /// <summary>
        /// Both arguments are stored as given, with no check or default.
        /// </summary>
        public PermissionPolicy(OverridenMode overriden, MissingAttitudeMode attitude)
        {
            _attitude = attitude;
            _override = overriden;
        }

        public OverridenMode Overriden
        {
            get
            {
                return _override;
            }
        }

        public MissingAttitudeMode MissingAttitude
        {
            get
            {
                return _attitude;
            }
        }
    }
}
