using UnityEngine;

public class Princess : MonoBehaviour {

    private AudioSource audioSource;

	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Plays its sound each time an object tagged "Player" collides with it.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player"){
            audioSource.Play();
        }
    }
}
