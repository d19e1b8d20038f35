using System.Collections.Generic;
using RalraLia.Analytics;
using UnityEngine;

public class TrackingManager : SingletonMono<TrackingManager>
{
    List<IAnalytic> Analytics = new List<IAnalytic>();

    void Start()
    {
    }

    public void TrackEvent(string eventName)
    {
    }

    public void TrackEvent(string eventName, Dictionary<string, object> parameters)
    {
    }

    public void TrackEvent(string eventName, string Key, string value)
    {
    }

    void OnApplicationQuit()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
    }
}
