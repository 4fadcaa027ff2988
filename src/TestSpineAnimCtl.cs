/*
 * Each time it is enabled, plays once, on track 0 and without looping, the Spine animation named
 * after this GameObject.
 */
using UnityEngine;
using Spine.Unity;

public class TestSpineAnimCtl : MonoBehaviour {
    public SkeletonGraphic sa;

    private void Awake() {
        sa = GetComponent<SkeletonGraphic>();
    }

    private void OnEnable() {
        sa.AnimationState.SetAnimation(0, transform.name, false);
    }
}
