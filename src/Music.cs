/*
 * One inspector-configured music track; SetSource binds the clip to the AudioSource that
 * AudioManager creates and sets it to loop, so the track repeats until Stop is called.
 */
using UnityEngine;

[System.Serializable]
public class Music
{
	public MusicIndex musicIndex;
	public AudioClip clip;
    [Range(0, 1)] public float volume = 1.0f;
    [Range(0.5f, 1.5f)] public float pitch = 1.0f;

    AudioSource source;

	#region NORMALCODE
	public void SetSource (AudioSource _source)
	{
		source = _source;
		source.clip = clip;
		_source.loop = true;
	}
    #endregion
    #region HANDLESOUND
    public void Play()
	{
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
	}
	public void Stop()
	{
		source.Stop();
	}
    #endregion
}
