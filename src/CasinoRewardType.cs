/*
 * What a casino slot gives; ZENIE and DIAMOND index CasinoView.RewardImageSprites.
 */
public enum CasinoRewardType
{
    ZENIE,
    DIAMOND,
    FIGHTER
}
