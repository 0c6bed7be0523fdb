/*
 * Turns each inspector-configured Sounds entry into its own AudioSource on this GameObject during
 * Awake, copying clip, volume, pitch and loop, then starts the entry named "BGM". Play and Stop
 * look an entry up by name and drive its source.
 */
using UnityEngine.Audio;
using UnityEngine;

[System.Serializable]
public class Sounds
{
    public string name;
    public AudioClip audioClip;
    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;

    public bool loop;

    [HideInInspector]
    public AudioSource audioSource;

}

public class audioManager : MonoBehaviour
{
    public AudioSource audioSource;

    public Sounds[] music;

    void Awake()
    {
        foreach(Sounds s in music)
        {
            s.audioSource = gameObject.AddComponent<AudioSource>();
            s.audioSource.clip = s.audioClip;

            s.audioSource.volume = s.volume;
            s.audioSource.pitch = s.pitch;
            s.audioSource.loop = s.loop;
        }

        Play("BGM");
    }

    public void Play(string name){

        // Array.Find returns the first entry with an exact, case-sensitive name match, so with
        // duplicate names only the first is used; no match logs a message and returns.
        Sounds s = System.Array.Find(music, sounds => sounds.name == name);
        if(s == null){
            Debug.Log("-There's no music name matched-");
            return;
        }
        s.audioSource.Play();
    }

    public void Stop(string name){

        Sounds s = System.Array.Find(music, sounds => sounds.name == name);
        if(s == null){
            Debug.Log("-There's no music name matched-");
            return;
        }
        s.audioSource.Stop();
    }
}
