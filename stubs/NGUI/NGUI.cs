// Stand-in for NGUI's widgets: a label's text, a sprite's name and alpha, a slider's value, and a button
// whose press, release and click run the callbacks its view hangs on it (NGUI's camera sends these).
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public float alpha = 1;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite;
	public System.Action onClick, onPress, onRelease;

	void OnClick()
	{
		if (onClick != null) onClick();
	}

	void OnPress(bool isDown)
	{
		System.Action callback = isDown ? onPress : onRelease;
		if (callback != null) callback();
	}
}
