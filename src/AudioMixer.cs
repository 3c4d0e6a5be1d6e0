using UnityEngine;

/// <summary>
/// Plays a UI clip by name through the AudioSourceController that holds it.
/// </summary>
public class AudioMixer
{
	public static void Play(string clipName)
	{
		foreach (AudioSourceController controller in Object.FindObjectsOfType(typeof(AudioSourceController)))
		{
			for (int i = 0; i < controller.clips.Length; i++)
			{
				if (controller.clips[i] != null && controller.clips[i].name == clipName)
				{
					controller.PlayAudio(i);
					return;
				}
			}
		}
	}
}
