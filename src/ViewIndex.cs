/*
 * One member per view prefab, Resources "Views/<name>". ArcadeView is a second prefab of the
 * VersusView script.
 */
public enum ViewIndex
{
    MenuView,
    CasinoView,
    SettingView,
    CreditView,
    TutorialView,
    ShopView,
    IAPShopView,
    SelectModeView,
    VersusView,
    ArcadeView,
    PrepareFightView,
    EmptyView,
    PauseView,
    HelpView,
    RewardView,
    UnlockFighterView
}
