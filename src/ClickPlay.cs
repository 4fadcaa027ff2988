/*
 * Rewinds the attached AudioSource to zero and plays it on each ClickPlayAudio call.
 */
using UnityEngine;

public class ClickPlay : MonoBehaviour
{
    AudioSource audio_every;
    void Awake()
    {
        audio_every = GetComponent<AudioSource>();
    }
    public void ClickPlayAudio()
    {
        audio_every.time = 0;
        audio_every.Play();
    }
}
