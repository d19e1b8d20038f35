/*
 * Builds single game parts and drives them by direct calls: the HUD prefab, an AudioHandle,
 * AdsFyber and TrackingManager. Each test then reads the printed screen or the parts' fields after
 * a given number of seconds of frames. Most tests skip the menu. Two boot the whole game because
 * what they check lives in the booted world: the GlobalGUI cheat mask and the Facebook event log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Loader;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PartsTests : GameTest
    {
        static InGameGUI Hud()
        {
            // The CameraFxHandle object is made before the HUD; the effects test reads the
            // camera's turns through CameraFxHandle.I.
            new GameObject("CameraFxHandle").AddComponent<CameraFxHandle>();
            return UnityEngine.Object.Instantiate(Resources.Load<GameObject>("InGameGUI")).GetComponent<InGameGUI>();
        }

        [Fact]
        public void TheHubShowsAvatarKiAndHpWithTheDelayedBarFollowing()
        {
            Hub hub = Hud().p1Hub;
            hub.SetAvatar("chen");
            // Ki 42.7 prints as 42%, so the label drops the fraction rather than rounding it.
            hub.SetKi(42.7f);
            hub.SetHp(0.6f);
            string screen = Wait(0.5f);
            Assert.Contains("p1Hub/IMG_AVATAR = chen", screen);
            Assert.Contains("p1Hub/TXT_KI = 42%", screen);
            Assert.Contains("p1Hub/IMG_HP = hp_bar fill 0.60", screen);
            // The delayed bar lags the HP bar. Half a second after a drop it is still full, a
            // further half second finds it part way down, and twenty seconds later it has reached
            // the HP value.
            Assert.Equal(1f, hub.IMG_DELAYHP.fillAmount);

            hub.SetHp(0.5f);
            Wait(0.5f);
            Assert.Equal(1f, hub.IMG_DELAYHP.fillAmount);
            Wait(0.5f);
            Assert.InRange(hub.IMG_DELAYHP.fillAmount, 0.5f, 0.999f);
            Wait(20);
            Assert.Equal(0.5f, hub.IMG_DELAYHP.fillAmount);

            // A rise in HP moves the HP bar at once but leaves the delayed bar where it was.
            hub.SetHp(0.8f);
            Assert.Equal(0.5f, hub.IMG_DELAYHP.fillAmount);
            Assert.Equal(0.8f, hub.IMG_HP.fillAmount);
        }

        [Fact]
        public void TheHudEffectsShowAndHideAndTheEndTurnsTheCamera()
        {
            InGameGUI gui = Hud();
            gui.ExcuteFightFX();
            Assert.Contains("fightImg = FIGHT", Player.Screen());
            Assert.DoesNotContain("FIGHT", Wait(1.1f));
            gui.ExcuteWinFX();
            // After a win, K.O. shows within 1.5 seconds and gives way to YOU WIN two seconds
            // later.
            Assert.Contains("koImg = K.O.", Wait(1.5f));
            string screen = Wait(2);
            Assert.Contains("winImg = YOU WIN", screen);
            Assert.DoesNotContain("K.O.", screen);
            gui.ExcuteLoseFX();
            Assert.Contains("loseImg = YOU LOSE", Wait(3.5f));

            gui.ActEndFight(false);
            Assert.False(gui.menuBtn.activeSelf);
            // Ending a lost fight hides the menu button and turns the camera to yaw 345; showing
            // the next enemy turns it to 15, checked to two decimal places.
            Assert.Equal(345f, CameraFxHandle.I.transform.rotation.eulerAngles.y, 2);
            gui.ActShowNewEnemy();
            Assert.Equal(15f, CameraFxHandle.I.transform.rotation.eulerAngles.y, 2);
        }

        [Fact]
        public void AudioHandlePlaysAFightersSoundsUnlessSoundWasOffAtInit()
        {
            SoundData[] sounds =
            {
                new SoundData { soundIndex = (SoundIndex)0, clip = new AudioClip { name = "punch" }, isLoop = true },
                new SoundData { soundIndex = (SoundIndex)1, clip = new AudioClip { name = "kick" }, isLoop = true },
                new SoundData { soundIndex = (SoundIndex)1, clip = new AudioClip { name = "kick2" }, isLoop = true },
            };
            AudioHandle audio = new GameObject("P1").AddComponent<AudioHandle>();
            audio.InitAudio(sounds);
            // Two entries share index 1, and only the first, kick, plays for it; the source prints
            // as the object's name, _sound_ and the index.
            audio.PlaySound((SoundIndex)1);
            string screen = Player.Screen();
            Assert.Contains("[playing] P1_sound_1 = kick", screen);
            Assert.DoesNotContain("kick2", screen);
            audio.PlaySound((SoundIndex)0);
            // A paused sound drops from the playing list while the others keep playing, and
            // resuming brings it back.
            audio.PauseSound((SoundIndex)0);
            screen = Player.Screen();
            Assert.DoesNotContain("punch", screen);
            Assert.Contains("kick", screen);
            audio.ResumeSound((SoundIndex)0);
            Assert.Contains("punch", Player.Screen());
            audio.StopSound((SoundIndex)0);
            // StopSound ends punch at once, while kick under StopSoundSmooth is still playing
            // after 0.2 seconds and gone by 0.5.
            audio.StopSoundSmooth((SoundIndex)1);
            Assert.Contains("kick", Wait(0.2f));
            Assert.DoesNotContain("[playing]", Wait(0.3f));

            // Turning sound off does not silence a handle initialised while it was on. A handle
            // initialised while it was off plays nothing, even after sound is turned back on.
            DataManager.I.isSoundOn = false;
            audio.PlaySound((SoundIndex)0);
            Assert.Contains("punch", Player.Screen());
            AudioHandle muted = new GameObject("P2").AddComponent<AudioHandle>();
            muted.InitAudio(sounds);
            DataManager.I.isSoundOn = true;
            muted.PlaySound((SoundIndex)1);
            Assert.DoesNotContain("P2", Player.Screen());
        }

        [Fact]
        public void AdsFyberPlaysARewardedVideoAndAnInterstitialOnce()
        {
            AdsFyber ads = AdsFyber.I;
            var available = new List<bool>();
            var results = new List<AdsManager.AdsVideoEndError>();
            // OnEnable and OnDisable are called by hand, and the network state is restored in
            // finally, so later tests start from the same state.
            ads.OnEnable();
            try
            {
                ads.Init(available.Add);
                // Right after Init, no video can play: the call returns false and reports
                // UserCancel, while Init's callback has reported availability once, as true.
                Assert.False(ads.PlayRewardVideo(results.Add));
                Assert.Equal(new[] { AdsManager.AdsVideoEndError.UserCancel }, results);
                Assert.Equal(new[] { true }, available);

                var first = new List<AdsManager.AdsVideoEndError>();
                // Each play reports to its own callback exactly once; the first list keeps its
                // single None after a later play, and a video is available again at once.
                Assert.True(ads.PlayRewardVideo(first.Add));
                Assert.Equal(new[] { AdsManager.AdsVideoEndError.None }, first);
                Assert.True(ads.IsVideoAvaiable());
                Assert.True(ads.PlayRewardVideo(results.Add));
                Assert.Single(first);
                Assert.Equal(AdsManager.AdsVideoEndError.None, results[1]);

                // An interstitial is refused at first, shown after 11 seconds of frames, and
                // refused again right after.
                Assert.False(ads.ShowInterstitial());
                Wait(11);
                Assert.True(ads.ShowInterstitial());
                Assert.False(ads.ShowInterstitial());

                // A video that ends in an error reports UserCancel, and the next can be requested.
                Application.internetReachability = NetworkReachability.NotReachable;
                // Offline, the call still returns true; only the result tells of the error.
                Assert.True(ads.PlayRewardVideo(results.Add));
                Assert.Equal(AdsManager.AdsVideoEndError.UserCancel, results[2]);
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                ads.RequestVideo();
                Assert.True(ads.IsVideoAvaiable());
            }
            finally
            {
                ads.OnDisable();
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        [Fact]
        public void AnInjectedAssemblyShowsTheCheatMask()
        {
            Assert.DoesNotContain("cheatMask", Boot());
            string folder = Path.Combine(Path.GetTempPath(), "injected-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            // A second copy of an assembly already in use is loaded from its own temporary path
            // into a separate collectible context, which Unload requires, and then unloaded. The
            // cheat mask appears within a second of frames.
            string copy = Path.Combine(folder, "Newtonsoft.Json.dll");
            File.Copy(typeof(Newtonsoft.Json.JsonConvert).Assembly.Location, copy);
            AssemblyLoadContext context = new AssemblyLoadContext("injected", true);
            context.LoadFromAssemblyPath(copy);
            context.Unload();
            Assert.Contains("GlobalGUI/cheatMask = CHEAT DETECTED", Wait(1));
        }

        [Fact]
        public void TrackingManagerHandsEachEventToFacebook()
        {
            Boot();
            // Both TrackEvent overloads, a single key and value or a dictionary, give one FB event
            // log line each, with parameters as key=value.
            TrackingManager.I.TrackEvent("OPEN_SHOP", "source", "menu");
            TrackingManager.I.TrackEvent("WATCH", new Dictionary<string, object> { { "ads", 2 } });
            string screen = Player.Screen();
            Assert.Contains("[log] FB event OPEN_SHOP source=menu", screen);
            Assert.Contains("[log] FB event WATCH ads=2", screen);
            Assert.True(Facebook.Unity.FB.IsInitialized);
        }
    }
}
