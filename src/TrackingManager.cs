/*
 * Sends tracking events to every analytics back end in a list, which Start fills with one Facebook
 * back end, and forwards pause and resume to each. Events sent before Start runs reach an empty
 * list and go nowhere.
 */
using System.Collections.Generic;
using RalraLia.Analytics;
using UnityEngine;

public class TrackingManager : SingletonMono<TrackingManager>
{
    List<IAnalytic> Analytics = new List<IAnalytic>();

    void Start()
    {
        IAnalytic facebook = new FacebookAnalytics();
        facebook.Init();
        Analytics.Add(facebook);
    }

    public void TrackEvent(string eventName)
    {
        foreach (IAnalytic analytic in Analytics)
            analytic.TrackEvent(eventName);
    }

    public void TrackEvent(string eventName, Dictionary<string, object> parameters)
    {
        foreach (IAnalytic analytic in Analytics)
            analytic.TrackEvent(eventName, parameters);
    }

    public void TrackEvent(string eventName, string Key, string value)
    {
        // Wraps the single key and value in a one-entry dictionary and uses the dictionary
        // overload.
        TrackEvent(eventName, new Dictionary<string, object> { { Key, value } });
    }

    void OnApplicationQuit()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // The pause flag is passed through unchanged; FacebookAnalytics acts only on a resume.
        foreach (IAnalytic analytic in Analytics)
            analytic.ApplicationOnPause(pauseStatus);
    }
}
