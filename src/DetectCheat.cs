/*
 * Starts the anti-cheat injection detector when the object starts and, on detection, shows the
 * shared cheat mask held by GlobalGUI.
 */
using UnityEngine;
using UnityEngine.Events;
using CodeStage.AntiCheat.Detectors;

public class DetectCheat : MonoBehaviour
{
    void Start()
    {
        InjectionDetector.StartDetection(onDectectCheated);
    }

    private void onDectectCheated()
    {
        GlobalGUI.I.cheatMask.SetActive(true);
    }
}
