/// <summary>
/// Sound and music volumes as the options set them: the same values as Const.volumeFx and
/// Const.volumeMusic.
/// </summary>
public class AudioManager
{
	public static AudioManager instance = new AudioManager();

	public float SFX_VOLUME
	{
		get { return Const.volumeFx; }
		set { Const.volumeFx = value; }
	}

	public float MUSIC_VOLUME
	{
		get { return Const.volumeMusic; }
		set { Const.volumeMusic = value; }
	}
}
