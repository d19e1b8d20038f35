// Stand-in for the Facebook SDK's analytics (Facebook.Unity): Init marks it initialized and calls
// back; LogAppEvent logs the event through Debug.Log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        // Marks an app launch; the stand-in has no server to tell.
        public static void ActivateApp()
        {
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string values = parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
            Debug.Log("FB event " + logEvent + (valueToSum.HasValue ? " " + valueToSum : "") + values);
        }
    }
}
