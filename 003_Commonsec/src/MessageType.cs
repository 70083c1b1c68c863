/*
 * Lists chat message kinds in a different order from CallBackType. Casting between the two enums
 * mismatches values: ReceiveWhisper is 3 here but 1 there, and UserEnter is 1 here but 2 there.
 */
namespace Common.sec
{
    public enum MessageType
    {
        Receive,
        UserEnter,
        UserLeave,
        ReceiveWhisper,
        ForceExit

    }

}
