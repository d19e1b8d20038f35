/*
 * Shows the battle loading screen by fading it in over 0.3 seconds, then starts the async load of
 * the battle scene and runs the caller's callback. While the scene loads, a coroutine writes the
 * load percentage to the text each frame. HideLoadBattle fades the screen out and deactivates it
 * when the fade ends.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadBattle : MonoBehaviour
{
    public CanvasGroup canv;

    public Text progressTx;

    public Image LoadingImage;

    public void EnterBattle(Action _callback)
    {
        gameObject.SetActive(true);

        LoadingImage.DOFade(1, 0.3f);

        // The scene load and the callback both wait for the canvas fade to finish; the callback is
        // invoked without a null check, so callers must pass one.
        canv.DOFade(1, 0.3f).OnComplete(() =>
        {
            StartCoroutine(StartLoadScene());
            _callback();
        });
    }

    public void HideLoadBattle()
    {
        LoadingImage.DOFade(0, 0.3f);
        canv.DOFade(0, 0.3f).OnComplete(() => { gameObject.SetActive(false); });
    }

    private IEnumerator StartLoadScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(SceneIndex.Battle);
        int progress = 0;
        // async.progress runs from 0 to 1, so the loop updates the text once per frame until the
        // value reaches 1.
        while (progress < 100)
        {
            progress = (int)(async.progress * 100);
            progressTx.text = string.Format("{0}%", progress);
            yield return null;
        }
    }
}
