/*
 * Base for pooled dialogs: caches the Content child's RectTransform on Awake, and DialogManager
 * calls Setup then WalkIn when showing a dialog and WalkOut when hiding it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseDialog : CachedMonoBehaviour
{
    public DialogIndex            dialogID;

    public List<Texture2D>        texturesUnloadWhenDestroy;

    protected RectTransform       contentRect;

    #region ========== LIFE CYCLE  ==========

    void Awake()
    {
        // The prefab needs a direct child named Content, or Find returns null and .gameObject
        // throws.
        GameObject GO = transform_.Find("Content").gameObject;
        contentRect   = GO.GetComponent<RectTransform>();
    }

    #endregion ========== LIFE CYCLE  ==========

    public virtual void Setup(DialogParams dialogParams)
    {
    }

    public virtual void WalkIn()
    {
    }

    public virtual void WalkOut()
    {
    }
}
