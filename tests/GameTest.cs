using System;
using System.IO;
using System.Reflection;
using OnePF;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from an empty world with no saved progress, as a new install would.
    public abstract class GameTest
    {
        protected GameTest()
        {
            Player.Reset();
            ResetStatics();
        }

        // What a new process starts with: the game keeps these in statics.
        static void ResetStatics()
        {
            typeof(MenuView).GetField("firstTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            typeof(CasinoView).GetField("sConfigReward", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        protected static DataManager Data
        {
            get { return DataManager.I; }
        }

        protected static string Boot()
        {
            Example.Boot.Start();
            Player.Frames(3);
            return Player.Screen();
        }

        // Quits and starts the game again with the progress saved so far.
        protected static string Restart()
        {
            string prefs = File.ReadAllText("playerprefs.json");
            Player.Reset();
            ResetStatics();
            File.WriteAllText("playerprefs.json", prefs);
            return Boot();
        }

        // Taps as the player would and returns the screen one second later.
        protected static string Tap(string method, string arg = null)
        {
            Assert.True(Player.Tap(method, arg), "nothing to tap " + method);
            return Wait(1);
        }

        protected static string Click(string path)
        {
            Assert.True(Player.Click(path), "nothing to click " + path);
            return Wait(1);
        }

        protected static string Wait(float seconds)
        {
            Player.Frames(seconds);
            return Player.Screen();
        }

        // Runs body and counts how often the store refused a purchase meanwhile.
        protected static int StoreRefusals(Action body)
        {
            int refusals = 0;
            Action<int, string> refused = (code, error) => refusals++;
            OpenIABEventManager.purchaseFailedEvent += refused;
            try
            {
                body();
            }
            finally
            {
                OpenIABEventManager.purchaseFailedEvent -= refused;
            }
            return refusals;
        }

        // Goes back to the menu, which sets itself up again.
        protected static string RevisitMenu()
        {
            Tap("OnSetting");
            return Tap("OnClose");
        }
    }
}
