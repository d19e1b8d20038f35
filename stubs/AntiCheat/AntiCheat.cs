// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat): ObscuredInt holds a plain int,
// ObscuredPrefs keeps its strings through PlayerPrefs, and InjectionDetector calls back once when
// an assembly is loaded from outside the game's folder and the runtime's folder.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int value;

        ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.value;
        }
    }

    public static class ObscuredPrefs
    {
        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        // PlayerPrefs writes on each change already.
        public static void Save()
        {
        }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public static class InjectionDetector
    {
        public static void StartDetection(Action callback)
        {
            AssemblyLoadEventHandler handler = null;
            handler = (sender, args) =>
            {
                if (!IsInjected(args.LoadedAssembly)) return;
                AppDomain.CurrentDomain.AssemblyLoad -= handler;
                callback();
            };
            AppDomain.CurrentDomain.AssemblyLoad += handler;
        }

        static bool IsInjected(Assembly assembly)
        {
            if (assembly.IsDynamic || assembly.Location.Length == 0) return false;
            string folder = Path.GetDirectoryName(Path.GetFullPath(assembly.Location)) + Path.DirectorySeparatorChar;
            return !folder.StartsWith(AppContext.BaseDirectory) && !folder.StartsWith(RuntimeEnvironment.GetRuntimeDirectory());
        }
    }
}
