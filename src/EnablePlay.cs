/*
 * Rewinds and plays the AudioSource fetched in Awake each time the object is enabled.
 */
using UnityEngine;

public class EnablePlay : MonoBehaviour
{
    AudioSource audio_every;
    void Awake()
    {
        audio_every = GetComponent<AudioSource>();
    }
    void OnEnable()
    {
        audio_every.time = 0;
        audio_every.Play();
    }
    void Update()
    {

    }
}
