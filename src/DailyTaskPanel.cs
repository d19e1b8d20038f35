/*
 * Slide-in panel where row i shows record i of the daily mission config. CheckDailyTask must run
 * first: it caches the RectTransform, parks the panel off to the side, wires the claim buttons
 * once, and refreshes every row. It returns whether any reward is ready to claim. Claiming grants
 * the currency, marks the mission claimed and refreshes the rows, while Open and Close slide the
 * panel between its two X positions.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyTaskPanel : MonoBehaviour
{
    public DailyTaskItem[] dailyTaskList;

    RectTransform _rectTrans;
    bool isSetup = false;
    /// <summary>
    /// At Y -240, an anchored X of -210 shows the panel and 210 hides it, with each slide taking
    /// 0.3 seconds.
    /// </summary>
    float posY = -240f;
    float hidePosX = 210f;
    float showPosX = -210f;
    float showTime = 0.3f;

    public bool CheckDailyTask()
    {
        _rectTrans = GetComponent<RectTransform>();
        _rectTrans.anchoredPosition = new Vector2(hidePosX, posY);

        if (!isSetup)
        {
            SettupDailyTaskList();
            isSetup = true;
        }
        return LoadDailyTaskData();
    }

    private bool LoadDailyTaskData()
    {
        bool hasClaim = false;
        // The config must have at least as many records as there are rows.
        int max = dailyTaskList.Length;
        for (int i = 0; i < max; i++)
        {
            ConfigDailyMissionRecord taskData = ConfigDataManager.configDailyMission.records[i];
            DailyTaskData data = SingletonMono<DataManager>.I.GetDailyMission(taskData.id);
            dailyTaskList[i].OBJ_ZENIE.SetActive(taskData.reward_type == CurrencyType.ZENIE);
            dailyTaskList[i].OBJ_DIAMOND.SetActive(taskData.reward_type == CurrencyType.DIAMOND);
            if (data.isClaimed)
            {
                // Claimed tasks show full progress and a disabled button, and don't count toward
                // the return value.
                dailyTaskList[i].LBL_TASK_PROGRESS.text = string.Format("PROGRESS: {0}/{1}", taskData.target, taskData.target);
                dailyTaskList[i].LBL_CLAIM.text = "CLAIMED";
                dailyTaskList[i].BTN_CLAIM.interactable = false;
                continue;
            }

            if (data.number >= taskData.target)
            {
                dailyTaskList[i].LBL_TASK_PROGRESS.text = string.Format("PROGRESS: {0}/{1}", taskData.target, taskData.target);
                dailyTaskList[i].BTN_CLAIM.interactable = true;
                hasClaim = true;

                string eventName = "COMPLETE_DAILY_QUEST";

                // This event is sent on every refresh while the task stays complete but unclaimed.
                SingletonMono<TrackingManager>.I.TrackEvent(eventName, "quest_id", taskData.id.ToString());
            }
            else
            {
                dailyTaskList[i].LBL_TASK_PROGRESS.text = string.Format("PROGRESS: {0}/{1}", data.number, taskData.target);
                dailyTaskList[i].BTN_CLAIM.interactable = false;
            }
            dailyTaskList[i].LBL_CLAIM.text = "CLAIM";
        }
        return hasClaim;
    }

    private void SettupDailyTaskList()
    {
        int max = dailyTaskList.Length;
        for (int i = 0; i < max; i++)
        {
            // Copying i gives each listener its own index, since a lambda capturing the for
            // variable would see its final value.
            int index = i;
            ConfigDailyMissionRecord taskData = ConfigDataManager.configDailyMission.records[i];
            dailyTaskList[i].LBL_TASK_DESCRIPTION.text = taskData.desciption;
            dailyTaskList[i].LBL_REWARD.text = string.Format("x{0}", taskData.reward);
            // Clearing first keeps a single claim handler per button.
            dailyTaskList[i].BTN_CLAIM.onClick.RemoveAllListeners();
            dailyTaskList[i].BTN_CLAIM.onClick.AddListener(() => OnClaim(index));
        }
    }

    void OnClaim(int taskIndex)
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        ConfigDailyMissionRecord taskData = ConfigDataManager.configDailyMission.records[taskIndex];
        DailyTaskData _taskData = SingletonMono<DataManager>.I.GetDailyMission(taskData.id);
        // Claimed or incomplete tasks grant nothing.
        if (_taskData.isClaimed)
        {
            return;
        }

        if (_taskData.number >= taskData.target)
        {
            if (taskData.reward_type == CurrencyType.ZENIE)
            {
                SingletonMono<DataManager>.I.AddZeni(taskData.reward);
            }
            else if (taskData.reward_type == CurrencyType.DIAMOND)
            {
                SingletonMono<DataManager>.I.AddDiamond(taskData.reward);
            }
            SingletonMono<DataManager>.I.ClaimedDailyMission(taskData.id);

            SingletonMono<DataManager>.I.UpdateDailyMission(5, 1);
        }
        else
        {
            return;
        }
        LoadDailyTaskData();
    }

    public void Open()
    {
        // Uses _rectTrans, which is set only in CheckDailyTask.
        _rectTrans.DOAnchorPosX(showPosX, showTime);
    }

    public void Close()
    {
        _rectTrans.DOAnchorPosX(hidePosX, showTime);
    }
}
