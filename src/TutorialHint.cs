/*
 * A hint bubble. init turns on one arrow and sets the text pivot from the config's arrow type.
 * hideAfter plays the Hide animation and destroys the bubble after an optional delay.
 */
using UnityEngine;
using System.Collections;

public class TutorialHint : MonoBehaviour {
	
	public UILabel text;
	public UISprite back;
	public UISprite arrowBL;
	public UISprite arrowBR;
	public UISprite arrowB;
	public UISprite arrowT;
	
	public TweenPosition animated;

	public void init(TutorialHintConfig config, string s) {
		// Unknown arrow types fall back to the bottom arrow.
		switch (config.type) {
		case TutorialArrowType.B: 
			arrowB.gameObject.SetActive(true);
			text.pivot = UIWidget.Pivot.Bottom;
			break;
			
		case TutorialArrowType.T: 
			arrowT.gameObject.SetActive(true);
			text.pivot = UIWidget.Pivot.Top;
			break;
			
		case TutorialArrowType.BL: 
			arrowBL.gameObject.SetActive(true);
			text.pivot = UIWidget.Pivot.BottomLeft;
			break;
			
		case TutorialArrowType.BR: 
			arrowBR.gameObject.SetActive(true);
			text.pivot = UIWidget.Pivot.BottomRight;
			break;
		default:
			arrowB.gameObject.SetActive(true);
			text.pivot = UIWidget.Pivot.Bottom;
			break;
		}
		text.text = s;
	}
	
	public void onClick () {
	}
	
	private void placeArrow (Transform t, UISprite arrow) {
		arrow.transform.localRotation = t.localRotation;
		arrow.transform.localPosition = t.localPosition;
		// E.g. a z rotation of 270 gives a top pivot and a sideways (30, 0, 0) tween, while 45
		// gives a bottom pivot and an upward (0, 10, 0) tween. Angles within one degree of 90 or
		// 270 count as side-facing.
		if (t.localRotation.eulerAngles.z > 90f) {
			text.pivot = UIWidget.Pivot.Top;
		} else {
			text.pivot = UIWidget.Pivot.Bottom;
		}
		
		float angle = Mathf.Abs(t.localRotation.eulerAngles.z);
		if (89f < angle && angle < 91f || 269f < angle && angle < 271f) {
			animated.to = new Vector3(30, 0, 0);
		} else {
			animated.to = new Vector3(0, 10, 0);
		}
	}

	public void hideAfter(float time) {
		StartCoroutine(destroyAfter(time));
	}

	private IEnumerator destroyAfter(float time) {
		// A time of zero or less skips the wait. The extra half second lets the Hide animation
		// play before removal, and the object needs an Animator with a Hide trigger.
		if (time > 0) {
			yield return new WaitForSeconds(time);
		}
		Animator animator = GetComponent<Animator>();
		animator.SetTrigger("Hide");
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
