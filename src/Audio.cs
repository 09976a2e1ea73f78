using UnityEngine;

/// <summary>
/// Music and sound effects. The sources live on one object kept across scenes, made on first use;
/// the mute choices are kept as the bgmVolume and sfxVolume options, and sound is on until a
/// choice is stored.
/// </summary>
public static class Audio
{
	private static AudioSource bgm, sfx, wind, steps;

	public static AudioSource BGM
	{
		get { Init(); return bgm; }
	}

	public static AudioSource SFX
	{
		get { Init(); return sfx; }
	}

	private static void Init()
	{
		if (bgm)
			return;
		GameObject obj = new GameObject("Audio");
		Object.DontDestroyOnLoad(obj);
		bgm = obj.AddComponent<AudioSource>();
		sfx = obj.AddComponent<AudioSource>();
		wind = obj.AddComponent<AudioSource>();
		steps = obj.AddComponent<AudioSource>();
		bgm.loop = wind.loop = steps.loop = true;
		bgm.mute = IsMuted(StorageSystem.Key.bgmVolume);
		sfx.mute = wind.mute = steps.mute = IsMuted(StorageSystem.Key.sfxVolume);
	}

	private static bool IsMuted(StorageSystem.Key option)
	{
		return PlayerPrefs.HasKey(option.ToString()) && !StorageSystem.IsOptionOn(option);
	}

	private static void Play(AudioSource source, string name)
	{
		source.clip = Resources.Load<AudioClip>("Audio/" + name);
		source.Play();
	}

	public static void PlayBGM(string name)
	{
		Play(BGM, name);
	}

	public static void StopBGM()
	{
		BGM.Stop();
	}

	public static void PlaySFX(string name)
	{
		Play(SFX, name);
	}

	public static void PlayWind()
	{
		Init();
		Play(wind, "Wind");
	}

	public static void StopWind()
	{
		Init();
		wind.Stop();
	}

	/// <summary>
	/// One step loop a stability level; the same level keeps playing rather than restarting.
	/// </summary>
	public static void PlaySteps(int level)
	{
		Init();
		string name = "Steps" + level;
		if (steps.isPlaying && steps.clip == Resources.Load<AudioClip>("Audio/" + name))
			return;
		Play(steps, name);
	}

	public static void StopSteps()
	{
		Init();
		steps.Stop();
	}

	public static void ToggleMuteBGM()
	{
		BGM.mute = !BGM.mute;
		StorageSystem.SetOption(StorageSystem.Key.bgmVolume, !BGM.mute);
	}

	public static void ToggleMuteSFX()
	{
		Init();
		SFX.mute = wind.mute = steps.mute = !SFX.mute;
		StorageSystem.SetOption(StorageSystem.Key.sfxVolume, !SFX.mute);
	}
}
