/*
 * Plays a fighter's sounds. InitAudio builds one Sound per SoundData, each with its own
 * AudioSource on a new GameObject, and later calls find a Sound by its SoundIndex. LoadAudio swaps
 * new data into the existing sources by position. The mute state is read once in InitAudio, so
 * changing the sound setting later does not affect this handle.
 */
using UnityEngine;
using DG.Tweening;

public class AudioHandle : MonoBehaviour
{
	private Sound[] sounds;
    private bool isMute;

    #region HANDLE SOUND
    public void InitAudio(SoundData[] _soundList)
    {
        isMute = !DataManager.I.isSoundOn;
        // When muted, sounds is never allocated, which is why every other method returns on isMute
        // before touching the array.
        if (isMute) return;
        int length = _soundList.Length ;
		sounds = new Sound[length];
		for (int i = 0; i < length; i++)
		{
			sounds[i] = new Sound(_soundList[i]);
			// The name is this object's name plus the index; an object named P1 gets P1_sound_0,
			// P1_sound_1 and so on.
			GameObject go = new GameObject(gameObject.name + "_sound_" + i);
			sounds[i].SetSource(go.AddComponent<AudioSource>());
		}
	}
	public void LoadAudio(SoundData[] _soundList)
    {
        if (isMute) return;
        int length = _soundList.Length ;
		// Pairs entries by index, so the new list must be no longer than the one given to
		// InitAudio.
		for (int i = 0; i < length; i++)
		{
			sounds[i].SetSoundData(_soundList[i]);
		}
	}
	public void PlaySound(SoundIndex _index)
    {
        if (isMute) return;
        int length = sounds.Length;
		for (int i = 0; i < length; i++)
		{
			// Linear search; the first entry with the index is played.
			if(sounds[i].soundData.soundIndex == _index)
			{
				sounds[i].Play();
				return;	
			}
		}
	}
	public void StopSound(SoundIndex _index)
    {
        if (isMute) return;
        int length = sounds.Length;
		for (int i = 0; i < length; i++)
		{
			if(sounds[i].soundData.soundIndex == _index)
			{
				sounds[i].Stop();
				return;	
			}
		}
	}
	public void StopSoundSmooth(SoundIndex _index)
    {
        if (isMute) return;
        int length = sounds.Length;
		for (int i = 0; i < length; i++)
		{
			if(sounds[i].soundData.soundIndex == _index)
			{
				sounds[i].StopSmooth();
				return;	
			}
		}
	}
	public void PauseSound(SoundIndex _index)
    {
        if (isMute) return;
        int length = sounds.Length;
		for (int i = 0; i < length; i++)
		{
			if(sounds[i].soundData.soundIndex == _index)
				sounds[i].Pause();
		}
	}
	public void ResumeSound(SoundIndex _index)
    {
        if (isMute) return;
        int length = sounds.Length;
		for (int i = 0; i < length; i++)
		{
			if(sounds[i].soundData.soundIndex == _index)
				sounds[i].Resume();
		}
	}
    #endregion
}

public class Sound
{
	public SoundData soundData;
	AudioSource source;

	public Sound(SoundData _data)
	{
		soundData = _data;
	}
	public void SetSoundData(SoundData _data)
	{
		soundData = _data;
		source.clip = soundData.clip;
		source.loop = soundData.isLoop;
	}
	public void SetSource(AudioSource _source)
	{				
		source = _source;
		source.clip = soundData.clip;
		source.loop = soundData.isLoop;
	}
	public void Play()
	{
        // Kills any running StopSmooth fade first, so its completion callback cannot stop the
        // sound just restarted. Volume is then reset because that fade may have left it at 0.
        source.DOKill();
        source.volume = soundData.volume;
        source.pitch = soundData.pitch;
        source.Play();
    }
    public void Stop()
    {
        source.Stop();
    }
    public void StopSmooth()
    {
        // Fades the volume to 0 over 0.4 seconds, then stops; the volume stays at 0 until the next
        // Play restores it.
        source.DOFade(0,0.4f).OnComplete(()=> 
        {
            source.Stop();
        });
    }
    public void Pause()
    {
        source.Pause();
    }
    public void Resume()
    {
        source.UnPause();
    }
}
