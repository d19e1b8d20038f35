// Stand-in for Unity's small value types and static services that the scripts call: Time,
// Application, Input, KeyCode, Random, Mathf, Vector2, Vector3, Quaternion, Color, Debug, the
// inspector attributes and NetworkReachability.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameLength = 1f / 30f;

        public static float deltaTime { get; internal set; }

        public static float timeScale = 1f;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// Unity's Application.version is read-only and comes from the player settings; here it is
        /// a writable field fixed at "1.0".
        /// </summary>
        public static string version = "1.0";

        /// <summary>
        /// Unity reports the device's reachability through a read-only property; here it is a field
        /// that stays at the local network value unless set.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        internal static bool hasQuit;

        public static void Quit()
        {
            foreach (MonoBehaviour b in World.live.ToList()) b.Send("OnApplicationQuit");
            hasQuit = true;
        }
    }

    /// <summary>
    /// Only None and Escape exist here, unlike Unity's full KeyCode set.
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return pressed.Contains(key);
        }

        internal static void Clear()
        {
            pressed.Clear();
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static readonly Quaternion identity = new Quaternion { w = 1 };

        const double Rad = Math.PI / 180;

        // Z, then X, then Y, as Unity composes Euler angles.
        public static Quaternion Euler(float x, float y, float z)
        {
            double cx = Math.Cos(x * Rad / 2), sx = Math.Sin(x * Rad / 2);
            double cy = Math.Cos(y * Rad / 2), sy = Math.Sin(y * Rad / 2);
            double cz = Math.Cos(z * Rad / 2), sz = Math.Sin(z * Rad / 2);
            return new Quaternion
            {
                x = (float)(cy * sx * cz + sy * cx * sz),
                y = (float)(sy * cx * cz - cy * sx * sz),
                z = (float)(cy * cx * sz - sy * sx * cz),
                w = (float)(cy * cx * cz + sy * sx * sz)
            };
        }

        public Vector3 eulerAngles
        {
            get
            {
                double sinX = Math.Clamp(2 * (w * x - y * z), -1, 1);
                double ex = Math.Asin(sinX);
                double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(double radians)
        {
            double degrees = radians / Rad % 360;
            return (float)(degrees < 0 ? degrees + 360 : degrees);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static readonly Color white = new Color(1, 1, 1);
        public static readonly Color black = new Color(0, 0, 0);

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Debug
    {
        // The lines since the host last showed the screen.
        internal static readonly List<string> lines = new List<string>();

        public static void Log(object message)
        {
            // Unity logs a null message as "Null"; here a null message throws at ToString.
            lines.Add(message.ToString());
        }

        public static void LogError(object message)
        {
            lines.Add("ERROR " + message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped; Unity's RangeAttribute keeps them as min and max for the
        /// inspector slider.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }
}
