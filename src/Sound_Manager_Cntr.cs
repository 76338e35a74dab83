/*
 * Plays a clip from Resources/Sound, named by the first item of the list sent to CallClip.
 */
using System.Collections;
using UnityEngine;

public class Sound_Manager_Cntr : MonoBehaviour
{
    public void CallClip(ArrayList arr)
    {
        AudioSource Audio = GetComponent<AudioSource>();
        Audio.clip = Resources.Load<AudioClip>("Sound/" + arr[0]);
        Audio.Play();
    }
}
