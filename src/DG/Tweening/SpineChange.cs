/*
 * Adds a component type-test extension and a SpineChange behaviour that shows an emotion sprite by
 * index and faces the main camera.
 */
using UnityEngine;
using Spine.Unity;

namespace DG.Tweening
{
public static class DOTweenAnimationExtensions
{
    public static bool IsSameOrSubclassOf<T>(this Component t)
    {
        return t is T;
    }
}
}

public class SpineChange : MonoBehaviour
{
    private SkeletonGraphic skeleton;
    public string[] emotion;
    public Sprite[] sps;

    void Start()
    {
    }

    public void PersonShowEmotion(int t)
    {
        // A negative index hides the object, but the sprite is still set.
        gameObject.SetActive(t >= 0);
        // The index is clamped to emotion's length, so sps needs at least that many entries.
        GetComponent<SpriteRenderer>().sprite = sps[Mathf.Clamp(t, 0, emotion.Length - 1)];
        transform.LookAt(Camera.main.transform);
    }

    void Update()
    {

    }
}
