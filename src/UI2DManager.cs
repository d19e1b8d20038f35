/*
 * Shows one 2D UI panel at a time by turning on the panel whose index matches the enum value and
 * turning off all the others.
 */
using UnityEngine;
public class UI2DManager : SingletonMono<UI2DManager>
{
    public enum UI2D
    {
        /// <summary>
        /// Enum values are used directly as indices into UIList, so the panels must be ordered as
        /// MENU, ARCADE, VERSUS, SHOP, SELECTMODE.
        /// </summary>
        MENU = 0,
        ARCADE,
        VERSUS,
        SHOP,
        SELECTMODE,
    }

    public GameObject[] UIList;

    public void ShowUI(UI2D ui)
    {
        int countNum = UIList.Length;
        int current = (int)ui;
        for (int i = 0; i < countNum; i++)
        {
            // A value with no matching slot in UIList hides every panel.
            UIList[i].SetActive((i == current));
        }
    }
}
