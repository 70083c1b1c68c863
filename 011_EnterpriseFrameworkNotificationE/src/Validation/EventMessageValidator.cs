/*
 * Runs a list of message validators over an object and gathers their errors into one shared
 * collection. The constructor can install the two built-in topic checks, existence first and value
 * second. Validate then clears the collection, lets each validator add to it in list order, and
 * throws if asked to when anything was recorded. Result and Count read that same collection, so
 * they reflect the most recent Validate call.
 */
using System;
using System.Collections.Generic;

namespace EnterpriseFramework.Notification.EventMessage.Validation
{
    public class EventMessageValidator
    {
        /// <summary>
        /// Member name the existence check looks for, matched case-sensitively against public
        /// fields and properties.
        /// </summary>
        public const String TopicHeaderName = "SubscriptionTopic";

        public EventMessageValidator(bool useDefaultValidators)
        {
            this._errors = new ValidationErrors();
            this._validators = new List<IEventMessageValidator>();

            if (useDefaultValidators)
                InstallDefaultValidators();
            
        }

        public EventMessageValidator() : this(true)
        {
            
        }

        
        List<IEventMessageValidator> _validators;
        ValidationErrors _errors;

        public void InstallDefaultValidators()
        {
            // Exact-type checks keep repeated calls from installing a validator twice.
            if (!Exists(typeof(TopicExistanceValidator)))
                this._validators.Add(new TopicExistanceValidator());

            if (!Exists(typeof(TopicValueValidator)))
                this._validators.Add(new TopicValueValidator());
        }

        private bool Exists(Type type)
        {
            foreach (IEventMessageValidator v in this._validators)
            {
                if (v.GetType() == type)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Performs validation
        /// </summary>
        /// <param name="obj">the object to validate</param>
        /// <param name="throwException">if true when exception occurs it raises exception, otherwise it saves exceptions in internal collection</param>
        /// <returns>all validation errors</returns>
        public IValidationErrors Validate(object obj, bool throwException)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            // The same collection is reused, so an IValidationErrors returned by an earlier call
            // is emptied here too; a null argument throws before this, leaving old results intact.
            _errors.Clear();
            
            foreach (var v in this._validators)
            {
                v.Validate(this._errors, obj);
            }

            if (this._errors.Count > 0 && throwException)
                throw new EventMessageValidationException("There are some errors in the object, check Result property of your validator for more information.");

            return this._errors;
        }

        public IValidationErrors Result 
        { 
            get 
            {
                return this._errors;
            }
        }

        /// <summary>
        /// Returns the count of validation errors
        /// </summary>
        public Int32 Count
        {
            get
            {
                return this._errors.Count;
            }
        }
    }    
}
