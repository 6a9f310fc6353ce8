using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A stack of states, each a component of the scene's States object; only the top one is active.
/// </summary>
public static class States {
	public static List<BaseState> stack = new List<BaseState>();

	public static T State<T> () where T : BaseState, new() {
		GameObject states = GameObject.Find("States");
		T state = states.GetComponent<T>();
		return state != null ? state : states.AddComponent<T>();
	}

	public static void Push<T> () where T : BaseState, new() {
		if (stack.Count > 0) {
			stack[stack.Count - 1].OnPaused();
		}
		T state = State<T>();
		stack.Add(state);
		state.OnEnter();
	}

	public static void Pop () {
		exitTop();
		if (stack.Count > 0) {
			stack[stack.Count - 1].OnResume();
		}
	}

	public static void Change<T> () where T : BaseState, new() {
		while (stack.Count > 0) {
			exitTop();
		}
		Push<T>();
	}

	private static void exitTop () {
		BaseState top = stack[stack.Count - 1];
		stack.RemoveAt(stack.Count - 1);
		top.OnExit();
	}
}
