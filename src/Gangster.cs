/*
 * Drives one enemy: it chases the player with a NavMeshAgent, shoots in one of four randomly drawn
 * styles once it has a clear line to the player, reloads, takes damage and dies. A static counter
 * shared by all instances, capped by FindingOrFightingGCount that GangstersManager sets, limits
 * how many leave the WAITING state. Actions and animations are requested by SendMessage names,
 * some of which GangsterAnim handles. After a reload animation, GangsterAnim calls
 * setGangsterShoot to resume fire. Each instance keeps its own copied marker GUITexture,
 * positioned every frame from its world x and z.
 */
using UnityEngine;

public class Gangster : MonoBehaviour {
	private NavMeshAgent agent;
	public Transform target;
    public Transform towardPlayer;
	private CharacterController cc;
	
	private float runSpeed=3.5f;
	private float walkSpeed=1.75f;
	
	private Vector3 runOrWalkDirection=Vector3.forward;
	private bool bTowardPlayer=true;
	
	public GameObject smdObj;
	
    
    private GangsterState gangsterState;
    private ShootState shootState=ShootState.NONE;

	
	/// <summary>
	/// Shared by all gangsters. curFindingOrFightingGCount counts those pursuing or fighting, and
	/// NextAction promotes a WAITING one only while that count is below FindingOrFightingGCount.
	/// </summary>
	public static int FindingOrFightingGCount=0;
	/// <summary>
	/// Bounds passed to the int Random.Range in GangstersManager, so the cap is 3 to 10.
	/// </summary>
	public static int[] MinMaxFindingOrFightingGCount=new int[]{3,11};
	public static int curFindingOrFightingGCount=0;
	
	public AudioClip Ak47Shoot;
	private AudioSource Ak47ShootAudio;
	private float Ak47ShootVolume=0.5f;
	
	public Transform fireEffectPos;
	public ParticleSystem fireEffectParticleSystem;
	
	private float runOrWalkTime;
	private float startRunOrWalkTime;
	private static float[] MinMaxRunOrWalkTime=new float[]{2.0f,6.0f};
	private Quaternion targetRotation;
	
	private float gAndPDistance;
	private float beginShootTime;
	
	/// <summary>
	/// Distance the run and walk shooting styles keep from the target; redrawn as 2 to 9 whenever
	/// one of them is picked.
	/// </summary>
	private float gAndPlayerDistance=10.0f;

	
	private float lifeValue;
	public GameObject leiDaDianObj;
	private GUITexture leiDaGUITexture;
	/// <summary>
	/// Rounds left before a reload; refilled to 15 to 30 by setGangsterShoot.
	/// </summary>
	private int bullets=25;
	private RaycastHit hit;
	
	/// <summary>
	/// Cleared when the magazine empties and set again by setGangsterShoot. While false, Update
	/// stops right after gravity.
	/// </summary>
	private bool enableShoot=true;
	private bool bAlive=true;
	private bool bFindPlayer;
	private float intervalShootingTime;
	
	
	public void NextAction(){
		if(curFindingOrFightingGCount<FindingOrFightingGCount && gangsterState==GangsterState.WAITING){
			gangsterState=GangsterState.FINDINGPLAYER;
		    curFindingOrFightingGCount++;
        }
	}
	
	/// <summary>
	/// Called when a reload animation ends. With no target it only tries to find _Player and
	/// returns, leaving enableShoot as it was. Otherwise it refills the magazine and stops the
	/// agent, and with about 70% chance clears shootState so a new style is drawn.
	/// </summary>
	public void setGangsterShoot(bool b){
		
		if(!target){
			GameObject go=GameObject.Find("_Player");
			if(go){
				target = go.transform;
			}
			return;
		}
		enableShoot=b;
        bullets=Random.Range(15,31);
        agent.SetDestination(target.position);
        agent.Stop();
		if(Random.value>0.3f)
		    shootState=ShootState.NONE;
	}
	
	
	
	void Start () {
		agent=GetComponent<NavMeshAgent>();
		target=GameObject.Find("_Player").transform;
        towardPlayer = GameObject.Find("towardto").transform;
		cc = GetComponent<CharacterController> ();
		
		int rs=Random.Range(0,3);
		switch(rs){
			case 0:
			    smdObj.renderer.material.mainTexture=Resources.Load("gangster") as Texture;
				break;
			case 1:
				smdObj.renderer.material.mainTexture=Resources.Load("gangster1") as Texture;
			    break;
			case 2:
				smdObj.renderer.material.mainTexture=Resources.Load("gangster2") as Texture;
			    break;
		}
		
		lifeValue=100;	
		
		// The prefab reference is replaced by the copy, so Destroy(leiDaDianObj) later removes
		// only this gangster's marker.
		leiDaDianObj=Instantiate(leiDaDianObj) as GameObject;
		leiDaGUITexture=leiDaDianObj.GetComponent<GUITexture>();
		Rect rect=leiDaGUITexture.pixelInset;
		rect.width*=AdjustGui.xScale;
		rect.height*=AdjustGui.xScale;
		leiDaGUITexture.pixelInset=rect;
	}
	
	
	
	/// <summary>
	/// Maps world position to the marker's pixelInset. With xs = 2.464 and a 1600-pixel screen, x =
	/// 10 gives rect.x = -24.64 - 800 = -824.64. For rect.y, z is scaled by ys and added to half
	/// the screen height.
	/// </summary>
	void showLeiDaDian(){
		Rect rect=leiDaGUITexture.pixelInset;
		rect.x=-transform.position.x*GameData.xs-Screen.width*0.5f;
		rect.y=Screen.height*0.5f-(-transform.position.z)*GameData.ys;
		leiDaGUITexture.pixelInset=rect;
	}
	
	/// <summary>
	/// Called every frame of shooting. The sound message goes out on each call, but a round is
	/// fired at most once per 0.22 s, since beginShootTime only moves when a round is fired.
	/// </summary>
	public void AkShoot(){
		
		SendMessage("ShootSound");
		if(Time.time-beginShootTime>0.22){
            
			fireEffectParticleSystem.transform.position=fireEffectPos.position;
			fireEffectParticleSystem.transform.rotation=fireEffectPos.rotation;
			fireEffectParticleSystem.Play();
			
			bullets--;
			
			// A shot hits when a draw over 0 to 1.3 falls below terroristsIntelligent, so the
			// default 0.5 hits about 38% of rounds.
			if(Random.Range(0.0f,1.3f)<GameData.terroristsIntelligent && GameData.playerWin !=-1 ){
				target.SendMessage("ApplyDamage");
			}
            // On an empty magazine fire stops. About 60% of the time the gangster runs to a point
            // offset by -10 to 9 units in x and z while reloading; otherwise it reloads in place,
            // crouched if it was crouch-shooting.
            if(bullets==0){
                enableShoot = false;
                if (Random.value > 0.4)
                {
                    float x = Random.Range(-10 , 10);
                    float z = Random.Range(-10 , 10);
                    agent.SetDestination(new Vector3(transform.position.x+x, 20, transform.position.z+z));
                    SendMessage("runreload");
                }
                else if (shootState == ShootState.CROUCHSHOOT)
                {
                    SendMessage("crouch_reload");
                }
                else
                {
                 
                    SendMessage("ref_reload");
                }
                SendMessage("ClipSound");
			}
            beginShootTime = Time.time;
		}
	}
	
	/// <summary>
	/// Target selection, marker, promotion and gravity run for every live gangster. Shooting runs
	/// only when firing is enabled and the state is not WAITING. The line-of-sight test at the end
	/// sets the state acted on next frame.
	/// </summary>
	void Update () {
        if (!bAlive) { return; }
        // With playerWin at -1 the target becomes a random PlayerPos object, redrawn whenever the
        // gangster gets within 2 units, so gangsters roam between those points.
        if (GameData.playerWin == -1)
        {
            if (!target)
            {
                GameObject[] targets = GameObject.FindGameObjectsWithTag("PlayerPos");
                GameObject go = targets[Random.Range(0, targets.Length)];
                target = go.transform;
            }
            else{
			     if (Vector3.Distance(transform.position, target.position) < 2f)
                {
                    GameObject[] targets = GameObject.FindGameObjectsWithTag("PlayerPos");
                    GameObject go = targets[Random.Range(0, targets.Length)];
                    target = go.transform;
			     }
            }
		}
		if(!target){
			GameObject go=GameObject.Find("_Player");
			if(go){
				target = go.transform;
			}
			return;
		}
        
        if (!towardPlayer) {
            towardPlayer = GameObject.Find("towardto").transform;
        }
        
		showLeiDaDian();
		NextAction();

		if(!cc.isGrounded)
		    cc.Move(Vector3.down * 4 * Time.deltaTime);
		if(!enableShoot) return;
		
		if(gangsterState==GangsterState.WAITING){
			return;
		}
		if(gangsterState==GangsterState.FINDINGPLAYER){
			agent.SetDestination(target.position);
			SendMessage("run");
			SendMessage("footStep");
		}
	    if(gangsterState==GangsterState.FIGHTING){
            
		    agent.Stop();
            if(shootState==ShootState.NONE){
				// Draws one of the enum's values 1 to 4; only the run and walk styles also pick a
				// stand-off distance.
				shootState=(ShootState)Random.Range(1,5);
				if(shootState==ShootState.RUNSHOOT || shootState==ShootState.WALKSHOOT){
					gAndPlayerDistance=Random.Range(2,10);
				}
			}
			
            gAndPDistance=Vector3.Distance(transform.position,target.position);
			
			switch(shootState){
				case ShootState.REFSHOOT:
					if(!TowardPlayer()){
					    SendMessage("ref_shoot");
				        AkShoot();
					}
					break;
				case ShootState.CROUCHSHOOT:
					if(!TowardPlayer()){
					    SendMessage("crouch_shoot");
				        AkShoot();
					}
					break;
				case ShootState.RUNSHOOT:
					// Moves along runOrWalkDirection relative to its facing until within
					// gAndPlayerDistance, then redraws the style from values 1 and 2.
					if(gAndPDistance>gAndPlayerDistance){
						
						if(!TowardPlayer()){
							SendMessage("runshoot");
							SendMessage("footStep");
							AkShoot();
						}
						Vector3 ws=(transform.TransformDirection(runOrWalkDirection));

	                    cc.Move(ws *Time.deltaTime*runSpeed);
						
					}else{
						shootState=(ShootState)Random.Range(1,3);
					}
					break;
				case ShootState.WALKSHOOT:
					if(gAndPDistance>gAndPlayerDistance){
						if(!TowardPlayer()){
							SendMessage("walkshoot");
							SendMessage("footStep");
							AkShoot();
						}
						Vector3 ws=(transform.TransformDirection(runOrWalkDirection));

	                    cc.Move(ws *Time.deltaTime*walkSpeed);
					}else{
						shootState=(ShootState)Random.Range(1,3);
					}
					break;
			}
			
	    }
		
		// Only a first hit on the object named _Player counts as sight. Any blocker, or no hit at
		// all, sends the gangster back to chasing with its style cleared.
		if (Physics.Linecast (transform.position, target.position, out hit)) {
            if (hit.collider.gameObject.name=="_Player") {
                gangsterState = GangsterState.FIGHTING;
            }
            else
            {
                gangsterState = GangsterState.FINDINGPLAYER;
                shootState = ShootState.NONE;
            }
		}
		else
		{
		    gangsterState=GangsterState.FINDINGPLAYER;
			shootState=ShootState.NONE;
		}
        
		
	}
	
	/// <summary>
	/// A runOrWalkTime of zero means no move is active. It then draws a 2 to 6 s duration and
	/// either sets a forward or back direction or turns 90 degrees. Once the duration passes, it is
	/// reset to zero for the next draw.
	/// </summary>
	void runOrWalk(){
		if(runOrWalkTime==0){
			runOrWalkTime=Random.Range(MinMaxRunOrWalkTime[0],MinMaxRunOrWalkTime[1]);
			startRunOrWalkTime=Time.time;
			int rs=Random.Range(0,4);
			switch(rs){
				case 0:
				    bTowardPlayer=true;	
				    runOrWalkDirection=Vector3.back;
				    break;
				case 1:
				    bTowardPlayer=true;	
				    runOrWalkDirection=Vector3.forward;
				    break;
				case 2:
				    bTowardPlayer=false;	
				    transform.Rotate(0,90,0);
				    break; 
				case 3:
				    bTowardPlayer=false;	
				    transform.Rotate(0,-90,0);
				    break;
				default:
				    bTowardPlayer=true;	
				    runOrWalkDirection=Vector3.forward;
				    break;    			
			}
		}
		if(Time.time-startRunOrWalkTime>runOrWalkTime){
			runOrWalkTime=0;
		}
	}
	
	
	/// <summary>
	/// Turns a step toward the towardto object and returns true while that step changed the yaw by
	/// more than 0.01 degrees, which blocks the caller's shot. Even while turning it returns false
	/// once every 0.8 s, so the gangster fires now and then mid-turn.
	/// </summary>
	bool TowardPlayer(){
        
        if (!towardPlayer) {
            towardPlayer = GameObject.Find("towardto").transform;
        }
		targetRotation=Quaternion.LookRotation(towardPlayer.position-transform.position,Vector3.up);
		
		Vector3 eulerAngle1=transform.rotation.eulerAngles;
		transform.rotation=Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime*5);
		Vector3 eulerAngle2=transform.rotation.eulerAngles;
		eulerAngle1-=eulerAngle2;
        
		if(Mathf.Abs(eulerAngle1.y)>0.01f)
		{
			if(Time.time-intervalShootingTime>0.8f){
				intervalShootingTime=Time.time;
				return false;
			}
			return true;
		}
		return false;
	}
	
	void Death(int i){
		switch(i){
			case 0 :
				animation.CrossFade("leftdown");
			    break;
			case 1 :
				animation.CrossFade("rightdown");
			    break;
			case 2 :
				animation.CrossFade("forwarddown");
			    break;
			case 3 :
				animation.CrossFade("backdown");
			    break;
			case 4 :
				animation.CrossFade("death1");
			    break;
			case 5 :
				animation.CrossFade("death2");
			    break;
			case 6 :
				animation.CrossFade("death3");
			    break;
				
		}
	}
	
	/// <summary>
	/// A hit also wakes a WAITING gangster and counts it as pursuing, even past the cap.
	/// </summary>
	void ApplyDamage(){
        if (!bAlive) { return; }
        lifeValue -= GameData.gunsAttackPower[GameData.curSelectedGun];
		if (gangsterState == GangsterState.WAITING)
        {
            gangsterState = GangsterState.FINDINGPLAYER;
            curFindingOrFightingGCount++;
        }
		SendMessage("pain");
		if(lifeValue<=0){
			SendMessage("PlayerdDie");
			GameData.saveCoinCount(GameData.coinCount+GameData.killGCoins);
            curFindingOrFightingGCount--;
			
			// This gangster still carries the Gangsters tag here, since the tag is changed below,
			// so a count of 1 means it was the last one.
			GameObject[] gs=GameObject.FindGameObjectsWithTag("Gangsters");
			if(gs.Length==1){
				Messenger.Broadcast("PassLevel");
				GameData.playerWin=1;
			}
			
            bAlive = false;
			cc.collider.enabled = false;
			Death(Random.Range(0, 7));
			tag="GangstersDeath";
			Destroy(leiDaDianObj);
		}
	}
	
	void OnDestroy(){
		if(leiDaDianObj){
			Destroy(leiDaDianObj);
		}
	}
}
