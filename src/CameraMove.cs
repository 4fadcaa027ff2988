/*
 * Follows target at the offset captured in Awake, adding a horizontal shift in LateUpdate that
 * depends on which x band the target is in. ReCamera jumps the camera back 50 units once it is
 * past x 45 and clears isrunning. While the target is at x 2 or less, the camera then eases toward
 * the follow position until it is within 0.2, and then snaps to it. SetMoving turns all
 * repositioning on or off.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Transform target;
    private float startingDistance;
    private Vector3 distance;
    private Vector3 finalPos;
    private float maxDistance = 100f;
    private float minDistance = 25f;
    private float speed;
    private Vector3 relativePos;
    private Transform myTransform;
    private Vector3 direct;
    private float accelerate_sub = 0.025f;
    private float accelerate;
    public bool isrunning = true;
    public bool SetMove = true;

    void Awake()
    {
        myTransform = transform;
        // Reads target here, so target must be assigned before Awake; the null check in LateUpdate
        // does not cover this.
        distance = transform.position - target.transform.position;
        startingDistance = distance.magnitude;
        isrunning = true;
    }
    public void SetMoving(bool g)
    {
        SetMove = g;

    }
    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        finalPos = target.transform.position + distance;
        if (SetMove)
        {
            if (target.transform.position.x <= 2)
            {
                if ((transform.position - finalPos).magnitude >= 0.2f && !isrunning)
                {
                    // Moves toward finalPos at one unit per second.
                    transform.position += (transform.position - finalPos).normalized * -Time.deltaTime;
                }
                else
                {
                    isrunning = true;
                    // Example: target x 0 gives an offset of -1 × (0 − 2) × 0.1 = +0.2 in x.
                    transform.position = finalPos + new Vector3(-1.0f, 0, 0) * (target.transform.position.x - 2) * 0.1f;

                }
            }
            else if (target.transform.position.x <= 12.5f)
            {
                // At target x 12.5 the offset reaches −1.05.
                transform.position = finalPos + new Vector3(-1.0f, 0, 0) * (target.transform.position.x - 2) * 0.1f;

            }
            else if (target.transform.position.x <= 42.5f)
            {
                // The offset shrinks from −1 at x 12.5 to 0 at x 42.5.
                transform.position = finalPos + new Vector3(-1.0f, 0, 0) * (42.5f - target.transform.position.x) / 30;

            }
            else if (target.transform.position.x <= 48f)
            {
                transform.position = finalPos;
            }
            else if (target.transform.position.x <= 52f)
            {
                // At x 52 the offset reaches +0.8; past 52 no branch runs and the camera stays
                // where it is.
                transform.position = finalPos + new Vector3(1.0f, 0, 0) * (target.transform.position.x - 48f) * 0.2f;
            }
        }
    }
    public void ReCamera()
    {
        if (transform.position.x >= 45f)
        {
            isrunning = false;
            transform.position -= new Vector3(50f, 0, 0);
        }

    }
}
