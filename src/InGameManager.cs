/*
 * Runs the battle scene around the fighters, which are not in this code. Start hides the battle
 * loading cover, shows both fighters' avatars at full HP on the HUD and runs the ready and fight
 * effects. Reborn gives a defeated player another round, up to sMaxReborn a battle;
 * CreateNewNpcEnemy brings the next enemy in arcade and survival.
 */
using System.Collections;
using UnityEngine;

public class InGameManager : SingletonMono<InGameManager>
{
    public static int sMaxReborn = 1;

    [HideInInspector]
    public int RebornCounter;

    void Start()
    {
        SingletonMono<GlobalGUI>.I.loadBattle.HideLoadBattle();
        ShowFighter(SingletonMono<InGameGUI>.I.p1Hub, SingletonMono<GameManager>.I.player);
        CreateNewNpcEnemy();
    }

    public void OnPause()
    {
        SingletonMono<InGameGUI>.I.menuBtn.SetActive(false);
    }

    public void OnResume()
    {
        SingletonMono<InGameGUI>.I.menuBtn.SetActive(true);
    }

    public void Reborn()
    {
        RebornCounter++;
        SingletonMono<InGameGUI>.I.p1Hub.SetHp(1f);
        SingletonMono<InGameGUI>.I.HideAll();
        SingletonMono<InGameGUI>.I.menuBtn.SetActive(true);
        StartCoroutine(ReadyFight());
    }

    public void ChangeScene()
    {
        SingletonMono<GlobalGUI>.I.loadMainMenu.ShowBackground(SceneIndex.MainScene);
    }

    public void CreateNewNpcEnemy()
    {
        ShowFighter(SingletonMono<InGameGUI>.I.p2Hub, SingletonMono<GameManager>.I.npc);
        StartCoroutine(ReadyFight());
    }

    private void ShowFighter(Hub hub, int fighter)
    {
        hub.SetAvatar(ConfigDataManager.configFighter.records[fighter].image);
        hub.SetHp(1f);
    }

    private IEnumerator ReadyFight()
    {
        InGameGUI gui = SingletonMono<InGameGUI>.I;
        gui.readyImg.gameObject.SetActive(true);
        gui.readyImg.localScale = Vector3.zero;
        gui.ExcuteReadyFX();
        yield return new WaitForSeconds(1.7f);
        gui.ExcuteFightFX();
    }
}
