/*
 * Base for the states that States stacks. All four hooks do nothing unless overridden.
 */
using UnityEngine;

public class BaseState : MonoBehaviour {
	public virtual void OnEnter () {
	}

	public virtual void OnExit () {
	}

	public virtual void OnPaused () {
	}

	public virtual void OnResume () {
	}
}
