// Stand-in for NGUI, the game's interface library: the widgets keep the values the game sets and
// reads (label text, sprite names, colours, button states, slider and scroll values); drawing is
// inert, and a tween or spring puts its object at its end state at once.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = Color.white;
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";

	// The printed size in units of the font's size: the longest line and the number of lines.
	public Vector2 relativeSize
	{
		get
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = System.Math.Max(longest, line.Length);
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}

public class UIButtonColor : MonoBehaviour
{
	public bool isEnabled { get; set; } = true;
}

public class UIButton : UIButtonColor { }

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string pressedSprite;
	public string disabledSprite;

	public bool isEnabled { get; set; } = true;
}

public class UIPanel : MonoBehaviour
{
	public bool widgetsAreStatic { get; set; }

	public void Refresh() { }
}

public class UIDraggablePanel : MonoBehaviour
{
	public void ResetPosition() { }
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue { get; }
}

public class UISlider : MonoBehaviour
{
	public float sliderValue { get; set; } = 1;
}

public class SpringPanel : MonoBehaviour
{
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		go.transform.localPosition = pos;
		return NGUITools.Tween<SpringPanel>(go);
	}
}

public class TweenPosition : MonoBehaviour
{
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		go.transform.localPosition = pos;
		return NGUITools.Tween<TweenPosition>(go);
	}
}

public class TweenScale : MonoBehaviour
{
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		go.transform.localScale = scale;
		return NGUITools.Tween<TweenScale>(go);
	}
}

public class TweenColor : MonoBehaviour
{
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		UIWidget widget = (UIWidget)go.GetComponent(typeof(UIWidget));
		if (widget != null)
			widget.color = color;
		return NGUITools.Tween<TweenColor>(go);
	}
}

public static class NGUITools
{
	internal static T Tween<T>(GameObject go) where T : Component
	{
		T tween = go.GetComponent<T>();
		return tween != null ? tween : go.AddComponent<T>();
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go)
			go.SetActive(state);
	}

	// A copy of the prefab under the parent, at the parent's origin.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static void Broadcast(string funcName)
	{
		foreach (GameObject go in Engine.Objects)
			if (go && go.activeInHierarchy)
				go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}
