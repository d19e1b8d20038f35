/*
 * Defines the per-fighter tuning asset, a ScriptableObject holding stats, colors, the animator
 * controller name and one serializable data block per move type. It also declares the enums and
 * data classes those blocks use. The Serializable classes have no behavior; Unity shows and saves
 * them inside the asset. SoundData entries are what AudioHandle turns into playable sounds.
 */
using UnityEngine;

public class CharacterInfo: ScriptableObject
{
	public string fighterName;
	public string animatorController;
		
	public int maxHP;
    public int def;
    public float maxKI;
	
	public Vector2 moveSpd;
	
	public Color kiColor;
	public Color ghostColor;
	
	public NormalMoveData normalMoveData;
	public UltimateMoveData ultimateMoveData;
	public SuperMoveData superMoveData;
	public ChargeEnergyData chargeEnergyData;
	/// <summary>
	/// An array, so a fighter carries several attack states, each with its own speed, timing and
	/// atkSound.
	/// </summary>
	public AtkStateData[] atkData;
	public CounterStateData counterStateData;

    public DashStateData dashStateData;

    public HitData[] hitDataList;

    /// <summary>
    /// AudioHandle looks these entries up by soundIndex and plays the first match, so when an index
    /// appears twice the later entry is never reached.
    /// </summary>
    public SoundData[] soundData;
}

[System.Serializable]
public class AtkStateData
{
	public float spdMax;
	public SoundIndex atkSound;
	public float friction;
	public float moveTime;
	public float endTime;
	public float changeTime;	
}

public enum HitType
{
	Normal,
	Prepare,
	KnockDown,
	OverHead,
	Combo,
	Launch,			
}

public enum HitDirection
{
	Horizontal,
	Vertical,
}

[System.Serializable]
public class ChargeEnergyData{
	public float recoverySpd;
	public float waitTime;
	public float tranformTime;
}

[System.Serializable]
public class CommonParticleEffect
{
	public Transform prefab;
	public Vector3 offset;
}

[System.Serializable]
public class CounterStateData
{
	public float spd;
	public float moveTime;
	public float friction;
	public float endTime;
	public float counterTime;
	/// <summary>
	/// Arrays here, unlike NormalMoveData, so a counter can spawn several projectiles and effects.
	/// </summary>
	public Projectile[] projectile;
	public ParticleEffect[] particleFx;
}

[System.Serializable]
public class DashStateData
{
	public float waitTime;
	public float changeTime;
	public float endTime;
	public float kiCost;
}

[System.Serializable]
public class GuardStateData
{
	public SoundIndex hitSound;
	public Transform hitPrefab;
}

[System.Serializable]
public class HitData
{
	public HitDataIndexName index;
	public HitType hitType;
	public HitDirection hitDirection;
	public int dame;
	public Transform hitFx;
	public SoundIndex hitSound;
	public float pushForce;
	public float friction;
	public float stunTime;
	public float moveTime;
	public bool canCounter;
	public bool canBreakBlock;
}

[System.Serializable]
public class NormalMoveData
{
	public Projectile projectile;
	public ParticleEffect particleFx;
	public float endTime;
	public float kiCost;
}

[System.Serializable]
public class ParticleEffect
{
	public Transform prefab;
	public float timeCreate;
	public Vector3 offset;
	public bool isAutoDestroy;
}

[System.Serializable]
public class Projectile
{
	public Transform prefab;
	public float timeCreate;
	public Vector3 offset;
	public bool isAutoDestroy;
}

[System.Serializable]
public class SoundData
{
	public SoundIndex soundIndex;
	public AudioClip clip;
    /// <summary>
    /// Range limits the inspector sliders to 0..1 for volume and 0.5..1.5 for pitch; new entries
    /// start at 0.7 and 1.0. Sound.Play copies both values onto the AudioSource each time it plays.
    /// </summary>
    [Range(0, 1)] public float volume = 0.7f;
    [Range(0.5f, 1.5f)] public float pitch = 1.0f;
    /// <summary>
    /// Applied to the AudioSource when Sound receives this data, not at play time.
    /// </summary>
    public bool isLoop;
}

[System.Serializable]
public class SuperMoveData
{
	public SoundIndex pushSound;
	public SoundIndex atkSound;
	public float moveTime;
	public float endMoveTime;
	public float endAtkTime;
	public float spdMax;
	public float friction;
}

[System.Serializable]
public class UltimateMoveData
{
	public Projectile projectile;
	public ParticleEffect[] prepareFx;
	public ParticleEffect[] auraFx;
	public float endTime;
	public float chargeEnergyTime;
    public float pushSpeed;
	public float kiCost;
}
