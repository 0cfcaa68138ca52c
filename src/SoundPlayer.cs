/*
 * Wraps an AudioSource with two clips: callers pick a clip, optionally set or reset the volume,
 * then call PlaySound.
 */
using UnityEngine;

[System.Serializable]
public class SoundPlayer : MonoBehaviour
{

	public AudioClip mySound;
	public AudioClip mySound2;
	
	public AudioSource myAudioSource;
	
	public float myPitch;
	public float myVolume;
	public float originalVolume;
	
	void Awake () {
		myAudioSource.clip = mySound;
		// A pitch or volume left at zero becomes 1, and the resulting volume is kept for
		// ResetVolume.
		if ( myPitch == 0 ) myPitch = 1;
		if ( myVolume == 0 ) myVolume = 1;
		myAudioSource.pitch = myPitch;
		myAudioSource.volume = myVolume;
		originalVolume = myVolume;
	}
	
	public void PlaySound()
	{
		// Stopping first makes a clip that is already playing start over.
		myAudioSource.Stop();
		myAudioSource.Play();
	}
	
	public void SetClip1()
	{
		myAudioSource.clip = mySound;
	}
	
	public void SetClip2()
	{
		myAudioSource.clip = mySound2;
	}
	
	public void ResetVolume ()
	{
		myAudioSource.volume = originalVolume;
	}
	
	public void SetVolume(float i)
	{
		myAudioSource.volume = i;
	}
}
