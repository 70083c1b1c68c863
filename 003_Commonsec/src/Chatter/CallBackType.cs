/*
 * Lists the kinds of chat callback: a message, a whisper, a user entering, leaving, or forced to
 * leave.
 */
namespace Chatter
{
    public enum CallBackType
    {
        Receive,
        ReceiveWhisper,
        UserEnter,
        UserLeave,
        userForceLeave,

    }
}
