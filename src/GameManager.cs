/*
 * Holds the state of the current match, meaning the fighter, opponent, map, AI level and mode, and
 * picks opponents and maps at random from the config tables. arcadeLastEnemy collects the
 * opponents already beaten so later picks skip them, and the reset methods clear it.
 * defaultViewIndex is read when the main scene finishes loading, so the reset methods choose which
 * view appears after the next scene change. GetZenieReward turns difficulty, mode and the number
 * of beaten opponents into a currency reward.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : SingletonMono<GameManager>
{
    [HideInInspector]
    public int player;

    [HideInInspector]
    public int npc;

    [HideInInspector]
    public int map;

    [HideInInspector]
    public int currentHP;

    [HideInInspector]
    public bool isWin;

    [HideInInspector]
    public bool isPrefectWin;

    [HideInInspector]
    public GameMode gameMode;

    [HideInInspector]
    public GameDifficult gameDifficult;

    [HideInInspector]
    public ObscuredInt totalBonus = 0;

    [HideInInspector]
    public ViewIndex defaultViewIndex;

    private int enemyAILv;

    /// <summary>
    /// Fighter indices already beaten in this run; it is emptied by ResetNewMatch, ResetVersusMatch
    /// and ClearToMenu.
    /// </summary>
    private List<int> arcadeLastEnemy;

    void Awake()
    {
        arcadeLastEnemy = new List<int>();
        // Subscribed once in Awake, so every later scene load passes through
        // OnLevelFinishedLoading.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    public void Init(System.Action _callback)
    {
        defaultViewIndex = ViewIndex.MenuView;
        if (_callback != null) _callback();
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == SceneIndex.MainScene)
        {
            // The loading background is hidden only after the view switch has finished.
            ViewManager.SwitchView(defaultViewIndex, () =>
                {
                    GlobalGUI.I.loadMainMenu.HideBackground();
                });
        }
    }

    public void OnPlay()
    {
        // Arcade and Survival pick a new opponent and an AI level, Versus picks only an AI level,
        // and Training picks neither before the fight view opens.
        if (gameMode == GameMode.ARCADE)
        {
            RandomNewEnemy();
        }
        else if (gameMode == GameMode.VERSUS)
        {
            RandomEnemyAI();
        }
        else if (gameMode == GameMode.SURVIVAL)
        {
            RandomNewEnemy();
        }
        else if (gameMode == GameMode.TRANING)
        {
        }

        ViewManager.SwitchView(ViewIndex.PrepareFightView);
    }

    public int GetEnemyAILevel()
    {
        return enemyAILv;
    }

    void RandomEnemyAI()
    {
        var levels = ConfigDataManager.configAI.GetAiLevel((int)gameDifficult);
        // The int overload of Random.Range excludes its upper bound, so the index stays within the
        // levels list when that list is not empty.
        var randomidx = UnityEngine.Random.Range(0, levels.Count);
        enemyAILv = levels[randomidx].id;
    }

    void RandomNewEnemy()
    {
        var maxCount = ConfigDataManager.configFighter.records.Count;
        var resultList = new List<int>();
        // Candidates leave out the player's own fighter and every opponent already beaten; with 8
        // fighters, player 2 and past opponents {0, 5}, the pool is {1, 3, 4, 6, 7}.
        for (var i = 0; i < maxCount; i++)
        {
            if (i == player) continue;
            if (arcadeLastEnemy.Contains(i)) continue;

            resultList.Add(i);
        }

        var randomIndex = Random.Range(0, resultList.Count);

        // These two clamps keep the index between 0 and resultList.Count - 1.
        if (randomIndex >= resultList.Count)
            randomIndex = resultList.Count - 1;

        if (randomIndex < 0)
            randomIndex = 0;

        npc = resultList[randomIndex];
        RandomEnemyAI();
    }

    public bool CheckEndSurvivalMode()
    {
        // True once exactly four opponents have been recorded as beaten.
        if (arcadeLastEnemy.Count == 4)
        {
            return true;
        }
        return false;
    }

    public void RandomMap()
    {
        map = Random.Range(0, ConfigDataManager.configBattleMap.records.Count);
    }

    public void PlayerWin()
    {
    }

    public void PlayerLose()
    {
    }

    public void NextEnemy()
    {
        // The current opponent is recorded before the new pick, so the next draw excludes it.
        arcadeLastEnemy.Add(npc);
        RandomNewEnemy();
        RandomMap();
        defaultViewIndex = ViewIndex.PrepareFightView;
    }

    public void ResetNewMatch()
    {
        currentHP = 0;
        arcadeLastEnemy.Clear();
        RandomNewEnemy();
        RandomMap();
        defaultViewIndex = ViewIndex.PrepareFightView;
    }

    public void ResetVersusMatch()
    {
        currentHP = 0;
        arcadeLastEnemy.Clear();
        defaultViewIndex = ViewIndex.PrepareFightView;
    }

    public void ClearToMenu()
    {
        currentHP = 0;
        totalBonus = 0;
        arcadeLastEnemy.Clear();
        defaultViewIndex = ViewIndex.SelectModeView;
    }

    public int GetZenieReward()
    {
        // The config id is difficulty times four plus mode; for example, difficulty 1 and mode 2
        // give record 6.
        int configModeID = (int)gameDifficult * 4 + (int)gameMode;
        ConfigGameModeRecord configMode = ConfigDataManager.configGameMode.GetRecord(configModeID);

        if (gameMode != GameMode.SURVIVAL)
        {
            return configMode.reward;
        }
        int reward = 0;
        int count = arcadeLastEnemy.Count;
        // Survival scales with the number of opponents beaten: 3 gives four times the base reward,
        // 2 gives twice, 1 gives half under integer division (base 15 gives 7), and 0 gives
        // nothing.
        if (count > 2)
        {
            reward = (2 * count - 2) * configMode.reward;
        }
        else if (count == 2)
        {
            reward = configMode.reward * 2;
        }
        else if (count == 1)
        {
            reward = configMode.reward / 2;
        }

        return reward;
    }
}
