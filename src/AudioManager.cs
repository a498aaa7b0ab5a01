using UnityEngine;

/// <summary>
/// Plays the music and the sound effects; one instance serves every scene.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource MusicSource;
    public AudioSource SfxSource;
    public AudioClip[] MusicClips;
    public AudioClip[] SfxClips;

    void Awake()
    {
        // The first instance wins and outlives scene loads; any later one destroys its object.
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
        }
    }

    public void SetMusic(int index)
    {
        MusicSource.clip = MusicClips[index];
        MusicSource.Play();
    }

    public void SetSfxClip(int index)
    {
        SfxSource.clip = SfxClips[index];
        SfxSource.Play();
    }
}
