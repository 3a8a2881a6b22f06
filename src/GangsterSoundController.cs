/*
 * Plays footstep, pain and death sounds for a character, using the clips of the GUISoundController
 * on the object named GameCS instead of its own Inspector fields. It keeps its own AudioSources
 * and footstep position, so several characters can step independently of each other. It registers
 * no Messenger listeners, so other code must call its methods directly.
 */
using UnityEngine;

public class GangsterSoundController : MonoBehaviour {

	
	private AudioClip[] footStepClips;
	private AudioSource footStepAudio;
	private float footStepVolume=1.0f;
	
	private AudioClip painClips;
	private AudioSource painAudio;
	private float painVolume=1.0f;
	
	private AudioClip[] dieClips;
	private AudioSource dieAudio;
	private float dieVolume=1.0f;
	
	private int index=0;
	private int st=1;
	
	private float steptime=0.0f;
	void  Awake (){
		// Awake throws here if no object named GameCS with a GUISoundController can be found. The
		// borrowed arrays must also meet that class's size rules: at least one die clip and at
		// least four footstep clips.
		GUISoundController guisound= GameObject.Find("GameCS").GetComponent<GUISoundController>();
		footStepClips=guisound.footStepClips;
		painClips=guisound.painClips;
		dieClips= guisound.dieClips;
		
		footStepAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		footStepAudio.loop = false;
		footStepAudio.playOnAwake = false;
		footStepAudio.clip = footStepClips[0];
		footStepAudio.volume=footStepVolume;
		
		painAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		painAudio.loop = false;
		painAudio.playOnAwake = false;
		painAudio.clip = painClips;
		painAudio.volume=painVolume;
		
		dieAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		dieAudio.loop = false;
		dieAudio.playOnAwake = false;
		dieAudio.clip = dieClips[0];
		dieAudio.volume=dieVolume;
		
	}
	void  Update (){}
	
	
	public void  footStep (){
		if (!GameData.isSound)
			return;
			
		// A new step must wait for the previous clip to end and for 0.35 s to pass since the last
		// step started. After a step at 1.0 s, a call at 1.2 s is ignored and a call at 1.36 s
		// plays.
		if(!footStepAudio.isPlaying&&Time.time-steptime>0.35f)
		{
		footStepAudio.clip=footStepClips[index];
		footStepAudio.Play();
		if(index>=3){
			st=-1;
			}else if(index<=0){
			st=1;
			}
		index+=st;
		steptime=Time.time;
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
			int index=Random.Range(0,dieClips.Length);
			dieAudio.clip=dieClips[index];
			dieAudio.Play();
		}
	}
}
