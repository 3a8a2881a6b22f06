/*
 * Owns the shared interface and player sounds (button click, dry fire, footsteps, pain and death),
 * each on an AudioSource added in Awake. Awake also passes each handler to Messenger.AddListener
 * under an event name, so other code can trigger these sounds by event name.
 * GangsterSoundController reads this component's footStepClips, painClips and dieClips, so those
 * Inspector fields supply both classes.
 */
using UnityEngine;

public class GUISoundController : MonoBehaviour {

	
	public AudioClip button;
	private AudioSource buttonAudio;
	private float buttonVolume=1.0f;
	
	public AudioClip dryFireClip;
	private AudioSource dryFireAudio;
	private float dryFireVolume=1.0f;
	
	public  AudioClip[] footStepClips;
	private AudioSource footStepAudio;

	private float footStepVolume=1.0f;

	public AudioClip painClips;
	private AudioSource painAudio;
	private float painVolume=1.0f;
	
	public AudioClip[] dieClips;
	private AudioSource dieAudio;
	private float dieVolume=1.0f;
	
	/// <summary>
	/// The current footstep clip index and the step direction (+1 or -1). Together they walk the
	/// clip array forward and back.
	/// </summary>
	private int index=0;
	private int st=1;
	void  Awake (){
		buttonAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		buttonAudio.loop = false;
		buttonAudio.playOnAwake = false;
		buttonAudio.clip = button;
		buttonAudio.volume=buttonVolume;
		Messenger.AddListener("buttonClick",buttonClick);
		
		dryFireAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		dryFireAudio.loop = false;
		dryFireAudio.playOnAwake = false;
		dryFireAudio.clip = dryFireClip;
		dryFireAudio.volume=dryFireVolume;
		Messenger.AddListener("dryFire",dryFire);
		
		footStepAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		footStepAudio.loop = false;
		footStepAudio.playOnAwake = false;
		// Reading element 0 here means footStepClips, and dieClips below, must each hold at least
		// one clip before Awake runs, or this line throws.
		footStepAudio.clip = footStepClips[0];
		footStepAudio.volume=footStepVolume;
		Messenger.AddListener("footStep",footStep);
		
		painAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		painAudio.loop = false;
		painAudio.playOnAwake = false;
		painAudio.clip = painClips;
		painAudio.volume=painVolume;
		Messenger.AddListener("pain",pain);
		
		dieAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		dieAudio.loop = false;
		dieAudio.playOnAwake = false;
		dieAudio.clip = dieClips[0];
		dieAudio.volume=dieVolume;
		Messenger.AddListener("PlayerdDie",PlayerdDie);
	}
	void  Update (){}
	
	
	public void  buttonClick (){
		if (!GameData.isSound)
			return;
		// Has no isPlaying check, so each click restarts the clip even if it is still playing.
		buttonAudio.Play();
}
	public void  dryFire (){
		if (!GameData.isSound)
			return;
		if(!dryFireAudio.isPlaying)
		dryFireAudio.Play();
	}
	
	
	public void  footStep (){
		if (!GameData.isSound)
			return;
		if(!footStepAudio.isPlaying)
		{
		footStepAudio.clip=footStepClips[index];
		footStepAudio.Play();
		// Bounces between indices 0 and 3. Starting at index 0, the order is 0, 1, 2, 3, 2, 1, 0,
		// 1 and so on, so footStepClips needs at least four entries.
		if(index>=3){
			st=-1;
			}else if(index<=0){
			st=1;
			}
		index+=st;
		}
	}

	public void  pain (){
		if (!GameData.isSound)
			return;
		if(!painAudio.isPlaying)
		painAudio.Play();
	}
	
	public void  PlayerdDie (){
		if (!GameData.isSound)
			return;
		if(!dieAudio.isPlaying)
		{
			// Random.Range with int arguments excludes the upper bound, so any index from 0 to
			// Length-1 can be chosen. This local variable shadows the footstep index field.
			int index=Random.Range(0,dieClips.Length);
			dieAudio.clip=dieClips[index];
			dieAudio.Play();
		}
	}
}
