/*
 * Keeps a stack of dialogs spawned from the "DialogManager" spawn pool, looked up by DialogIndex
 * through a table of prefab names. The static Show and Hide methods forward to the singleton.
 * Showing spawns the prefab, parents it here, runs Setup, pushes it and calls WalkIn. Hiding
 * accepts only the current dialog: it calls WalkOut, removes and despawns the dialog, unloads
 * assets, then makes the next dialog down current and calls WalkIn on it.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class DialogManager : SingletonMono<DialogManager>
{
  //===================================================================
  // Content
  //===================================================================
  private Dictionary<DialogIndex, string> dialogDictionary;
  //===================================================================
  // Dialog stack
  //===================================================================
  private List<BaseDialog> dialogStack;
  private BaseDialog currentDialog;
  private SpawnPool dialogPool;

  //===================================================================
  // Public methods
  //===================================================================
  public static BaseDialog CurrentDialog()
  {
    return SingletonMono<DialogManager>.I.currentDialog;
  }

  //==========================================================
  // START
  //==========================================================

  private IEnumerator Start()
  {
    // Init runs only at the end of the first frame, so Show or Hide calls before then meet a null
    // pool, table and stack.
    yield return new WaitForEndOfFrame();
    Init();
  }

  //==========================================================
  // INIT
  //==========================================================

  /// Init this instance.
  private void Init()
  {
    dialogPool = PoolManager.Pools["DialogManager"];
    // Maps each DialogIndex to the prefab name passed to dialogPool.Spawn; an index missing here,
    // such as None, makes _Show throw KeyNotFoundException.
    dialogDictionary                                  = new Dictionary<DialogIndex, string>();
    dialogDictionary[DialogIndex.MessageDialog]       = "MessageDialog";
    dialogDictionary[DialogIndex.ExitGameDialog]      = "ExitGameDialog";
    dialogDictionary[DialogIndex.DailyLoginDialog]    = "DailyLoginDialog";
    dialogDictionary[DialogIndex.BuyZeniDialog]       = "BuyZeniDialog";
    dialogDictionary[DialogIndex.MessageWithOptionDialog]  = "MessageWithOptionDialog";
    dialogDictionary[DialogIndex.BuyDiamondDialog]    = "BuyDiamondDialog";
    dialogDictionary[DialogIndex.BuyStarterPackDialog]= "BuyStarterPackDialog";
    dialogDictionary[DialogIndex.BuyComboPack1Dialog] = "BuyComboPack1Dialog";
    dialogDictionary[DialogIndex.BuyComboPack2Dialog] = "BuyComboPack2Dialog";
    dialogDictionary[DialogIndex.BuyPoorComboPack1Dialog] = "BuyPoorComboPack1Dialog";
    dialogDictionary[DialogIndex.BuyPoorComboPack2Dialog] = "BuyPoorComboPack2Dialog";
    dialogDictionary[DialogIndex.YesNoDialog] = "YesNoDialog";
    dialogStack = new List<BaseDialog>();
    currentDialog = null;
  }


  //==========================================================
  // PUBLIC SHOW METHODS
  //==========================================================

  public static void Show(DialogIndex dialogID)
  {
    Show(dialogID, null);
  }

  public static void Show(DialogIndex dialogID, DialogParams @params)
  {
    SingletonMono<DialogManager>.I._Show(dialogID, @params);
  }

  private void _Show(DialogIndex dialogID, DialogParams @params)
  {
    BaseDialog dialog = dialogPool.Spawn(dialogDictionary[dialogID]).GetComponent<BaseDialog>();

    // The prefab of View not exist
    if (dialog == null)
    {
      // Reached only when the spawned object has no BaseDialog component; nothing is pushed and no
      // walk-in runs.
      Debug.LogError("View prefab not found " + dialogID.ToString());
      return;
    }

    dialog.transform_.SetParent(this.gameObject.transform);
    dialog.transform_.localScale = Vector3.one;
    dialog.transform_.localPosition = Vector3.zero;
    dialog.dialogID = dialogID;
    dialog.Setup(@params);

    // Pushed and made current before the walk-in, so WalkIn, and any Hide it calls, act on this
    // dialog.
    dialogStack.Add(dialog);
    currentDialog = dialog;

    // Starting the coroutine runs it up to its yield break at once, so WalkIn finishes before
    // _Show returns.
    StartCoroutine("ExecuteWalkIn");
  }

  //==========================================================
  // PUBLIC HIDE METHODS
  //==========================================================

  public static void Hide()
  {
    // With an empty stack, currentDialog is null and the call returns without doing anything.
    HideAndRun(SingletonMono<DialogManager>.I.currentDialog, null);
  }

  public static void Hide(BaseDialog dialog)
  {
    HideAndRun(dialog, null);
  }

  public static void HideAndRun(BaseDialog dialog, System.Action callback)
  {
    SingletonMono<DialogManager>.I._Hide(dialog, callback);
  }

  private void _Hide(BaseDialog dialog, System.Action callback)
  {
    if(dialog == null)
    {
      return;
    }

    // Only the top dialog may be hidden; any other dialog is logged and left in place.
    if(dialog != currentDialog)
    {
      Debug.LogError("[DialogManager] Hide wrong dialog!!!");
      Debug.LogError("Current dialog: " + (currentDialog != null ? currentDialog.dialogID : DialogIndex.None));
      Debug.LogError("Hide dialog: " + dialog.dialogID);
      return;
    }
    // currentDialog is still the dialog being hidden, so its WalkOut runs before it is removed and
    // despawned.
    StartCoroutine(ExecuteWalkOut());

    dialogStack.Remove(dialog);
    if (dialogPool.IsSpawned(dialog.gameObject.transform))
      dialogPool.Despawn(dialog.gameObject.transform);

    Resources.UnloadUnusedAssets();

    // currentDialog still points at the hidden dialog here, so its texture list is unloaded; the
    // list must be non-null, or Count throws.
    if(currentDialog != null)
    {
      for(int i=0 ; i<currentDialog.texturesUnloadWhenDestroy.Count ; i++)
      {
        if(currentDialog.texturesUnloadWhenDestroy[i] != null)
        {
          Resources.UnloadAsset(currentDialog.texturesUnloadWhenDestroy[i]);
        }
      }

      Resources.UnloadUnusedAssets();
    }

    // The dialog below becomes current and gets WalkIn again, so a dialog's WalkIn can run more
    // than once per show.
    if(dialogStack.Count > 0)
    {
      currentDialog = dialogStack[dialogStack.Count - 1];
      StartCoroutine("ExecuteWalkIn");
    }
    else
    {
      currentDialog = null;
    }

    // The callback runs last, after the next dialog's walk-in.
    if(callback != null)
    {
      callback();
    }
  }

  //==========================================================
  // PUBLIC WALK METHODS
  //==========================================================

  private IEnumerator ExecuteWalkIn()
  {
    if (currentDialog != null)
    {
      currentDialog.WalkIn();
    }
    yield break;
  }

  private IEnumerator ExecuteWalkOut()
  {
    if (currentDialog != null)
    {
      currentDialog.WalkOut();
    }
    yield break;
  }
}
