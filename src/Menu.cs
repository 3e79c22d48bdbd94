/*
 * Main menu logic that keeps the Sound and Music settings in PlayerPrefs as "ON"/"OFF" strings,
 * with a missing key counting as "ON", and also clears the one-shot "Winner" flag. Start makes the
 * button sprites match the stored settings and starts or pauses the persistent MyBackgroundMusic.
 * SoundOnOff and MusicOnOff flip the stored value and swap the sprite, so the next Start shows the
 * same state. Sound toggling only changes the stored value and the sprite here. StartGame always
 * loads "Level1".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Menu : MonoBehaviour {

    [SerializeField]
    private Sprite musicOnSprite, musicOffSprite, soundOnSprite, soundOffSprite;


    [SerializeField]
    private Button soundButton, musicButton;
    [SerializeField]
    private GameObject winnerCanvasObject, winnerGameObject;

    // Use this for initialization
    void Start () {
        




        // A missing key reads as "False". The winner objects stay active only on the first visit
        // after the last level has stored "True"; the flag is then cleared.
        if (PlayerPrefs.GetString("Winner", "False").Equals("False"))
        {
            winnerCanvasObject.SetActive(false);
            winnerGameObject.SetActive(false);
        }
        // The flag is cleared after it is read, so returning to the menu later without finishing
        // the last level hides the winner objects again.
        PlayerPrefs.SetString("Winner", "False");
        

        if (PlayerPrefs.GetString("Sound", "ON").Equals("ON"))
        {          
            soundButton.image.sprite = soundOnSprite;
        }
        else
        {
            soundButton.image.sprite = soundOffSprite;
        }

        if (PlayerPrefs.GetString("Music", "ON").Equals("ON"))
        {
            // A scene without a music button is allowed here: the sprite is skipped, but playback
            // still follows the stored setting.
            if (musicButton != null)
            {
                musicButton.image.sprite = musicOnSprite;
            }
            // All Awake calls in a scene run before any Start, so the one surviving
            // MyBackgroundMusic already has its AudioSource set up.
            FindObjectOfType<MyBackgroundMusic>().PlayMusic();
        }
        else
        {
            if (musicButton != null)
            {
                musicButton.image.sprite = musicOffSprite;
            }
            FindObjectOfType<MyBackgroundMusic>().StopMusic();
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void StartGame()
    {        
        SceneManager.LoadScene("Level1");        
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void SoundOnOff()
    {
        if (PlayerPrefs.GetString("Sound", "ON").Equals("ON"))
        {
            PlayerPrefs.SetString("Sound", "OFF");
            soundButton.image.sprite = soundOffSprite;
        }
        else
        {
            PlayerPrefs.SetString("Sound", "ON");
            soundButton.image.sprite = soundOnSprite;
        }
    }

    public void MusicOnOff()
    {
        // The setting is read before it is changed, so each call turns music off if it was "ON" or
        // missing and turns it on otherwise.
        if (PlayerPrefs.GetString("Music", "ON").Equals("ON"))
        {
            PlayerPrefs.SetString("Music", "OFF");
            musicButton.image.sprite = musicOffSprite;
            FindObjectOfType<MyBackgroundMusic>().StopMusic();
        }
        else
        {
            PlayerPrefs.SetString("Music", "ON");
            musicButton.image.sprite = musicOnSprite;
            FindObjectOfType<MyBackgroundMusic>().PlayMusic();
        }
    }

    

}
