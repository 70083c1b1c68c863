/*
 * Carries the chosen delivery mode of a subscribe request and writes it into
 * request.Delivery.DeliveryMode as a WS-Eventing delivery mode URI.
 */
namespace EnterpriseFramework.Notification.Builder.Subscription.Parts
    {
    internal class DeliveryModeSubscriptionPart : ISubscribeRequestPart
        {
        private DeliveryMode _mode;
 
        public DeliveryModeSubscriptionPart(DeliveryMode mode) 
            {
            _mode = mode;            
            }
        #region Implementation of IRequestPart<SubscribeRequest>
        public void Validate()
            {
            // Only Push and PushWithAck pass, so when parts run through AssembleParts, which
            // validates before building, only those two branches of Build are reached.
            if ( _mode != DeliveryMode.Push && _mode != DeliveryMode.PushWithAck)
                throw new BuildPartException("This version supports 'Push' or 'PushWithAck' mode only");
            }

        public void Build(Elements.SubscribeRequest request)
            {
            // Each enum value gets its own URI under the same eventing namespace, with Wrapped and
            // Batched ending in Wrap and Batch; a value with no case leaves DeliveryMode
            // unchanged.
            switch( _mode )
                {
                case DeliveryMode.Pull:
                    request.Delivery.DeliveryMode = "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Pull";
                    break;
                case DeliveryMode.Push:
                    request.Delivery.DeliveryMode = "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Push";
                    break;
                case DeliveryMode.PushWithAck:
                    request.Delivery.DeliveryMode = "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/PushWithAck";
                    break;
                case DeliveryMode.Wrapped:
                    request.Delivery.DeliveryMode = "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Wrap";
                    break;
                case DeliveryMode.Trap:
                    request.Delivery.DeliveryMode = "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Trap";
                    break;
                case DeliveryMode.Batched:
                    request.Delivery.DeliveryMode = "http://schemas.xmlsoap.org/ws/2004/08/eventing/DeliveryModes/Batch";
                    break;
                } 
            }

        #endregion
        }
    }
