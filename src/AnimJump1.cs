/*
 * On entering the state, clears the animator's "open" bool, then invokes EggOpened's static
 * eggopened event.
 */
using UnityEngine;
public class AnimJump1:StateMachineBehaviour
{
    public override void OnStateEnter (Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        animator.SetBool ("open", false);
        EggOpened.eggopened.Invoke ();//打开箱子
    }


}
