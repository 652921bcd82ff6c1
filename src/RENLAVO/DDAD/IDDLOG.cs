/*
 * Contract for logging an event by name; DDAnalytics forwards to it.
 */
namespace RENLAVO
{
    public interface IDDLOG
    {
        void LogEvent(string aEventName);
    }
}
