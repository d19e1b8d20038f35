/*
 * One daily task's saved progress: how far it has come and whether its reward was claimed.
 */
public class DailyTaskData
{
    public int number;
    public bool isClaimed;
}
