using UnityEngine;

/// <summary>
/// Plays the game's sounds by name. Kept across scenes. Each source is named after its sound; music is
/// muted through its volume, and sound effects stay silent while gameAudioSts is 0.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager instans;

	public AudioSource[] music;
	public AudioSource[] effects;

	[HideInInspector]
	public float gameAudioSts = 1f;

	void Awake()
	{
		if (instans == null)
		{
			DontDestroyOnLoad(gameObject);
			instans = this;
		}
		else if (instans != this)
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		// The saved settings apply from the first menu on.
		gameAudioSts = PlayerPrefs.GetFloat("gameAudioSts", 1f);
		float musicVolume = PlayerPrefs.GetFloat("gameMusicSts", 1f) > 0 ? 1f : 0f;
		foreach (AudioSource m in music)
		{
			m.volume = musicVolume;
		}
		playSound("BG Music");
	}

	public void playSound(string soundName)
	{
		AudioSource sound = GetSound(soundName);
		if (gameAudioSts > 0 || System.Array.IndexOf(music, sound) >= 0)
		{
			sound.Play();
		}
	}

	public void stopSound(string soundName)
	{
		GetSound(soundName).Stop();
	}

	public void setIndividualVolume(string soundName, float volume)
	{
		GetSound(soundName).volume = volume;
	}

	AudioSource GetSound(string soundName)
	{
		return System.Array.Find(music, s => s.name == soundName) ?? System.Array.Find(effects, s => s.name == soundName);
	}
}
