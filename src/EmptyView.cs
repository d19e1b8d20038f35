/*
 * A view with no behavior beyond the View base class.
 */
using UnityEngine;

public class EmptyView : View
{
}
