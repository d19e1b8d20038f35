/*
 * Plays menu sounds and music from inspector-filled arrays. Start gives every entry its own
 * AudioSource on a child object, so no play call should come before Start has run. The sound and
 * music settings are read from DataManager on each call. The last track played is remembered so
 * that StopMusic can stop it.
 */
using UnityEngine;

public class AudioManager : SingletonMono<AudioManager>
{
    public MenuSound[] sounds;
    public Music[] musics;
	private MusicIndex currentMusic;
    #region MONOBEHAVIOUR
    void Start ()
	{
        int length = sounds.Length;
        for (int i = 0; i < length; i++)
        {
            GameObject go = new GameObject("sound_" + i);
            go.transform.SetParent(transform);
            sounds[i].SetSource(go.AddComponent<AudioSource>());
        }
        length = musics.Length;
        for (int i = 0; i < length; i++)
        {
            GameObject go = new GameObject("music_" + i);
            go.transform.SetParent(transform);
            musics[i].SetSource(go.AddComponent<AudioSource>());
        }
    }
    #endregion
    #region HANDLE SOUND
    public void PlaySound(MenuSoundIndex _index)
    {
        if (!DataManager.I.isSoundOn) return;
        int length = sounds.Length;
        for (int i = 0; i < length; i++)
        {
            if (sounds[i].soundIndex == _index)
            {
                sounds[i].Play();
                return;
            }
        }
    }
    public void PlayMusic(MusicIndex _index)
	{
        // When music is off nothing plays, and currentMusic keeps its previous value.
        if (!DataManager.I.isMusicOn) return;
        int length = musics.Length;
        for (int i = 0; i < length; i++)
        {
			if(musics[i].musicIndex != _index) continue;
			musics[i].Play();
			// Only set when a matching track exists, so an unknown index leaves the remembered
			// track unchanged.
			currentMusic = _index;
			return;
        }
	}
	public void StopMusic()
	{
		int length = musics.Length;
		// Stops only the remembered track.
		for (int i = 0; i < length; i++)
		{
			if(musics[i].musicIndex != currentMusic) continue;
			musics[i].Stop();
			return;
		}
	}
    #endregion
}
