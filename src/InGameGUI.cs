/*
 * Drives the in-game overlay. Coroutines show and hide the ready, fight and KO images with DOTween
 * scale tweens. End-of-fight sequences point the camera at one fighter, wait for startShowDeadOne,
 * then switch to the reward view or create a new NPC enemy. This class only ever clears the flag,
 * so each wait ends when another component sets it true.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class InGameGUI : SingletonMono<InGameGUI>
{
    public Hub p1Hub;
    public Hub p2Hub;
    public Transform readyImg;
    public Transform fightImg;
    public Transform koImg;
    public Transform winImg;
    public Transform loseImg;
    public GameObject menuBtn;
    public GameObject pushBtn;
    public bool startShowDeadOne;

    public void ExcuteReadyFX()
    {
        StartCoroutine(ReadyFX());
    }

    private IEnumerator ReadyFX()
    {
        // DOScale tweens run alongside the waits, so the image grows for 0.2 s, holds until 1 s,
        // shrinks, and is deactivated at 1.5 s.
        readyImg.DOScale(1, 0.2f);
        yield return new WaitForSeconds(1);
        readyImg.DOScale(0, 0.2f);
        yield return new WaitForSeconds(0.5f);
        readyImg.gameObject.SetActive(false);
    }

    public void ExcuteFightFX()
    {
        StartCoroutine(FightFX());
    }

    private IEnumerator FightFX()
    {
        fightImg.gameObject.SetActive(true);
        // Reset to zero so the grow-in starts from nothing each time.
        fightImg.transform.localScale = Vector3.zero;
        fightImg.DOScale(1, 0.2f);
        yield return new WaitForSeconds(1);
        fightImg.gameObject.SetActive(false);
    }

    public void ExcuteWinFX()
    {
        StartCoroutine(WinFX());
    }

    private IEnumerator WinFX()
    {
        // KO appears at its current scale, tweens to full size after 1 s, and 2 s later gives way
        // to the win image; LoseFX does the same but ends on the lose image.
        koImg.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        koImg.DOScale(1, 0.2f);
        yield return new WaitForSeconds(2);
        koImg.gameObject.SetActive(false);
        winImg.gameObject.SetActive(true);
    }

    public void ExcuteLoseFX()
    {
        StartCoroutine(LoseFX());
    }

    private IEnumerator LoseFX()
    {
        koImg.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        koImg.DOScale(1, 0.2f);
        yield return new WaitForSeconds(2);
        koImg.gameObject.SetActive(false);
        loseImg.gameObject.SetActive(true);
    }

    public void OnPause()
    {
        ViewManager.SwitchView(ViewIndex.PauseView);
    }

    public void HideAll()
    {
        koImg.gameObject.SetActive(false);
        loseImg.gameObject.SetActive(false);
        winImg.gameObject.SetActive(false);
    }

    public void ActEndFight(bool isPlayerWin)
    {
        // Cleared first so a flag left over from an earlier sequence does not end the wait at
        // once.
        startShowDeadOne = false;
        menuBtn.SetActive(false);
        if (isPlayerWin)
        {
            StartCoroutine(ActPlayerWin());
        }
        else
        {
            StartCoroutine(ActNPCWin());
        }
    }

    private IEnumerator ActPlayerWin()
    {
        SingletonMono<CameraFxHandle>.I.ShowP2();
        while (true)
        {
            // Polled once per frame; once it turns true, the camera stays on P2 for 3 s, moves to
            // P1 for 3 s, and then the reward view opens.
            if (startShowDeadOne)
            {
                yield return new WaitForSeconds(3);
                SingletonMono<CameraFxHandle>.I.ShowP1();
                yield return new WaitForSeconds(3);
                break;
            }
            yield return null;
        }

        ViewManager.SwitchView(ViewIndex.RewardView);
    }

    private IEnumerator ActNPCWin()
    {
        SingletonMono<CameraFxHandle>.I.ShowP1();
        while (true)
        {
            if (startShowDeadOne)
            {
                yield return new WaitForSeconds(3);
                SingletonMono<CameraFxHandle>.I.ShowP2();
                yield return new WaitForSeconds(3);
                break;
            }
            yield return null;
        }

        ViewManager.SwitchView(ViewIndex.RewardView);
    }

    public void ActShowNewEnemy()
    {
        startShowDeadOne = false;
        StartCoroutine(ShowNewEnemy());
    }

    private IEnumerator ShowNewEnemy()
    {
        SingletonMono<CameraFxHandle>.I.ShowP2();
        while (true)
        {
            if (startShowDeadOne)
            {
                yield return new WaitForSeconds(1);
                break;
            }
            yield return null;
        }

        SingletonMono<InGameManager>.I.CreateNewNpcEnemy();
    }
}
