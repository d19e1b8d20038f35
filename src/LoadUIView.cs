/*
 * Fades a full-screen canvas group in or out over 0.3 seconds around view changes, running an
 * optional callback once the fade finishes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadUIView : MonoBehaviour
{
    public CanvasGroup canv;

    public void StartLoadView(Action _callback = null)
    {
        gameObject.SetActive(true);

        canv.DOFade(1, 0.3f).OnComplete(() =>
        {
            if (_callback != null) _callback();
        });
    }

    public void EndLoadView(Action _callback = null)
    {
        canv.DOFade(0, 0.3f).OnComplete(() =>
        {
            // The callback runs before the object is deactivated, while it is still fully faded
            // out.
            if (_callback != null) _callback();
            gameObject.SetActive(false);
        });
    }
}
