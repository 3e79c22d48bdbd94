using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSession : MonoBehaviour
{

    [SerializeField]
    private float life = 100;

    public void UpdateLife(float change)
    {
        life += change;
        // At 0 or below the current level starts over.
        if (life <= 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    public void MakeSound(AudioClip clip)
    {
        // Menu.SoundOnOff stores the setting; a missing key reads as "ON".
        if (PlayerPrefs.GetString("Sound", "ON").Equals("ON"))
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
