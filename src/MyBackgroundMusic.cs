/*
 * Keeps one background music player alive across scene loads. The first instance survives and each
 * later copy destroys itself. Play and stop both go through Pause, so music resumes where it left
 * off. Update also pauses the music whenever the stored Music setting is not "ON".
 */
using UnityEngine;

public class MyBackgroundMusic : MonoBehaviour
{

    [SerializeField]
    private AudioClip audioClipMusic;
    private AudioSource audioSource;

    void Awake()
    {
        // The count includes this object, so when a scene with its own copy loads next to the
        // surviving player, the count is 2 and the newcomer is destroyed.
        int numMusicPlayers = FindObjectsOfType<MyBackgroundMusic>().Length;
        if (numMusicPlayers > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            // The AudioSource must be on the same object.
            audioSource = GetComponent<AudioSource>();
            audioSource.clip = audioClipMusic;            
        }

    }

    // Use this for initialization
    void Start()
    {

        
    }

    // Update is called once per frame
    void Update()
    {

        if (!PlayerPrefs.GetString("Music", "ON").Equals("ON")
            && audioSource.isPlaying
            && audioSource.clip==audioClipMusic) { 
            audioSource.Pause();
        }

    }



    public void PlayMusic()
    {
        if (!audioSource.isPlaying) {
            audioSource.Play();
        }
        
    }

    public void StopMusic()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Pause();
        }
        
    }
}
