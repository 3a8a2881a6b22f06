/*
 * Runs a touch-screen first-person shooter player. Update reads touches or the mouse into GameData
 * press positions, then moves the CharacterController by keys (off Android) or the joystick (on
 * Android). It also handles the fire, squat, upright, jump and reload buttons and fires rays from
 * the screen point at the arm texture's centre. initPlay, triggered by the "initPlay" message,
 * must run before Update, which depends on the controller, buttons and textures it finds. Firing
 * is gated by enableShoot. ReloadGun clears it, and the GunAnim setShoot message restores it and
 * refills the clip. Ammo, game state and touch data live in GameData statics.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	/// <summary>
	/// Minimum seconds between shots, checked in shoot, doShoot and doShootM3.
	/// </summary>
	public static float ShootingInterval = .2f;
	private float normalMoveSpeed = 5f;
	private float squatMoveSpeed = 2.5f;
	private float moveSpeed = 5f;
	private float rotateValue = 10f;
	private float stepD = 0.04f;
	public GameObject[] armGuiTextureObjs;
	/// <summary>
	/// These are static so the arm textures and buttons are created or found only once. initPlay
	/// fills them only while they are null.
	/// </summary>
	private static GUITexture armGuiTextures0;
	private static GUITexture armGuiTextures1;
	
	public Transform shootPos;
	private Quaternion lowerBodyDeltaRotation;
	private Quaternion qq;
	private CharacterController cc;
	private float beginShootTime;
	private float beginFootStepTime;
	
	private float beginDoJump;
	private float moveArmDistance;
	
	private RaycastHit hit;
	public static float lifeValue = 100f;
	
	private static Joystick leftJoystick;
	private static GUITexture fireButton;
	private static GUITexture jumpButton;
	private static GUITexture uprightButton;
	private static GUITexture squatButton;
	private static GUITexture reloadButton;
	
	private Vector3 rotateVec3;
	
	public GameObject fireEffect;
	private ParticleSystem fireEffectParticleSystem;
	
	public GameObject hitWallEffect;
	public GameObject bleedEffect;
	
	private float ccHeight;
	public GameObject playerController;
	public GameObject gunObject;
	
	/// <summary>
	/// Stays false until a GunAnim draw or reload clip ends and setShoot(true) arrives.
	/// </summary>
	private bool enableShoot = false;
	
	// 拿在手里准备
	private bool bDraw = true;
	private bool bPressed = false;
	/// <summary>
	/// Time of the latest touch or click. shoot treats a press held longer than 0.2 s as automatic
	/// fire.
	/// </summary>
	private float bPressedTime = 0;
	
	/// <summary>
	/// Set while a reload animation runs. setShoot uses it to refill ammo once.
	/// </summary>
	private bool bReload = false;
	private bool bJump = false;
	private bool bSquat = false;
	
	public LayerMask layerMask;

	private Vector3 armVec3;
	
	void Awake() {
		
		Messenger.AddListener("initPlay", initPlay);
		fireEffectParticleSystem = fireEffect.GetComponent<ParticleSystem>();
	}
	
	/// <summary>
	/// Converts an inset laid out for a 240-pixel-high reference to the current screen. For
	/// example, with both scale factors at 1, y 10, height 20 and Screen.height 480, y becomes
	/// 240-10-20=210 and then 240-210-20=10. Width and height grow, and are truncated to whole
	/// pixels, only when xScale exceeds 1.
	/// </summary>
	private void AdjustGuiTexture(GUITexture guiTexture) {
		Rect guiRect = guiTexture.pixelInset;

		guiRect.y = (240f - guiRect.y - guiRect.height) * AdjustGui.yScale  ;
		guiRect.x *= AdjustGui.xScale;
		if( AdjustGui.xScale > 1.0 ) {
			guiRect.width *= AdjustGui.xScale;
			guiRect.height *= AdjustGui.xScale;
			guiRect.width = (int)guiRect.width;
			guiRect.height = (int)guiRect.height;
		}

		guiRect.y = Screen.height * 0.5f - guiRect.y - guiRect.height;
		
		guiTexture.pixelInset = guiRect;
	}
	
	public void initPlay () {		
		// 生成屏幕枪图片
		if( !armGuiTextures0 ) {
			armGuiTextureObjs[0] = (GameObject)Instantiate(armGuiTextureObjs[0]);
			armGuiTextures0 = armGuiTextureObjs[0].GetComponent<GUITexture>();
			AdjustGuiTexture(armGuiTextures0);
		}
		
		if( !armGuiTextures1 ) {
			armGuiTextureObjs[1] = (GameObject)Instantiate(armGuiTextureObjs[1]);
			armGuiTextures1 = armGuiTextureObjs[1].GetComponent<GUITexture>();
			AdjustGuiTexture(armGuiTextures1);
		}

		// This is the centre of the first arm texture's inset. doShoot and doShootM3 use it as the
		// screen point their rays pass through.
		armVec3 = new Vector3(armGuiTextures0.pixelInset.x + armGuiTextures0.pixelInset.width/2.0f, armGuiTextures0.pixelInset.y + armGuiTextures0.pixelInset.height/2.0f, 0f);
		
		cc = GetComponent( typeof(CharacterController) ) as CharacterController;	

		// This is the height of playerController above this object. Standing up from a squat uses
		// it to restore the view height.
		ccHeight =  playerController.transform.position.y - cc.transform.position.y;
		
		if( !leftJoystick ) {		
			leftJoystick = GameObject.Find("LeftJoystick").GetComponent(typeof(Joystick)) as Joystick;
		}

		if( !fireButton ) {		
			fireButton = GameObject.Find("FireButton").GetComponent(typeof(GUITexture)) as GUITexture;
		}
		
		if( !jumpButton ) {		
			jumpButton = GameObject.Find("jump").GetComponent(typeof(GUITexture)) as GUITexture;
		}
		
		if( !uprightButton ) {		
			uprightButton = GameObject.Find("upright").GetComponent(typeof(GUITexture)) as GUITexture;
			// Only one of squat and upright is shown at a time, starting in the standing state.
			uprightButton.gameObject.SetActiveRecursively(false);
		}
		
		if( !squatButton ) {		
			squatButton = GameObject.Find("squat").GetComponent(typeof(GUITexture)) as GUITexture;
		}
		
		if( !reloadButton ) {
			reloadButton = GameObject.Find("Reload").GetComponent(typeof(GUITexture)) as GUITexture;
		}
		
		enableShoot = false;
		bDraw = true;
	}
	
	/// <summary>
	/// When a reload is pending, the current gun's rounds refill to a full clip and one spare clip
	/// is used. For example, with 30 per clip and 3 clips, it ends with 30 rounds and 2 clips.
	/// </summary>
	public void setShoot(bool b) {
		enableShoot = b;
		if( bReload ) {
			GameData.gunBullets[GameData.curSelectedGun] = GameData.gunsBulletsPerClip[GameData.curSelectedGun];
			
			GameData.saveGunBulletsClip(GameData.curSelectedGun, GameData.gunsBulletsClip[GameData.curSelectedGun] - 1);
			bReload = false;
		}
		
	}
	
	/// <summary>
	/// Setting playerWin to -1 makes Update stop after applying gravity, so no further input is
	/// handled.
	/// </summary>
	public void PlayerDie() {
		lifeValue = 0;
		Messenger<int>.Broadcast("switchWeapon", (int)GUNS.NULL);
		Messenger.Broadcast("failLevel");
		GameData.playerWin = -1;
	}
	
	void Update () {
		// Began records the press position and time. Ended clears the down position to (0,0).
		for(int i = 0; i < Input.touchCount; i++) {
			Touch curTouch = Input.GetTouch(i);
			if( curTouch.phase == TouchPhase.Began ) {
				GameData.touchDownPosition = curTouch.position;
				bPressed = true; 
				bPressedTime = Time.time;
			}
			else if( curTouch.phase == TouchPhase.Ended ) {
				GameData.touchDownPosition.x = GameData.touchDownPosition.y = 0.0f;
				GameData.touchUpPosition = curTouch.position;
			}
			
		}
		
		// The mouse mirrors the touch handling so the left button acts like a touch.
		if( Input.GetMouseButtonDown(0) ) {
			GameData.touchDownPosition = Input.mousePosition;
			bPressed = true; 
			bPressedTime = Time.time;
		}
		else if( Input.GetMouseButtonUp(0) ) {
			GameData.touchDownPosition.x = GameData.touchDownPosition.y = 0.0f;
			GameData.touchUpPosition = Input.mousePosition;
		}
		
		if( GameData.gameState != GameState.GAMEPLAY ) {
			return;			
		}
		
		// Leaving the level past its negative x or z edge kills the player, but only while the
		// level is undecided (playerWin 0).
		if( transform.position.x < -GameData.xWidth || transform.position.z < -GameData.yHeight) {
			if( GameData.playerWin == 0) 
				PlayerDie();
		}
		
		// Gravity is applied even after death, at a fixed 5.1 units per second while airborne.
		if( !cc.isGrounded ) {
			cc.Move( Vector3.down * (5f + 0.1f) * Time.deltaTime);
		}
		
		if( GameData.playerWin == -1 ) {
			return;
		}
	
		showArm();
		
		// The first gameplay frame after initPlay plays the draw animation, whose end enables
		// shooting.
		if( bDraw ) {
			BroadcastMessage("draw");		
			bDraw = false;
		}
		
		if( Application.platform != RuntimePlatform.Android ) {
		
			if( Input.GetKey("z") ) {
				shoot();
			}
	
			// Only one direction moves per frame, checked in the order forward, back, left, right.
			// With no key held, the gun bob resets.
			if( Input.GetKey("w") ) {
				Vector3 moveDirection = playerController.transform.TransformDirection(Vector3.forward);
				cc.Move(moveDirection * Time.deltaTime * moveSpeed);
				PlayFootStepSounds();
			}
			else if( Input.GetKey("s") ) {
				Vector3 moveDirection = playerController.transform.TransformDirection(Vector3.back);
				cc.Move(moveDirection * Time.deltaTime * moveSpeed);
				PlayFootStepSounds();
			}
			else if( Input.GetKey("a") ) {
				Vector3 moveDirection = playerController.transform.TransformDirection(Vector3.left);
				cc.Move(moveDirection * Time.deltaTime * moveSpeed);
				PlayFootStepSounds();
			}
			else if( Input.GetKey("d") ) {
				Vector3 moveDirection = playerController.transform.TransformDirection(Vector3.right);
				cc.Move(moveDirection * Time.deltaTime * moveSpeed);
				PlayFootStepSounds();
			}
			else {
				huiFuMoveGuns();
			}
		}
		else {
			// The joystick axes must pass ±0.5. The y axis is checked before the x axis, so
			// diagonals move forward or back.
			Vector2 joystickPosition = leftJoystick.position;
			if( joystickPosition.y > 0.5f ) {
				Vector3 moveDirection = playerController.transform.TransformDirection(Vector3.forward);
				cc.Move(moveDirection * Time.deltaTime * moveSpeed);
				PlayFootStepSounds();
			}
			else if( joystickPosition.y < -0.5 ) {
				Vector3 moveDirection = playerController.transform.TransformDirection(Vector3.back);
				cc.Move(moveDirection * Time.deltaTime * moveSpeed);
				PlayFootStepSounds();
			}
			else if( joystickPosition.x > 0.5 ) {
				Vector3 moveDirection = playerController.transform.TransformDirection(Vector3.right);
				cc.Move(moveDirection * Time.deltaTime * moveSpeed);
				PlayFootStepSounds();
			}
			else if( joystickPosition.x < -0.5 ) {
				Vector3 moveDirection = playerController.transform.TransformDirection(Vector3.left);
				cc.Move(moveDirection * Time.deltaTime * moveSpeed);
				PlayFootStepSounds();
			}
			else
				huiFuMoveGuns();
			
		}
		
		
		if( fireButton.HitTest( GameData.touchDownPosition ) ) {
			// The Desert Eagle fires once per press, because bPressed is consumed here. Other guns
			// fire for as long as the button is held.
			if( GameData.curSelectedGun == (int)GUNS.DESERTEAGLE ) {
				if( bPressed ) {
					bPressed = false;
					shoot();
				}
			}
			else {
				shoot();
			}
		}
		
		GameData.hitGuiTexture(fireButton);
		
		// This else-if chain handles at most one of squat, upright, jump or reload per frame.
		// Squatting lowers the view by 0.7 and halves speed from 5 to 2.5, and it is refused
		// mid-jump.
		if( GameData.hitGuiTexture(squatButton) ) {
			if( !bJump ) {
				Messenger.Broadcast("buttonClick");
				
				uprightButton.gameObject.SetActiveRecursively(true);
				squatButton.gameObject.SetActiveRecursively(false);
				
				Vector3 tPos = playerController.transform.position;
				tPos.y -= 0.7f;
				playerController.transform.position = tPos;
				
				moveSpeed = squatMoveSpeed;
				
				bSquat = true;
			}
		}
		else if( GameData.hitGuiTexture(uprightButton) ) {
			if( !bJump ) {
				Messenger.Broadcast("buttonClick");
				uprightButton.gameObject.SetActiveRecursively(false);
				squatButton.gameObject.SetActiveRecursively(true);
				// This restores the standing height from ccHeight rather than adding 0.7 back.
				Vector3 tPos = playerController.transform.position;
				tPos.y = cc.transform.position.y + ccHeight;
				playerController.transform.position = tPos;
				
				moveSpeed = normalMoveSpeed;
				
				bSquat = false;
			}
		}		
		else if( GameData.hitGuiTexture(jumpButton) ) {
			// A jump is refused while squatting or already jumping.
			if( !bSquat && !bJump ) {
				bJump = true;
				beginDoJump = Time.time;
				Messenger.Broadcast("buttonClick");
			}
		}		
		else if( GameData.hitGuiTexture(reloadButton) ) {
			ReloadGun(true);
			Messenger.Broadcast("buttonClick");
		}
	
		if( bJump ) {
			DoJump();
		}
	}
	
	/// <summary>
	/// Returns true when it started a reload or reported a dry fire, so shoot skips firing that
	/// frame. When qz is true (the reload button), it refuses a full clip. When qz is false, it
	/// acts only at 0 rounds. With no spare clips, it broadcasts dryFire instead, and for the
	/// Desert Eagle it also plays shootEmpty.
	/// </summary>
	private bool ReloadGun(bool qz) {
		if( bReload )
			return false;
		
		if( qz || GameData.gunBullets[GameData.curSelectedGun] == 0 ) {
			if( qz && GameData.gunBullets[GameData.curSelectedGun] == GameData.gunsBulletsPerClip[GameData.curSelectedGun] ) {
				return false;
			}
			
			if( GameData.gunsBulletsClip[GameData.curSelectedGun] > 0) {
				bReload = true;
				
				BroadcastMessage("reload");
				BroadcastMessage("ClipSound");
				// Firing stays off until the reload clip ends and GunAnim sends setShoot(true).
				enableShoot = false;	
			}
			else  {
				Messenger.Broadcast("dryFire");
				
				if( GameData.curSelectedGun == (int)GUNS.DESERTEAGLE ) {
					BroadcastMessage("shootEmpty");
				}
			}
			
			return true;
		}
		else
			return false;
	
	}
	
	/// <summary>
	/// spTime is the number of seconds since the last shot that actually fired.
	/// </summary>
	private void shoot() {
		if( !enableShoot ) {
			return;
		}
		
		if( ReloadGun(false) ) {
			return;
		}
		
		float spTime = Time.time - beginShootTime;
			
		// The M3 has its own path with no tap-versus-hold split.
		if( GameData.curSelectedGun == (int)GUNS.M3 ) {
			doShootM3(spTime);
			return;
		}

		// A press held over 0.2 s plays shootFast and its sound on every call. doShoot still fires
		// only once ShootingInterval has passed. A shorter press fires shoot1 only when the
		// interval has elapsed.
		if( Time.time - bPressedTime > 0.2f ) {
			BroadcastMessage("shootFast");
			BroadcastMessage("ShootSound");
			doShoot(spTime);
		}
		else {
			if( spTime >= ShootingInterval ) {
				BroadcastMessage("shoot1");	
				BroadcastMessage("ShootSound");
				
				doShoot(spTime);
			}
		}
	
	}
	
	/// <summary>
	/// This takes one round, restarts the interval, and places the muzzle effect at shootPos, which
	/// is looked up by name the first time. It then casts an unlimited-length ray through armVec3
	/// against layerMask. A hit on a "Gangsters" object spawns blood and sends ApplyDamage to it.
	/// Any other hit spawns a wall effect.
	/// </summary>
	private void doShoot(float spTime) {
				
		if( spTime < ShootingInterval ) {
			return;
		}
		
		GameData.gunBullets[GameData.curSelectedGun]--;
		beginShootTime = Time.time;
		
		if( !shootPos ) {
			shootPos = GameObject.Find("shootPos").transform;
		}
		
		// 射击火焰
		fireEffect.transform.position = shootPos.position;
		fireEffect.transform.rotation = shootPos.rotation;
		
		fireEffectParticleSystem.Play();
		
		
		Ray ray = Camera.mainCamera.ScreenPointToRay( armVec3 );

		if( Physics.Raycast( ray, out hit, Mathf.Infinity, layerMask )) {

			if( hit.collider.gameObject.tag == "Gangsters" ) {
				Instantiate(bleedEffect, hit.point, Camera.mainCamera.transform.rotation);
				hit.collider.gameObject.SendMessage("ApplyDamage");
				
			}
			else {
				Instantiate(hitWallEffect, hit.point, Camera.mainCamera.transform.rotation);
			}
		}
			
	}
	
	/// <summary>
	/// Same as doShoot, except the shootFast animation and sound play only when a shot actually
	/// fires.
	/// </summary>
	private void doShootM3(float spTime) {
				
		if( spTime < ShootingInterval ) {
			return;
		}
		
		GameData.gunBullets[GameData.curSelectedGun]--;
		beginShootTime = Time.time;
		BroadcastMessage("shootFast");
		BroadcastMessage("ShootSound");
		
		if( !shootPos ) {
			shootPos = GameObject.Find("shootPos").transform;
		}
		
		// 射击火焰
		fireEffect.transform.position = shootPos.position;
		fireEffect.transform.rotation = shootPos.rotation;
		fireEffectParticleSystem.Play();
		
		Ray ray = Camera.mainCamera.ScreenPointToRay(armVec3);  

		if( Physics.Raycast( ray, out hit, Mathf.Infinity, layerMask )) {
			if( hit.collider.gameObject.tag == "Gangsters" ) {
				Instantiate(bleedEffect, hit.point, Camera.mainCamera.transform.rotation);
				hit.collider.gameObject.SendMessage("ApplyDamage");
			}
			else {
				Instantiate(hitWallEffect, hit.point, Camera.mainCamera.transform.rotation);
			}
		}
	}
	
	/// <summary>
	/// Resets the buttons to the standing state so a squat isn't shown as active on return.
	/// </summary>
	void OnDisable() {	
		if( uprightButton ) {
			uprightButton.gameObject.SetActiveRecursively(false);
		}
		if( squatButton ) {
			squatButton.gameObject.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// lifeValue is static and starts at 100, so ten hits of 10 reach 0. Death is triggered only
	/// while the level is undecided.
	/// </summary>
	private void ApplyDamage() {	
		lifeValue -= 10f;
		if( lifeValue <= 0f ) {
			if( GameData.playerWin == 0) 
				PlayerDie();
		}
		
		// Blood appears at shootPos's x and y with the player's own z.
		Vector3 vec = transform.position;
		vec.y = shootPos.position.y;
		vec.x = shootPos.position.x;
		Instantiate(bleedEffect, vec, Camera.mainCamera.transform.rotation);
		
		Messenger.Broadcast("pain");
	}
	
	/// <summary>
	/// Footsteps sound at most once per 0.3 s and stay silent while jumping or squatting. The gun
	/// bobs unless the player is jumping.
	/// </summary>
	private void PlayFootStepSounds() {
		if( !bJump && !bSquat && Time.time - beginFootStepTime > .3f ) {
			Messenger.Broadcast("footStep");
			beginFootStepTime = Time.time;
		}
		
		if( !bJump )
			MoveGuns();
	}
	
	/// <summary>
	/// For the first 0.3 s the player rises at 7 units per second against 5.1 of gravity, a net 1.9
	/// units per second upward. After 0.6 s the jump ends, and between those times only gravity
	/// acts.
	/// </summary>
	private void DoJump() {	
		if( (Time.time - beginDoJump) < 0.3f ) {
			Vector3 moveDirection;
			moveDirection.x = moveDirection.z = 0;
			moveDirection.y = 7f * Time.deltaTime;
			cc.Move(moveDirection);
		}
		else if((Time.time - beginDoJump) > 0.6f) {
			bJump = false;
		}
	}
	
	/// <summary>
	/// The gun moves forward by deltaTime*stepD per step, for example about 0.00067 at 60 fps, with
	/// any step over 0.016 clamped to 0.015. The direction reverses once the total reaches 0.015
	/// and again when it returns to 0.
	/// </summary>
	private void MoveGuns() {
		float d = Time.deltaTime * stepD;
		if( Mathf.Abs(d) > 0.016f ) {
			if( d < 0 ) {
				d = -0.015f;
			}
			else {
				d = 0.015f;
			}
		}
		
		moveArmDistance += d;
	
		gunObject.transform.Translate(Vector3.forward * d);
		if( moveArmDistance >= 0.015f ) {
			stepD = -Mathf.Abs(stepD);
		}
		else if( moveArmDistance <= 0 ) {
			stepD = Mathf.Abs(stepD);
		}
	}
	
	/// <summary>
	/// Moves the gun back by the accumulated bob so it rests at its start position.
	/// </summary>
	private void huiFuMoveGuns() {
		if( moveArmDistance == 0 ) {
			return;
		}
		gunObject.transform.Translate(Vector3.forward * -moveArmDistance);
		moveArmDistance = 0f;
	}
	
	/// <summary>
	/// The firing arm texture is shown for 0.2 s after the last shot, and the idle one the rest of
	/// the time.
	/// </summary>
	private void showArm() {
		if( (Time.time - beginShootTime) >= 0.2f ) {
			armGuiTextures1.enabled = false;
			armGuiTextures0.enabled = true;
		}
		else {
			armGuiTextures0.enabled = false;
			armGuiTextures1.enabled = true;
		}
	}
	
	private void OnDestroy() {
	}
}
