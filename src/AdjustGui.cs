/*
 * Rescales every active GUI-tagged texture and text from an 800x480 layout to the current screen.
 * Awake keeps only the GUI tree chosen by U3dCallAndroid.isZh() and destroys the other. Start then
 * adjusts each object and broadcasts "initGUI" once all of them are scaled.
 */
using UnityEngine;

public class AdjustGui : MonoBehaviour {
	public GameObject gameGuiZh;
	public GameObject gameGuiEn;
	public Font[] myshFonts;
	/// <summary>
	/// Must match myshFonts index for index, since the index adjustFont returns is used to pick
	/// from myshFonts.
	/// </summary>
	int[] fontsizeArr=new int[15]{7,8,9,10,11,12,13,14,15,16,17,18,20,24,28};
	
	public static float xScale=Screen.width/800f;
	public static float yScale=Screen.height/480f;
	
	// Use this for initialization
	void Awake() {
		if (U3dCallAndroid.isZh()) {
			Destroy(gameGuiEn.gameObject);
			gameGuiZh.SetActiveRecursively(true);
		} else {
			Destroy(gameGuiZh.gameObject);
			gameGuiEn.SetActiveRecursively(true);
		}
	}
	void Start () {
		// FindGameObjectsWithTag returns only active objects, so anything still inactive at this
		// point is not rescaled.
		Messenger.Broadcast("showAll");
		xScale=Screen.width/800f;
		yScale=Screen.height/480f;
		GameObject[] guiGameObjects=GameObject.FindGameObjectsWithTag("GUI");
		for (int i=0;i<guiGameObjects.Length;i++)
		{
			GameObject guiGameObject=guiGameObjects[i];
			GUITexture guiTexture = guiGameObject.GetComponent<GUITexture>();
			if (guiTexture)
			{
				AdjustGuiTexture(guiTexture);
			}
			
			GUIText guiText = guiGameObject.GetComponent<GUIText>();
			if (guiText) {
				if (guiText.font.name=="Arial"){
					AdjustGuiText(guiText);
				} else {
					AdjustMyGuiText(guiText);
				}
			}
		}
		Messenger.Broadcast("initGUI");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void AdjustGuiTexture(GUITexture guiTexture)
	{
		Rect rect = guiTexture.pixelInset;
		// Keeps the gap to the top edge proportional. At 1280x720 a 50x50 inset at y 100 gives
		// (240-100-50)*1.5=135 and a height of 50*1.6=80, since it is square, so the final y is
		// 360-135-80=145.
		rect.y = (240-rect.y-rect.height)*yScale;
		
		if (rect.width==rect.height){
			rect.height = rect.height * xScale;
		} else {
			rect.height = rect.height * yScale;
		}
		rect.x = rect.x * xScale;
		rect.width = rect.width * xScale;
		rect.y = Screen.height*0.5f - rect.y - rect.height;
		guiTexture.pixelInset = rect;
	}
	
	void AdjustGuiText(GUIText guiText)
	{
		Vector2 pixelOffset = guiText.pixelOffset;
		pixelOffset.x = pixelOffset.x * xScale;
		pixelOffset.y = pixelOffset.y * yScale;
		guiText.pixelOffset = pixelOffset;
		guiText.fontSize = (int)(guiText.fontSize * xScale);
	}
	
	void AdjustMyGuiText(GUIText guiText) {
		try{
			Vector2 pixelOffset = guiText.pixelOffset;
			pixelOffset.x = pixelOffset.x * xScale;
			pixelOffset.y = pixelOffset.y * yScale;
			guiText.pixelOffset = pixelOffset;
			// The size comes from the font name minus "MSYH". A parse or index failure is
			// swallowed after the offset has already been scaled.
			string sizeText=guiText.font.name;
			sizeText=sizeText.Replace("MSYH",string.Empty);
			int fontsize=int.Parse(sizeText);
			
			// The smaller ratio wins: "MSYH16" at scales 1.6 and 1.5 becomes 24, which is index
			// 13.
			if (xScale<yScale) {
				fontsize=(int)(fontsize*xScale);
			} else {
				fontsize=(int)(fontsize*yScale);
			}
			
			guiText.font=myshFonts[adjustFont(fontsize)];
		}catch(System.Exception){}
	}
	
	int adjustFont(int fontsize)
	{
		float minDistance = 100000;
		int index = -1;
		
		for( int i = 0 ; i < fontsizeArr.Length ; i ++ )
		{
			// Strict less-than keeps the earlier size on a tie, so 22 picks 20, not 24.
			if(Mathf.Abs( fontsize - fontsizeArr[ i ] ) <minDistance)
			{
				minDistance = Mathf.Abs(fontsize - fontsizeArr[ i ]);
				index = i;
			}
		}
		return index;
	}
}
