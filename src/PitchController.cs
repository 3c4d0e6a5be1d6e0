using UnityEngine;

/// <summary>
/// m_basePitch is the pitch that this object's AudioSource plays at.
/// </summary>
public class PitchController : MonoBehaviour
{
	public float m_basePitch
	{
		get { return GetComponent<AudioSource>().pitch; }
		set { GetComponent<AudioSource>().pitch = value; }
	}
}
