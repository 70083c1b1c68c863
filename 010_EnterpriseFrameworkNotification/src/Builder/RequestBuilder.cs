/*
 * Provides the shared Build sequence for request builders: check that the required parts exist,
 * then let the subclass create the request and pass it through every collected part.
 */
using System;

namespace EnterpriseFramework.Notification.Builder
    {
    /// <summary>
    /// Base class that assembles a request from its parts. 
    /// </summary>
    /// <typeparam name="TREQ">Request.</typeparam>
    /// <typeparam name="TCOL">Collection.</typeparam>
    /// <typeparam name="IPART">Request part to collect.</typeparam>
    public abstract class RequestBuilder<TCOL, IPART, TREQ> 
        where TCOL : BuildPartCollection<IPART>
        where IPART : IRequestPart<TREQ>
        {
        private TCOL _parts;

        internal RequestBuilder()
            {
            // TCOL has no new() constraint, so this works only if the collection type has a public
            // parameterless constructor; otherwise it throws at run time.
            _parts = Activator.CreateInstance<TCOL>();
            }

        protected TCOL PartCollection { get { return _parts; } }

        protected abstract void ValidateRequiredPartsExist();

        public void RemoveAllParts()
            {
            _parts.Clear();
            }

        public TREQ Build()
            {
            ValidateRequiredPartsExist();
            return Assemble();
            }

        protected void AssembleParts(TREQ request)
            {
            // Parts run in the order they were added, each validating itself just before writing
            // into the request, so a part that fails validation throws and the build ends there.
            foreach (IRequestPart<TREQ> part in PartCollection)
                {
                part.Validate();
                part.Build(request);
                }
            }

        protected abstract TREQ Assemble();

        protected Exception CreateRequiredException(string name)
            {
            return new BuildPartException(string.Format("{0} part is required.", name));
            }
        }
    }
