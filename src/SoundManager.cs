/*
 * Awake stores the newest manager in the static Instance, and the two Play methods play whichever
 * sources were assigned to it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;
    public AudioSource ToolClick;
    public AudioSource Error;

    void Awake () {
        Instance = this;
    }

    public void Play_ToolClick () {
        ToolClick.Play();
    }

    public void Play_Error () {
        Error.Play();
    }
}
