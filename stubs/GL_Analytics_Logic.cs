// Stand-in for the analytics service: each event is a line in the log.
using UnityEngine;

public class GL_Analytics_Logic : Singleton<GL_Analytics_Logic>
{
    public void SendLogEvent(EAnalyticsType type, object value) => Debug.Log("Analytics " + type + ": " + value);
}
