/*
 * A full screen that ViewManager shows one at a time. ViewManager calls Setup each time the view
 * is shown, then WalkedIn when PreWalkIn says true, and WalkedOut when it leaves; Refresh redraws
 * the current view after the data changes.
 */
using UnityEngine;

public class ViewParams
{
}

public class View : MonoBehaviour
{
    public virtual void Setup(ViewParams viewParams)
    {
    }

    public virtual bool PreWalkIn()
    {
        return true;
    }

    public virtual void WalkedIn()
    {
    }

    public virtual void WalkedOut()
    {
    }

    public virtual void Refresh()
    {
    }
}
