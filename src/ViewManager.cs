/*
 * Shows one view at a time. Each view is made once from its prefab, Resources "Views/<index>",
 * under this object and kept. A switch walks the current view out and hides it, then shows the
 * new one, sets it up and walks it in when PreWalkIn says so, then calls onDone. SwitchView keeps
 * the view it leaves on a history that SwitchPrevious goes back to; BackEmptyWithView clears the
 * history first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ViewManager : SingletonMono<ViewManager>
{
    private Dictionary<ViewIndex, View> views = new Dictionary<ViewIndex, View>();
    private Stack<ViewIndex> history = new Stack<ViewIndex>();
    private View currentView;
    private ViewIndex currentIndex;

    public static void SwitchView(ViewIndex index, System.Action onDone = null)
    {
        if (I.currentView != null)
        {
            I.history.Push(I.currentIndex);
        }
        I.Show(index, null, onDone);
    }

    public static void BackEmptyWithView(ViewIndex index, ViewParams viewParams = null, System.Action onDone = null)
    {
        I.history.Clear();
        I.Show(index, viewParams, onDone);
    }

    public static void SwitchPrevious()
    {
        if (I.history.Count > 0)
        {
            I.Show(I.history.Pop(), null, null);
        }
    }

    public static void RefreshView()
    {
        if (I.currentView != null)
        {
            I.currentView.Refresh();
        }
    }

    private void Show(ViewIndex index, ViewParams viewParams, System.Action onDone)
    {
        if (currentView != null)
        {
            currentView.WalkedOut();
            currentView.gameObject.SetActive(false);
        }
        View view;
        if (!views.TryGetValue(index, out view))
        {
            view = Instantiate(Resources.Load<GameObject>("Views/" + index)).GetComponent<View>();
            view.transform.SetParent(transform);
            views[index] = view;
        }
        currentView = view;
        currentIndex = index;
        view.gameObject.SetActive(true);
        view.Setup(viewParams);
        if (view.PreWalkIn())
        {
            view.WalkedIn();
        }
        if (onDone != null)
        {
            onDone();
        }
    }
}
