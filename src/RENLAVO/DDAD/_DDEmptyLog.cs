/*
 * Implements logging by passing every call on to DDLog, with MyAwake and LogScreen only writing a
 * log line.
 */
namespace RENLAVO
{
    using UnityEngine;
    using UnityEngine.Purchasing;

    class DDEmptyLog : IDDLOG
    {
        public void MyAwake()
        {
            DDLog.Log("MyAwake");
        }

        public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
        {
            DDLog.Log("LogEvent", eventCategory, eventAction, eventLabel, value);
        }

        public void LogEvent(string eventName)
        {
            // The single name serves as both category and action, with an empty label and value 0.
            LogEvent(eventName, eventName, string.Empty, 0);
        }
        public void LogScreen(string screenTitle)
        {
            DDLog.Log("LogScreen", screenTitle);
        }
    }
}
