/*
 * One inspector-configured menu sound; AudioManager gives it an AudioSource through SetSource, and
 * Play then drives that source.
 */
using UnityEngine;

[System.Serializable]
public class MenuSound
{
    public MenuSoundIndex soundIndex;
    public AudioClip clip;
    [Range(0, 1)] public float volume = 0.7f;
    [Range(0.5f, 1.5f)] public float pitch = 1.0f;

    AudioSource source;
    
    #region NORMALCODE
    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
    }
    #endregion
    #region HANDLESOUND
    public void Play()
    {
        // Volume and pitch are copied on every play, so inspector changes take effect on the next
        // call.
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }
    #endregion
}
