// Stand-in for NGUI's widgets, written for this project from their callers (NGUI is not available):
// components that hold what the player set or the game wrote. NGUI's camera that sends OnClick to a
// touched button is the host's part.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	// 0..1.
	public float sliderValue;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIInput : MonoBehaviour
{
	public string text;
}
