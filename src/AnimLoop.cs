/*
 * On entering the state, calls EggCardResetZero on eop, which must be assigned.
 */
using UnityEngine;
public class AnimLoop:StateMachineBehaviour
{
    public EggOpened eop;

    public override void OnStateEnter (Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        eop.EggCardResetZero ();
    }


}
