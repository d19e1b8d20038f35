/*
 * Drives the main menu: on setup it refreshes the daily-login, free-casino and daily-task
 * indicators, and it may queue one purchase-offer dialog after a one-second delay. The offer is
 * chosen from the saved purchase counts and the time since the saved starterPackTime. Coroutines
 * update the countdown labels once a second and switch each label to its claim text once the wait
 * is over. Each menu button plays a click, starts the loading transition and switches view in its
 * callback, and WalkedIn ends that transition. The static firstTime flag is shared across
 * instances, so only the first Setup of a run sees it true.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuView : View
{
	public DailyTaskPanel OBJ_DAILY_TASK_PANEL;
	public GameObject OBJ_DAILY_TASK_NOTE;

	public Text LBL_DAILY_LOGIN_TIME;
	public GameObject OBJ_DAILY_LOGIN_NOTE;

	public Text LBL_CASINO_TIME;
	public GameObject OBJ_CASINO_NOTE;

	public Button BTN_STARTER_PACK;
	public Text LBL_STARTER_PACK_TIME;
	public GameObject OBJ_STARTER_PACK_NOTE;
	public RectTransform STARTER_PACK_GROUP;

	public Text LBL_VERSION;

	/// <summary>
	/// Tracks whether the daily task panel is open; OnDailyMission flips it and Setup resets it to
	/// closed.
	/// </summary>
	private bool dailyTaskPanelOpen;
	/// <summary>
	/// Static, so after the first Setup it stays false for the rest of the process, even if the
	/// menu view is recreated.
	/// </summary>
	private static bool firstTime = true;

	public override void Setup(ViewParams viewParams)
	{
		// Called first so the checks below read saveData after any new-day reset.
		SingletonMono<DataManager>.I.CheckResetNewDay();
		LBL_VERSION.text = "Version: "+Application.version;
		CheckDailyLogin();
		CheckCasino();
		CheckStarterPack();

		var tasks = OBJ_DAILY_TASK_PANEL.CheckDailyTask();
		OBJ_DAILY_TASK_NOTE.SetActive(tasks);

		dailyTaskPanelOpen = false;

		// Captured before clearing so the offer logic below can tell whether this is the first
		// Setup of the run.
		var wasFirstTime = firstTime;
		firstTime = false;

		var isShowStarterPack = false;
		var timeStarterPackGap = DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime;
		// True while under two days (172800 s) have passed since starterPackTime, or once the
		// starter pack has a purchase count above zero; otherwise the else branch offers the
		// cheaper combo packs.
		if (timeStarterPackGap.TotalSeconds < 60 * 60 * 24 * 2 || (SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.starterpack") && SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.starterpack"] > 0))
		{
			isShowStarterPack = true;
		}

		if (isShowStarterPack)
		{
			// On a first launch the first Setup skips the starter pack offer; any later Setup, or
			// any Setup when not a first launch, offers it while it is unbought.
			if (!SingletonMono<DataManager>.I.firstLaunch || !wasFirstTime)
			{
				if (!SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.starterpack") || SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.starterpack"] <= 0)
				{
					StartCoroutine(CRShowStarterPack());
					return;
				}
			}
			// Offers are chained: a bought starter pack leads to combo pack 1 until combo5.5 is
			// bought, then to combo pack 2 until combo10.7 is bought. Each branch returns, so at
			// most one dialog is queued.
			if (SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.starterpack") && SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.starterpack"] > 0)
			{
				if (!SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.combo5.5") || SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.combo5.5"] <= 0)
				{
					StartCoroutine(CRShowComboPack1());
					return;
				}
			}
			if (SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.combo5.5") && SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.combo5.5"] > 0)
			{
				if (!SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.combo10.7") || SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.combo10.7"] <= 0)
				{
					StartCoroutine(CRShowComboPack2());
					return;
				}
			}
		}
		else
		{
			// Reached only when at least two days have passed and the starter pack is unbought.
			// The three-day offer is checked first; e.g. at 2.5 days with nothing bought this
			// check fails and the two-day check below shows poor combo pack 1.
			var timeGap3 = DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime;
			if (timeGap3.TotalSeconds >= 60 * 60 * 24 * 3)
			{
				if (!SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.combo1.7") || SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.combo1.7"] <= 0)
				{
					StartCoroutine(CRShowPoorComboPack2());
					return;
				}
			}

			// Always true here, since reaching the else branch already means two days have passed.
			if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds >= 60 * 60 * 24 * 2)
			{
				if (!SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.combo1.5") || SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.combo1.5"] <= 0)
				{
					StartCoroutine(CRShowPoorComboPack1());
					return;
				}
			}
		}
	}

	public override void Refresh()
	{
		base.Refresh();
		// Hides the starter pack button once a purchase count above zero is recorded.
		if (SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.starterpack") && SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.starterpack"] > 0)
		{
			BTN_STARTER_PACK.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each offer coroutine waits one second of scaled time before showing its dialog.
	/// </summary>
	IEnumerator CRShowStarterPack()
	{
		yield return new WaitForSeconds(1f);
		var p = new BuyStarterPackDialogParams();
		DialogManager.Show(DialogIndex.BuyStarterPackDialog, p);
	}

	IEnumerator CRShowComboPack1()
	{
		yield return new WaitForSeconds(1f);
		DialogManager.Show(DialogIndex.BuyComboPack1Dialog);
	}

	IEnumerator CRShowComboPack2()
	{
		yield return new WaitForSeconds(1f);
		DialogManager.Show(DialogIndex.BuyComboPack2Dialog);
	}

	IEnumerator CRShowPoorComboPack1()
	{
		yield return new WaitForSeconds(1f);
		DialogManager.Show(DialogIndex.BuyPoorComboPack1Dialog);
	}

	IEnumerator CRShowPoorComboPack2()
	{
		yield return new WaitForSeconds(1f);
		DialogManager.Show(DialogIndex.BuyPoorComboPack2Dialog);
	}

	public override bool PreWalkIn()
	{
		SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.MENU);
		return base.PreWalkIn();
	}

	public override void WalkedIn()
	{
		SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.MAIN);
		// Ends the loading transition that was started before switching to this view.
		SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(() => {
		});
	}

	public override void WalkedOut()
	{
		SingletonMono<AudioManager>.I.StopMusic();
		// Stopping by name works because CheckDailyLogin starts this coroutine with the string
		// overload.
		StopCoroutine("DailyLoginCountdown");
	}

	public void OnStartGame()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		// The view switch runs in the loading-view callback, so the transition plays before the
		// menu is replaced.
		SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
			ViewManager.SwitchView(ViewIndex.SelectModeView);
		});
	}

	public void OnShop()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
			ViewManager.SwitchView(ViewIndex.ShopView);
		});
	}

	public void OnHowToPlay()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
			ViewManager.SwitchView(ViewIndex.TutorialView);
		});
	}

	public void OnSetting()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
			ViewManager.SwitchView(ViewIndex.SettingView);
		});
	}

	public void OnCasino()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
			ViewManager.SwitchView(ViewIndex.CasinoView);
		});
	}

	public void OnStarterPack()
	{
		// Clears the starter pack notice before opening the same dialog that Setup can offer.
		OBJ_STARTER_PACK_NOTE.SetActive(false);
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		var p = new BuyStarterPackDialogParams();
		DialogManager.Show(DialogIndex.BuyStarterPackDialog, p);
	}

	public void OnDailyMission()
	{
		dailyTaskPanelOpen = !dailyTaskPanelOpen;
		if (dailyTaskPanelOpen)
		{
			SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
			OBJ_DAILY_TASK_PANEL.Open();
		}
		else
		{
			SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
			OBJ_DAILY_TASK_PANEL.Close();
		}
		// The task notice is hidden whether the panel was opened or closed.
		OBJ_DAILY_TASK_NOTE.SetActive(false);
	}

	public void OnDailyLoginReward()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		var now = DateTimeHelper.GetTimeNow();
		// Only the day-of-month number is compared with the saved dayLogin; CheckDailyLogin below
		// then refreshes the label and notice to match.
		if (now.Day != SingletonMono<DataManager>.I.saveData.dayLogin)
		{
			SingletonMono<DataManager>.I.UpdateLoginReward(now.Day);
			DialogManager.Show(DialogIndex.DailyLoginDialog);
		}
		CheckDailyLogin();
	}

	private void CheckDailyLogin()
	{
		var now = DateTimeHelper.GetTimeNow();
		if (now.Day != SingletonMono<DataManager>.I.saveData.dayLogin)
		{
			OBJ_DAILY_LOGIN_NOTE.SetActive(true);
			LBL_DAILY_LOGIN_TIME.text = "CAN CLAIM";
		}
		else
		{
			// Stopped before restarting so repeated calls never leave two countdowns writing the
			// label; StopCoroutine by name needs the string overload used here.
			StopCoroutine("DailyLoginCountdown");
			StartCoroutine("DailyLoginCountdown");
		}
	}

	IEnumerator DailyLoginCountdown()
	{
		OBJ_DAILY_LOGIN_NOTE.SetActive(false);
		while (true)
		{
			// Rechecked each second so the label turns to CAN CLAIM as soon as the day number
			// changes, e.g. just after midnight.
			if (DateTimeHelper.GetTimeNow().Day == SingletonMono<DataManager>.I.saveData.dayLogin)
			{
				LBL_DAILY_LOGIN_TIME.text = TimeToString(TimeEndOfDay());
				yield return new WaitForSeconds(1f);
			}
			else
			{
				OBJ_DAILY_LOGIN_NOTE.SetActive(true);
				LBL_DAILY_LOGIN_TIME.text = "CAN CLAIM";
				yield break;
			}
		}
	}

	private void CheckCasino()
	{
		// Seconds since the last free spin; at SECOND_OF_6_HOUR or more a free spin is available.
		var timeGap = (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds;
		if (timeGap >= DateTimeHelper.SECOND_OF_6_HOUR)
		{
			OBJ_CASINO_NOTE.SetActive(true);
			LBL_CASINO_TIME.text = "FREE SPIN";
		}
		else
		{
			StartCoroutine("CasinoCountdown");
		}
	}

	IEnumerator CasinoCountdown()
	{
		OBJ_CASINO_NOTE.SetActive(false);
		double countdown = 0;
		while (true)
		{
			// Remaining seconds are recomputed from the clock on each tick rather than
			// decremented, so delays in WaitForSeconds do not add up.
			countdown = DateTimeHelper.SECOND_OF_6_HOUR - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds;
			if (countdown >= 0)
			{
				// Truncated to whole seconds before formatting.
				LBL_CASINO_TIME.text = TimeToString((int)(countdown));
				yield return new WaitForSeconds(1f);
			}
			else
			{
				OBJ_CASINO_NOTE.SetActive(true);
				LBL_CASINO_TIME.text = "FREE SPIN";
				yield break;
			}
		}
	}
		
	private void CheckStarterPack()
	{
		// The starter pack button is hidden on every setup.
		BTN_STARTER_PACK.gameObject.SetActive(false);
	}

	IEnumerator CRStarterPackCountdown()
	{
		// Starting at 0 makes the first pass compute the real remaining time; after a tick yields
		// a negative value, the next pass hides the timer, scales the group to 1.3 and hides its
		// third child.
		var countdown = (double)0;
		while (true)
		{
			if (countdown >= 0)
			{
				countdown = (60 * 60 * 24 * 2) - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds;
				LBL_STARTER_PACK_TIME.text = TimeToString((int)(countdown));
				yield return new WaitForSeconds(1f);
			}
			else
			{
				LBL_STARTER_PACK_TIME.gameObject.SetActive(false);
				STARTER_PACK_GROUP.localScale = new Vector3(1.3f, 1.3f, 1f);
				STARTER_PACK_GROUP.GetChild(2).gameObject.SetActive(false);
				yield break;
			}
		}
	}

	private int TimeEndOfDay()
	{
		var now = DateTimeHelper.GetTimeNow();
		// Seconds until 23:59:59.999 today, truncated; e.g. at 22:00:00 this is 7199.999, returned
		// as 7199.
		var endOfDay = new System.DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 999);
		return (int)(endOfDay - now).TotalSeconds;
	}

	private string TimeToString(int time)
	{
		// Splits seconds into h:m:s with hours not wrapped, e.g. 3725 gives 01:02:05 and 90000
		// gives 25:00:00.
		var second = time % 60;
		var minute = (time / 60) % 60;
		var hour = time / 3600;
		return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
	}

	private void Update()
	{
		// GetKey is true on every frame the key is held, so Show is called on each of those
		// frames.
		if (Input.GetKey(KeyCode.Escape))
		{
			DialogManager.Show(DialogIndex.ExitGameDialog);
		}
	}
}
