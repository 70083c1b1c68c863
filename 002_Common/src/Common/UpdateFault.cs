/*
 * Fault data contract that pairs a message with the DTOs that failed to update, and can merge
 * their errors into a single text.
 */
namespace Common {
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using DTO;

    [DataContract]
    public class UpdateFault {
        [DataMember]
        public string Message { set; get; }

        [DataMember]
        public List<BaseDTO> Entities { get; private set; } = new List<BaseDTO>();

        public string GetMessageOnDTOs() {
            var allMessages = new StringBuilder();
            // Only entities with HasError add a line, each ending in a line break.
            if (Entities != null && Entities.Any())
            {
                foreach (var baseDTO in Entities.Where(f => f.HasError))
                {
                    allMessages.AppendLine(baseDTO.Error);
                }
            }

            var allMessagesResult = allMessages.ToString();
            return allMessagesResult;
        }

        public UpdateFault(string message, List<BaseDTO> entities) {
            Message = message;
            if (entities != null)
                Entities = entities;
        }

        /// <summary>
        /// Entity errors come first, then Message: two failing entities with errors "E1" and "E2"
        /// and message "M" give "E1", "E2" and "M" on separate lines, with no break after "M".
        /// </summary>
        public override string ToString() {
            var builder = new StringBuilder();
            var messagesOnEntities = GetMessageOnDTOs();
            if (!string.IsNullOrWhiteSpace(messagesOnEntities))
            {
                builder.Append(messagesOnEntities);
            }

            if (!string.IsNullOrWhiteSpace(Message))
            {
                builder.Append(Message);
            }

            return builder.ToString();
        }
    }
}
