using UnityEngine;

/// <summary>
/// Has only empty Start and Update methods.
/// </summary>
public class LiStation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
