// Stands in for the game's audio manager; the host has no sound output, so a played sound is only recorded.
public class AudioManager
{
	public string lastSound;
	public bool BlMusicStop;
	public bool BlSoundStop;
	public float MusicVolume = 1f;
	public float SoundVolume = 1f;

	public void PlayAndCacheSoundWithName(string name)
	{
		lastSound = name;
	}

	public void PlayPeristSoundWithName(string name, string cacheName, bool loop = false, bool force = false)
	{
		lastSound = name;
	}
}
