/*
 * Maps sound ids 1 to 4 to the four clips and plays them one-shot; other ids play nothing.
 */
using UnityEngine;

public class SoundManage : SoundBase
{
	
	public AudioClip HighScoreClip;
	public AudioClip BubbleClip;
	public AudioClip ShootClip;
	public AudioClip GameOverClip;
	
	public void PlaySound(int SoundId, float v, float wait)
	{
		switch (SoundId)
		{
		case 1:
			this.Play(this.HighScoreClip, v, wait, SoundId);
			break;
		case 2:
			this.Play(this.BubbleClip, v, wait, SoundId);
			break;
		case 3:
			this.Play(this.GameOverClip, v, wait, SoundId);
			break;
		case 4:
			this.Play(this.ShootClip, v, wait, SoundId);
			break;
		}
	}
	
	private void Play(AudioClip SoundClip, float v, float wait, int SoundId)
	{
		// A positive wait throttles by id, so PlaySound(2, 1f, 0.5f) twice within 0.5 s plays the
		// bubble clip once.
		if (wait > 0f)
		{
			if (CheckSoundById(SoundId, wait))
			{
				audio.PlayOneShot(SoundClip, v);
			}
		}
		else
		{
			audio.PlayOneShot(SoundClip, v);
		}
	}
}
