/*
 * Holds the game's shared settings and per-gun tables as static fields, mirrors the persistent
 * ones in the PlayerPrefs store, and offers touch hit tests for GUITexture buttons. When the
 * component starts, initData either writes each default into the store under its key or loads the
 * saved value back over the default. It then runs the timed checks for switching curAdWall, for
 * the periodic coin reward and for bShouZFB. Each save method writes one key, updates the matching
 * static and flushes. The two hit tests share one pressed-state slot and read the public
 * touchDownPosition and touchUpPosition.
 */
using UnityEngine;


public class GameData : MonoBehaviour {
	public const float EnemyShootPlayerDistance=20.0f;
	public const float fireInterval = 0.5f;
	
	/// <summary>
	/// Pixel size, at an 800-pixel-wide screen, that Start maps the xWidth by yHeight area onto
	/// when it computes xs and ys.
	/// </summary>
	public static float leiDaWidth=154.0f;
	
	#region xW yW
	public const float xWidth=125.0f;
	public const float yHeight=143.0f;
	/// <summary>
	/// Set in Start; Gangster multiplies world x and z by these to place its marker.
	/// </summary>
	public static float xs;
	public static float ys;
	#endregion
	
	#region
	public static bool isSound=true;
	#endregion
	public static bool bCh = false;
	#region
	public static GameState gameState=GameState.GAMEMENU;
	#endregion
	#region
	public static Vector2 touchDownPosition;
	public static Vector2 touchUpPosition;
	
	/// <summary>
	/// Shared by both hit tests, so only one pressed texture is tracked at a time; preC holds that
	/// texture's colour from before the highlight.
	/// </summary>
	private static bool bPressed=false;
	private static Color preC;
	private static GUITexture pressedGuiTexture;
	#endregion
	
	#region  
	/// <summary>
	/// Parallel tables indexed by gun number: guns gives each gun's PlayerPrefs key for its clip
	/// count, and the arrays below hold clips, rounds per clip, damage and price for the same
	/// index; the last entry is all zeros.
	/// </summary>
	public static string[]  guns=new string[]{"DESERTEAGLE", "AK47", "SG552", "M4A1","MP5",
			"AUG","P90","M3","MAC10","NULL"};
	public static int[]  gunsBulletsClip=new int[]{5, 5, 5, 5,3,3,3,3,3,0};
	public static int[]  gunBullets=new int[10];
	
	public static int[]  gunsBulletsPerClip=new int[]{
		15, 30, 30, 30, 30, 30, 50, 8, 30, 0};
	/// <summary>
	/// Gangster.ApplyDamage subtracts gunsAttackPower[curSelectedGun] from a life of 100, so 25
	/// needs four hits and 101 kills in one.
	/// </summary>
	public static float[] gunsAttackPower=new float[]{50, 25, 25, 25, 25, 25, 15, 101, 25, 0};
	public static int[]  gunsBulletsPrice=new int[]{80, 100, 100, 100, 100, 100, 90, 60, 100, 0};
	#endregion
	
	/// <summary>
	/// Persistent fields below pair a static value with the PlayerPrefs key in its ...Str field;
	/// the static's initializer is the default written on a first run.
	/// </summary>
	public static int coinCount=0;
	private static string coinCountStr="coinCount";
	
	public static int gangsterCount=4;
	public static string gangsterCountStr="gangsterCount";
	
	public static float terroristsIntelligent=0.5f;
	public static string terroristsIntelligentStr="terroristsIntelligent";
	
	public static int curSelectedGun=1;
	public static string curSelectedGunStr="curSelectedGun";
	
	public static float sensitivityValue=0.18f;
	public static string sensitivityValueStr="sensitivityValue";
	
	public static int perCoinAddAttackPower=1;
	public static int perCoinAddDefense=1;
	
	/// <summary>
	/// Gangster sets this to 1 when the last gangster dies. It reads -1 as a state in which its
	/// shots deal no damage and it walks between PlayerPos points.
	/// </summary>
	public static int playerWin=0;
	
	public static int gangsterMinCount=0;
	public static int gangsterMaxCount=11;
	
	/// <summary>
	/// Coins added by Gangster.ApplyDamage for each kill.
	/// </summary>
	public static int killGCoins=20;
	
	public static int getCoinsPerPoint=20;
	
	public static string packageName="com.calvizo.gs3d";
	
	public static string adsTimeStr="adstime";
	public static long adsTime;
	/// <summary>
	/// 4 hours in milliseconds; initData alternates curAdWall once this much time has passed since
	/// adsTime.
	/// </summary>
	public static long changeAdsTime=4*3600000;
	
	public static int curAdWall=2;
	public static string curAdWallStr="curAdWall";
	
	/// <summary>
	/// 20 hours in milliseconds between grants of the 1000-coin reward in initData.
	/// </summary>
	public static long getCoinsTime=20*3600000;
	public static string getCoinsStr="GetCoins";
	
	/// <summary>
	/// 10 hours in milliseconds after the first-run stamp curActivationTime; after that, initData
	/// sets bShouZFB.
	/// </summary>
	public static long activationTime=10*3600000;
	public static string activationTimeStr="activationTime";
	public static long curActivationTime;
	public static bool bActivation=false;
	public static string bActivationStr="bActivation";
	public static string needCoinsActivationStr="needCoinsActivation";
	public static int needCoinsActivation=0;
	public static bool bShouZFB=false;
	#region
	/// <summary>
	/// True only when initData finds no saved coin count, which it takes as a first run.
	/// </summary>
	public static bool bShowGameDesc=false;
	#endregion
	#region
	
	public static bool isZh=false;
	#endregion
	
	public static int rateCount=0;
	public static string rateCountStr="rateCount";
	
	#region
	
	/// <summary>
	/// Chinese texts, used as they are when isZh is true; otherwise initLocalLanguage replaces each
	/// one with its ...En twin.
	/// </summary>
	public static string enterNumbers = "请输入数字!";
	public static string noCoins = "金币不够，请到商城购买.";
	public static string buySuccess = "购买成功,花费了$金币.";
	public static string gzn = "恐怖分子智能:";
	public static string successPassed = "反恐精英获胜.";
	public static string failPass = "恐怖分子获胜.";
	public static string shopAdsGetCoinStr = "1 点击广告获得金币(1积分对换$金币)";
public static string getCoinDesc = "获得$金币.";
	public static string sensitivity="调整滑动灵敏度:";
	public static string getCoinsMsg="恭喜,奖励1000金币.\r\n说明:每天打开游戏可获得1000金币.";
	public static string clipPrice="$ 弹夹价格: % 金币.";
	#endregion
	
	#region
	public static string enterNumbersEn = "Please enter a number!";
	public static string noCoinsEn = "Coins is not enough. \r\nPlease Go to shop to buy.";
	public static string buySuccessEn = "Purchase Successfully,\r\nConsumed $ coins.";
	public static string gznEn = "Terrorists intelligent:";
	public static string successPassedEn = "Counter Strike Win.";
	public static string failPassEn = "Terrorists Win.";
	public static string shopAdsGetCoinStrEn = "Click Ads to get coins(one click get $ coins)";
	public static string getCoinDescEn = "Got $ Coins.";
	public static string sensitivityEn = "Adjust the sliding sensitivity:";
	public static string getCoinsMsgEn="Congratulations, reward 1000 coins.\r\nDesc:Open the game every day \r\ncan get 1000 coins.";
	public static string clipPriceEn = "$ Clip Price: % Coins.";
	#endregion
	
	/// <summary>
	/// Edges are inclusive. For a rect at (10,10) of size 20x20, x and y from 10 to 30 count as
	/// inside.
	/// </summary>
	public static bool inRect(Vector2 pos,Rect rect)
	{
		if(pos.x>=rect.x && pos.x<=(rect.x+rect.width)&&
			pos.y >= rect.y && pos.y <= (rect.y + rect.height))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same press and release logic as hitGuiTexture. Here the hit test uses the background, the
	/// visibility check uses the foreground, and both are tinted together.
	/// </summary>
	public static bool hitGuiTextureBg(GUITexture guiTexturebg,GUITexture guiTexture)
	{
		if(guiTexturebg.HitTest(touchDownPosition) && guiTexture.gameObject.active)
		{
			// The colour is saved only on the first pressed frame, so later frames do not save the
			// already highlighted colour as the one to restore.
			if(!bPressed)
			{
				preC=guiTexturebg.color;
				pressedGuiTexture=guiTexturebg;
			}
			Color pressedC=guiTexturebg.color;
			pressedC.r=pressedC.g=pressedC.b=255.0f;
			guiTexturebg.color=pressedC;
			guiTexture.color=pressedC;
			bPressed=true;
		}
		else if(bPressed && pressedGuiTexture==guiTexturebg)
		{
			guiTexturebg.color=preC;
			guiTexture.color=preC;
			bPressed=false;
		}
		// Clearing the release point to (0,0) makes one release count once. A later call, for this
		// or any other button, no longer sees it unless (0,0) lies inside that texture.
		if(guiTexturebg.HitTest(touchUpPosition) && guiTexture.gameObject.active){
			touchUpPosition.x=touchUpPosition.y=0;
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Called each frame per button. It highlights the button while the touch-down point is on it
	/// and returns true on the frame the touch-up point lands on it, both only while its GameObject
	/// is active.
	/// </summary>
	public static bool hitGuiTexture(GUITexture guiTexture)
	{
		if(guiTexture.HitTest(touchDownPosition) && guiTexture.gameObject.active)
		{
			if(!bPressed)
			{
				preC=guiTexture.color;
				pressedGuiTexture=guiTexture;
			}
			Color pressedC=guiTexture.color;
			pressedC.r=pressedC.g=pressedC.b=255.0f;
			guiTexture.color=pressedC;
			bPressed=true;
		}
		else if(bPressed && pressedGuiTexture==guiTexture)
		{
			guiTexture.color=preC;
			bPressed=false;
		}
		if(guiTexture.HitTest(touchUpPosition) && guiTexture.gameObject.active){
			touchUpPosition.x=touchUpPosition.y=0;
			
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// initData runs first so settings are loaded before play. realWidth scales the 800-pixel
	/// design width: at 1600 pixels it is 2, giving xs = 154*2/125 = 2.464 and ys = 154*2/143 ≈
	/// 2.154.
	/// </summary>
	void Start () {
		initData();
		
		float realWidth=Screen.width/800.0f;
		xs=leiDaWidth*realWidth/xWidth;
		ys=leiDaWidth*realWidth/yHeight;
	}
	
	/// <summary>
	/// Each save method writes its key, copies the value into the static and flushes right away.
	/// </summary>
	public static void saveCoinCount(int cc)
	{
		PreviewLabs.PlayerPrefs.SetInt(coinCountStr,cc);
		coinCount=cc;
		FlushAllData();
	}
	
	/// <summary>
	/// gunIndex selects the key from guns, so it must be 0 to 9.
	/// </summary>
	public static void saveGunBulletsClip(int gunIndex,int gb)
	{
		PreviewLabs.PlayerPrefs.SetInt(guns[gunIndex],gb);
		gunsBulletsClip[gunIndex]=gb;
		FlushAllData();
	}
	
	public static void saveGangsterCount(int gc)
	{
		PreviewLabs.PlayerPrefs.SetInt(gangsterCountStr,gc);
		gangsterCount=gc;
		FlushAllData();
	}
	
	public static void saveTerroristsIntelligent(float ti)
	{
		PreviewLabs.PlayerPrefs.SetFloat(terroristsIntelligentStr,ti);
		terroristsIntelligent=ti;
		FlushAllData();
	}
	
	public static void saveCurSelectedGun(int sg)
	{
		PreviewLabs.PlayerPrefs.SetInt(curSelectedGunStr,sg);
		curSelectedGun=sg;
		FlushAllData();
	}
	
	public static void saveSensitivityValue(float sv)
	{
		PreviewLabs.PlayerPrefs.SetFloat(sensitivityValueStr,sv);
		sensitivityValue=sv;
		FlushAllData();
	}
	
	/// <summary>
	/// Stores only the timestamp; the static adsTime is left as the caller set it. saveGetCoinsTime
	/// works the same way.
	/// </summary>
	public static void saveAdsTime(long at)
	{
		PreviewLabs.PlayerPrefs.SetLong(adsTimeStr,at);
		FlushAllData();
	}
	
	public static void saveAdsWall(int aw){
		PreviewLabs.PlayerPrefs.SetInt(curAdWallStr, aw);
		curAdWall=aw;
		FlushAllData();
	}
	
	
	public static void saveGetCoinsTime(long gct){
		PreviewLabs.PlayerPrefs.SetLong(getCoinsStr, gct);
		FlushAllData();
	}
	
	public static void saveRateCount(int rc){
		PreviewLabs.PlayerPrefs.SetInt(rateCountStr,rc);
		rateCount=rc;
		FlushAllData();
	}
	
	public static void FlushAllData()
	{
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	/// <summary>
	/// For each setting, a missing key gets the current default written, and a present key
	/// overwrites the default with the saved value.
	/// </summary>
	public void initData()
	{
		for(int i=0;i<gunsBulletsClip.Length;i++)
		{
			if(!PreviewLabs.PlayerPrefs.HasKey(guns[i]))
			{
				PreviewLabs.PlayerPrefs.SetInt(guns[i],gunsBulletsClip[i]);
			}else{
				gunsBulletsClip[i]=PreviewLabs.PlayerPrefs.GetInt(guns[i]);
			}
		}
		
		// No saved coin count is taken as a first run, which turns on bShowGameDesc.
		if(!PreviewLabs.PlayerPrefs.HasKey(coinCountStr))
		{
			PreviewLabs.PlayerPrefs.SetInt(coinCountStr,coinCount);
			bShowGameDesc=true;
		}else{
			coinCount=PreviewLabs.PlayerPrefs.GetInt(coinCountStr);
			bShowGameDesc=false;
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey(gangsterCountStr))
		{
			PreviewLabs.PlayerPrefs.SetInt(gangsterCountStr,gangsterCount);
		}else{
			gangsterCount=PreviewLabs.PlayerPrefs.GetInt(gangsterCountStr);
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey(terroristsIntelligentStr))
		{
			PreviewLabs.PlayerPrefs.SetFloat(terroristsIntelligentStr,terroristsIntelligent);
		}else{
			terroristsIntelligent=PreviewLabs.PlayerPrefs.GetFloat(terroristsIntelligentStr);
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey(curSelectedGunStr))
		{
			PreviewLabs.PlayerPrefs.SetInt(curSelectedGunStr,curSelectedGun);
		}else{
			curSelectedGun=PreviewLabs.PlayerPrefs.GetInt(curSelectedGunStr);
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey(sensitivityValueStr))
		{
			PreviewLabs.PlayerPrefs.SetFloat(sensitivityValueStr,sensitivityValue);
		}else{
			sensitivityValue=PreviewLabs.PlayerPrefs.GetFloat(sensitivityValueStr);
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey(adsTimeStr))
		{
			adsTime=currentTimeMillis();
			saveAdsTime(adsTime);
		}else{
			adsTime=PreviewLabs.PlayerPrefs.GetLong(adsTimeStr);
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey(curAdWallStr))
		{
			saveAdsWall(curAdWall);
		}else{
			curAdWall=PreviewLabs.PlayerPrefs.GetInt(curAdWallStr);
		}
		
		// Example: with a saved adsTime 5 hours old, 5 h > 4 h, so curAdWall flips from 2 to 1 (or
		// from any other value to 2) and the clock restarts from now.
		if(currentTimeMillis()-adsTime>changeAdsTime)
		{
			if(curAdWall==2)
			{
				saveAdsWall(1);
			}else{
				saveAdsWall(2);
			}
			saveAdsTime(currentTimeMillis());
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey(activationTimeStr))
		{
			curActivationTime=currentTimeMillis();
			PreviewLabs.PlayerPrefs.SetLong(activationTimeStr,curActivationTime);
		}else{
			curActivationTime=PreviewLabs.PlayerPrefs.GetLong(activationTimeStr);
		}
		
		// On a first run prefGetCoinTime is now, so the coin reward below cannot fire until 20
		// hours later.
		long prefGetCoinTime=0;
		if(!PreviewLabs.PlayerPrefs.HasKey(getCoinsStr)){
			prefGetCoinTime=currentTimeMillis();
			saveGetCoinsTime(currentTimeMillis());
		}else{
			prefGetCoinTime=PreviewLabs.PlayerPrefs.GetLong(getCoinsStr);
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey(bActivationStr))
		{
			PreviewLabs.PlayerPrefs.SetBool(bActivationStr,bActivation);
		}else{
			bActivation=PreviewLabs.PlayerPrefs.GetBool(bActivationStr);
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey(rateCountStr))
		{
			PreviewLabs.PlayerPrefs.SetInt(rateCountStr,rateCount);
		}else{
			rateCount=PreviewLabs.PlayerPrefs.GetInt(rateCountStr);
		}
		
		// Language is set before the reward check, so getCoinsMsg is already in the chosen
		// language when it is broadcast.
		isZh=U3dCallAndroid.isZh();
		initLocalLanguage();
		
		// Grants 1000 coins and restamps when more than 20 hours have passed since the last grant;
		// a run 19 hours after it grants nothing.
		if(currentTimeMillis()-prefGetCoinTime>getCoinsTime){
			Messenger<string>.Broadcast("showMsg", getCoinsMsg);
			saveCoinCount(coinCount+1000);
			saveGetCoinsTime(currentTimeMillis());
		}
		
		if(currentTimeMillis()-curActivationTime>activationTime){
			bShouZFB=true;
		}
		FlushAllData();
	}
	
	/// <summary>
	/// Only switches to English; with isZh true the Chinese defaults stay.
	/// </summary>
	public void initLocalLanguage(){
		if(!isZh){
			enterNumbers=enterNumbersEn;
			
			noCoins=noCoinsEn;
			buySuccess=buySuccessEn;
			gzn=gznEn;
			successPassed=successPassedEn;
			failPass=failPassEn;
			shopAdsGetCoinStr=shopAdsGetCoinStrEn;
			
			getCoinDesc=getCoinDescEn;
			sensitivity=sensitivityEn;
			getCoinsMsg=getCoinsMsgEn;
			clipPrice=clipPriceEn;
		}
	}
	
	/// <summary>
	/// Returns milliseconds from a fixed base DateTime to DateTime.Now. The code only compares
	/// differences between these values, including stored ones, so the base itself cancels out.
	/// </summary>
	public static long currentTimeMillis(){
		System.DateTime baseTime=new System.DateTime(1970,1,1,0,0,0,0);
		System.DateTime curTime=System.DateTime.Now;
		return (long)(curTime-baseTime).TotalMilliseconds;	
	}
}
