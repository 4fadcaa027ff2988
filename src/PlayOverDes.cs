/*
 * Hides the animator's whole GameObject as soon as Unity exits this animation state.
 */
using UnityEngine;

public class PlayOverDes : StateMachineBehaviour {
    override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
        animator.gameObject.SetActive(false);
    }
}
