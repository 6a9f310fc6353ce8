// Stand-in for the NGUI toolkit, outside code that is not here: the widgets' fields the game sets,
// MakePixelPerfect and NGUITools.AddChild.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public enum Pivot { Top, Bottom, BottomLeft, BottomRight }

	public Pivot pivot;

	public void MakePixelPerfect () {
		Vector3 position = transform.localPosition;
		transform.localPosition = new Vector3((float)System.Math.Round(position.x), (float)System.Math.Round(position.y), position.z);
		transform.localScale = new Vector3(1, 1, 1);
	}
}

public class UILabel : UIWidget {
	public string text;
}

public class UISprite : UIWidget {
}

public class UI2DSprite : UIWidget {
	public Sprite sprite2D;
}

public class TweenPosition : MonoBehaviour {
	public Vector3 to;
}

public static class NGUITools {
	public static GameObject AddChild (GameObject parent, GameObject prefab) {
		GameObject child = Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		return child;
	}
}
