/*
 * Reports that there is no foreground-event callback; it always returns false.
 */
namespace RENLAVO
{
    public static class DDForegroundEvent
    {
        public static bool HasFGEventCallback()
        {
            return false;
        }
    }
}
