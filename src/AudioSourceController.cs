using UnityEngine;

/// <summary>
/// Plays clip num of clips on this object's AudioSource at a volume. Effects are scaled by the sound
/// volume; music by the music volume, which it follows while it plays.
/// </summary>
public class AudioSourceController : MonoBehaviour
{
	public AudioClip[] clips;
	public bool music;
	private float volume = 1f;

	public void PlayAudio()
	{
		PlayAudio(0, 1f);
	}

	public void PlayAudio(int num)
	{
		PlayAudio(num, 1f);
	}

	public void PlayAudio(float vol)
	{
		PlayAudio(0, vol);
	}

	public void PlayAudio(int num, float vol)
	{
		volume = vol;
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clips[num];
		source.volume = vol * (music ? Const.volumeMusic : Const.volumeFx);
		source.Play();
	}

	void Update()
	{
		if (music && GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().volume = volume * Const.volumeMusic;
		}
	}
}
