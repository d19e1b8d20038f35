/*
 * What a price or a reward is paid in; ADS counts rewarded videos watched.
 */
public enum CurrencyType
{
    ZENIE,
    DIAMOND,
    ADS
}
