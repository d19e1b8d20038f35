/*
 * Shows the loading screen for a chosen scene, fading it in over 0.3 seconds before the async load
 * starts, and writes the load percentage to the text each frame. HideBackground fades it out and
 * deactivates it; GameManager calls it once the main scene has loaded and its view has switched.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadMainMenu : MonoBehaviour
{
    public CanvasGroup canv;

    public Text progressTx;

    public Image LoadingImage;

    public void ShowBackground(int _sceneIndex)
    {
        gameObject.SetActive(true);

        LoadingImage.DOFade(1, 0.3f);

        canv.DOFade(1, 0.3f).OnComplete(() =>
        {
            // The scene load starts only after the fade-in has finished.
            StartCoroutine(LoadScene(_sceneIndex));
        });
    }

    public void HideBackground()
    {
        LoadingImage.DOFade(0, 0.3f);
        canv.DOFade(0, 0.3f).OnComplete(() => { gameObject.SetActive(false); });
    }

    private IEnumerator LoadScene(int _index)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(_index);
        int progress = 0;
        while (progress < 100)
        {
            progress = (int)(async.progress * 100);
            progressTx.text = string.Format("{0}%", progress);
            yield return null;
        }
    }
}
