/*
 * Plays a weapon's shot, shell-insert and bolt-pull sounds, each from an AudioSource that Awake
 * adds to this object. Unlike the magazine weapons, it chains no delayed calls, so callers trigger
 * InsertshellSound and BoltpullSound themselves. GameData.isSound gates every sound.
 */
using UnityEngine;

public class M3SoundController : MonoBehaviour {

	
	public AudioClip Shoot;
	private AudioSource ShootAudio;
	public AudioClip insertshell;
	private AudioSource insertshellAudio;
	public AudioClip boltpull;
	private AudioSource boltpullAudio;
	
	private float ShootVolume=1.0f;
	private float insertshellVolume=1.0f;
	private float boltpullVolume=1.0f;
	void  Awake (){
		ShootAudio = gameObject.AddComponent("AudioSource")as AudioSource;
		ShootAudio.loop = false;
		ShootAudio.playOnAwake = false;
		ShootAudio.clip = Shoot;
		ShootAudio.volume = ShootVolume;
		
		insertshellAudio= gameObject.AddComponent("AudioSource")as AudioSource;
		insertshellAudio.loop = false;
		insertshellAudio.playOnAwake = false;
		insertshellAudio.clip = insertshell;
		insertshellAudio.volume = insertshellVolume;
		
		boltpullAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		boltpullAudio.loop = false;
		boltpullAudio.playOnAwake = false;
		boltpullAudio.clip = boltpull;
		boltpullAudio.volume = boltpullVolume;
	}
	void  Update (){
		

	}
	
	
	public void  ShootSound (){
		if (!GameData.isSound)
			return;
		// Restarts the shot when it is idle or once playback passes Player.ShootingInterval
		// seconds.
		if(!ShootAudio.isPlaying||ShootAudio.time>Player.ShootingInterval)
		ShootAudio.Play();
}
	public void  ClipSound (){}

	public void  InsertshellSound (){
		if (!GameData.isSound)
			return;
		// A call made while a shell clip is still playing is dropped rather than queued, so rapid
		// inserts can play fewer sounds than were requested.
		if(!insertshellAudio.isPlaying)
		insertshellAudio.Play();
	}
	public void  BoltpullSound (){
		if (!GameData.isSound)
			return;
		if(!boltpullAudio.isPlaying)
		boltpullAudio.Play();

	}
	
}
