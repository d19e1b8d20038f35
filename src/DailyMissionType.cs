/*
 * Daily task ids, as in the ConfigDailyMission table; task 5 counts claimed tasks.
 */
public static class DailyMissionType
{
    public const int COMPLETE_ARCADE = 1;
    public const int COMPLETE_VERSUS = 2;
    public const int COMPLETE_SURVIVAL = 3;
}
