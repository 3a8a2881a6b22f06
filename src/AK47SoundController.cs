/*
 * Gives a weapon object one AudioSource per clip (shot, magazine out, magazine in and bolt pull)
 * and exposes methods that play them on request. Every play method first checks the static
 * GameData.isSound flag and does nothing when sound is off. ClipSound starts a two-step reload: it
 * plays the magazine-out clip and uses Invoke to schedule ClipInSound 1.7 seconds later.
 * BoltpullSound is not part of that sequence.
 */
using UnityEngine;

public class AK47SoundController : MonoBehaviour {

	
	public AudioClip Ak47Shoot;
	private AudioSource Ak47ShootAudio;
	public AudioClip Ak47clipin;
	private AudioSource Ak47clipinAudio;
	public AudioClip Ak47clipout;
	private AudioSource Ak47clipoutAudio;
	public AudioClip Ak47boltpull;
	private AudioSource Ak47boltpullAudio;
	
	private float Ak47ShootVolume=1.0f;
	private float Ak47clipinVolume=1.0f;
	private float Ak47clipoutVolume=1.0f;
	private float Ak47boltpullVolume=1.0f;
	/// <summary>
	/// Each public clip is copied into its own source once here, so assigning a different clip to
	/// the public field afterwards does not change what plays.
	/// </summary>
	void  Awake (){
		Ak47ShootAudio = gameObject.AddComponent("AudioSource")as AudioSource;
		Ak47ShootAudio.loop = false;
		Ak47ShootAudio.playOnAwake = false;
		Ak47ShootAudio.clip = Ak47Shoot;
		Ak47ShootAudio.volume = Ak47ShootVolume;
		
		Ak47clipinAudio= gameObject.AddComponent("AudioSource")as AudioSource;
		Ak47clipinAudio.loop = false;
		Ak47clipinAudio.playOnAwake = false;
		Ak47clipinAudio.clip = Ak47clipin;
		Ak47clipinAudio.volume = Ak47clipinVolume;
		
		Ak47clipoutAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		Ak47clipoutAudio.loop = false;
		Ak47clipoutAudio.playOnAwake = false;
		Ak47clipoutAudio.clip = Ak47clipout;
		Ak47clipoutAudio.volume = Ak47clipoutVolume;
		
		Ak47boltpullAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		Ak47boltpullAudio.loop = false;
		Ak47boltpullAudio.playOnAwake = false;
		Ak47boltpullAudio.clip = Ak47boltpull;
		Ak47boltpullAudio.volume = Ak47boltpullVolume;
	}
	void  Update (){
		

	}
	
	
	public void  ShootSound (){
		if (!GameData.isSound)
			return;
		// Retriggers the shot only when it is idle or more than 0.11 s into the clip, so calls
		// made every frame during automatic fire restart it at most about nine times a second. A
		// call 0.05 s in is ignored, and a call at 0.12 s restarts the clip from the beginning.
		if(!Ak47ShootAudio.isPlaying||Ak47ShootAudio.time>0.11)
		Ak47ShootAudio.Play();
}
	public void  ClipSound (){
		if (!GameData.isSound)
			return;
		// While the magazine-out clip is still playing, nothing plays and ClipInSound is not
		// scheduled, so a repeated ClipSound during that time does not stack a second sequence.
		if(!Ak47clipoutAudio.isPlaying)
		{
			Ak47clipoutAudio.Play();
			Invoke("ClipInSound",1.7f);
		}
	}
	public void  ClipInSound (){
		if (!GameData.isSound)
			return;
		if(!Ak47clipinAudio.isPlaying)
		Ak47clipinAudio.Play();
	}
	public void  BoltpullSound (){
		if (!GameData.isSound)
			return;
		if(!Ak47boltpullAudio.isPlaying)
		Ak47boltpullAudio.Play();

	}
	
}
