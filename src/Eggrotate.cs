/*
 * On entering the state, invokes EggOpened's static eggrotate event.
 */
using UnityEngine;
public class Eggrotate : StateMachineBehaviour
{
    public override void OnStateEnter (Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
        EggOpened.eggrotate.Invoke ();//开车前摇晃
    }
}
