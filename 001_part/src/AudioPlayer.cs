/*
 * Plays its clip once on start through the attached AudioSource, at the shared volume read from
 * Constants.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioPlayer : MonoBehaviour
{
    public AudioClip clip;
    private float volume;
    // Use this for initialization
    void Start()
    {
        volume = Constants.soundVolume;
        Debug.Log("Sound Volume " + volume);
        gameObject.GetComponent<AudioSource>().volume = volume;
        gameObject.GetComponent<AudioSource>().PlayOneShot(clip);
    }
   
  
}
