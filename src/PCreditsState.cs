/*
 * A state with no behaviour beyond BaseState's empty hooks.
 */
using UnityEngine;

public class PCreditsState : BaseState {
}
