using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Mutes all Audio Mixers and Snapshots. Used mostly for event's in control panel visibility
/// </summary>
public class DisableMusicAndSound : MonoBehaviour
{
	public AudioMixerSnapshot muted;
	public AudioMixerSnapshot normal;
	private bool _mute = false;
	public float duration = 0.01f;

	/// <summary>
	/// Mutes all audio depending on the bool. Changes sound transition.
	/// </summary>
	public void muteSound()
	{
		// Each call toggles the state. The first call mutes, since _mute starts false.
		if(!_mute)
		{
			muted.TransitionTo(duration);
			_mute = true;
		}
		else
		{
			// Unmuting is four times faster: a duration of 0.01 gives 0.0025 s.
			normal.TransitionTo(duration / 4);
			_mute = false;
		}
	}
}
