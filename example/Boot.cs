// The host's part of the start: builds the boot scene as the game's boot scene holds it, and
// registers the battle scene's builder.
using StandIn;
using UnityEngine;

namespace Example
{
    public static class Boot
    {
        public static void Start()
        {
            Keep(new GameObject("BootGameManager").AddComponent<BootGameManager>());
            Keep(Object.Instantiate(Resources.Load<GameObject>("GlobalGUI")));
            Keep(Object.Instantiate(Resources.Load<GameObject>("AudioManager")));
            Keep(Object.Instantiate(Resources.Load<GameObject>("UI2DManager")));
            Keep(new GameObject("DialogManager").AddComponent<DialogManager>());
            Keep(new GameObject("TrackingManager").AddComponent<TrackingManager>());
            Keep(new GameObject("DetectCheat").AddComponent<DetectCheat>());
            Player.RegisterScene(SceneIndex.Battle, () =>
            {
                // The HUD last, so that a tap reaches its methods before the managers' ones.
                new GameObject("InGameManager").AddComponent<InGameManager>();
                new GameObject("CameraFxHandle").AddComponent<CameraFxHandle>();
                Object.Instantiate(Resources.Load<GameObject>("InGameGUI"));
            });
        }

        static void Keep(Object target)
        {
            Object.DontDestroyOnLoad(target);
        }
    }
}
