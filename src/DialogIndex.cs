/*
 * The dialogs DialogManager can show, each from the prefab of the same name in its pool.
 */
public enum DialogIndex
{
    None,
    MessageDialog,
    ExitGameDialog,
    DailyLoginDialog,
    BuyZeniDialog,
    MessageWithOptionDialog,
    BuyDiamondDialog,
    BuyStarterPackDialog,
    BuyComboPack1Dialog,
    BuyComboPack2Dialog,
    BuyPoorComboPack1Dialog,
    BuyPoorComboPack2Dialog,
    YesNoDialog
}
