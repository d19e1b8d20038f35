/*
 * Loads the five configuration tables from Resources into static fields in a fixed order, then
 * calls back. Being static, the tables can be read from anywhere, as
 * ConfigDataManager.configFighter and so on, without going through the instance.
 */
using UnityEngine;
using System.Collections;

public class ConfigDataManager : SingletonMono<ConfigDataManager>
{
	public static ConfigBattleMap configBattleMap;
	public static ConfigFighter configFighter;
    public static ConfigAI configAI;
    public static ConfigGameMode configGameMode;
    public static ConfigDailyMission configDailyMission;
	public void Init(System.Action callBack)
	{
        StartCoroutine(ProgressLoadConfig(callBack));
	}
	IEnumerator ProgressLoadConfig(System.Action callBack)
	{
		// Resources.Load returns synchronously. If the asset is missing or not of the cast type,
		// the result is null, the loop below yields every frame without end, and the callback
		// never runs.
		configBattleMap = Resources.Load("DataTable/ConfigBattleMap", typeof(ScriptableObject)) as ConfigBattleMap;
		while (!configBattleMap)
			yield return null;
		configFighter = Resources.Load("DataTable/ConfigFighter", typeof(ScriptableObject)) as ConfigFighter;
		while (!configFighter)
			yield return null;
		configAI = Resources.Load("DataTable/ConfigAI", typeof(ScriptableObject)) as ConfigAI;
		while (!configAI)
			yield return null;
		configGameMode = Resources.Load("DataTable/ConfigGameMode", typeof(ScriptableObject)) as ConfigGameMode;
		while (!configGameMode)
			yield return null;
		configDailyMission = Resources.Load("DataTable/ConfigDailyMission", typeof(ScriptableObject)) as ConfigDailyMission;
		while (!configDailyMission)
			yield return null;
		// The null-conditional call lets Init be given a null callback.
		callBack?.Invoke();
		yield return null;
	}
}
