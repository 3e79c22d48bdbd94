/*
 * Player controller that moves from the keyboard axes or from on-screen button flags. UI Down/Up
 * events set those flags, and Update reads them every frame. The player jumps only while touching
 * the "Forground" layer. Damage and heart pickups go to GameSession for life and sound. Picking up
 * a key waits two seconds, then loads the next build index, or sets "Winner" and returns to "Main"
 * when no next scene exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{

    private Rigidbody2D rb;

    [SerializeField]
    private float speed;

    [SerializeField]
    private float jumpForce;

    private Animator animator;

    [SerializeField]
    private GameObject keyParticleSystem;

    [SerializeField]
    private AudioClip hitClip, coinClip, keyClip, killEnemyClip;

    private AudioSource audioSource;

    private float originalJumpforce;

    private bool isClickButtonRight;
    private bool isClickButtonLeft;
    private bool isClickButtonJump;

    // Use this for initialization
    void Start() 
    {
        originalJumpforce = jumpForce;
        audioSource = FindObjectOfType<AudioSource>();
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }


    // Update is called once per frame
    void Update() 
    {

        float horizontal = Input.GetAxisRaw("Horizontal");

        if (horizontal != 0 || isClickButtonLeft || isClickButtonRight)
        {
            animator.SetBool("Run", true);
        }
        else
        {
            animator.SetBool("Run", false);
        }

        // Right wins when both directions are pressed. Example: with speed 5 and deltaTime 0.02,
        // the player moves 0.1 units this frame.
        if (horizontal > 0 || isClickButtonRight)
        {
            transform.position += Vector3.right * speed * Time.deltaTime;
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        else if(horizontal < 0 || isClickButtonLeft)
        {
            transform.position += Vector3.right * -speed * Time.deltaTime;
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }

        float vertical = Input.GetAxisRaw("Jump");

        // A steady upward force is added while the jump axis is held, on top of the velocity jump
        // below.
        if (vertical > 0 || isClickButtonJump)
        {
            rb.AddForce(Vector3.up * jumpForce);
        }
        
        if(Input.GetButtonDown("Jump") || isClickButtonJump)
        {
            // The first button jump raises jumpForce once, for example from 300 to 360. After that
            // jumpForce no longer equals the original value, so the boost does not compound, and
            // it also applies to keyboard jumps.
            if (isClickButtonJump && originalJumpforce == jumpForce) 
            {
                jumpForce *= 1.2f;
            }
            // The button flag is used up in the same frame, so one tap gives one jump attempt.
            isClickButtonJump = false;
            if (GetComponent<BoxCollider2D>().IsTouchingLayers(LayerMask.GetMask("Forground")))
            {
                // Velocity is replaced rather than added, which also sets horizontal velocity to
                // zero; walking moves the transform directly.
                rb.velocity = new Vector2(0f, jumpForce);
                animator.SetBool("Jump", true);
            }
        }
        

        
    }

    public void Hit(float hurtVal)
    {
        
        if (FindObjectOfType<GameSession>() != null)
        {
            // Damage is sent to GameSession as a negative value.
            FindObjectOfType<GameSession>().UpdateLife(-hurtVal);
            FindObjectOfType<GameSession>().MakeSound(hitClip);            
        }
        StartCoroutine(BlinkPlayer(2));
    }

    /// <summary>
    /// Hides and shows the sprite every 0.1 s. BlinkPlayer(2) means hidden, shown, hidden, shown,
    /// about 0.3 s in all.
    /// </summary>
    private IEnumerator BlinkPlayer(int numBlink) 
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        numBlink -= 1;
        if (numBlink > 0) {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(BlinkPlayer(numBlink));
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) 
    {
        if (collision.gameObject.tag == "Forground") {            
            animator.SetBool("Idle", true);
            animator.SetBool("Jump", false);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {       
        if (col.gameObject.tag == "Heart") {
            // A heart adds 100 life through the same UpdateLife call that Hit uses with a negative
            // value.
            FindObjectOfType<GameSession>().UpdateLife(100);
            Destroy(col.gameObject);
            FindObjectOfType<GameSession>().MakeSound(coinClip);
        }else if(col.gameObject.tag == "Key")
        {
            Destroy(col.gameObject);
            Instantiate(keyParticleSystem, gameObject.transform.position, Quaternion.identity);
            StartCoroutine(NextLevel());
            FindObjectOfType<GameSession>().MakeSound(keyClip);
        }
        
    }

    private IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(2f);
        int currentScene = SceneManager.GetActiveScene().buildIndex;        
        // Only the build index decides which scene loads; this name is just logged.
        string nextLevelName = "Level" + (currentScene + 1);
        Debug.Log("Level Name is: " + nextLevelName);
        string nextSceneStr = SceneUtility.GetScenePathByBuildIndex(currentScene + 1);
        // An index past the last scene gives an empty path. Example: if level index 3 is the last
        // of four scenes, index 4 has no path, so "Winner" is set and Menu shows the winner
        // objects.
        if (nextSceneStr != null && nextSceneStr.Length > 0)
        {
            SceneManager.LoadScene(currentScene + 1);
        }
        else
        {
            PlayerPrefs.SetString("Winner", "True");
            SceneManager.LoadScene("Main");
        }

    }


    public void KillEnemySound()
    {
        FindObjectOfType<GameSession>().MakeSound(killEnemyClip);
    }

    /// <summary>
    /// Moves a single frame's step. Held buttons instead use the flags that Update reads.
    /// </summary>
    public void MoveRight()
    {
        animator.SetBool("Run", true);
        transform.position += Vector3.right * speed * Time.deltaTime;
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
    }

    /// <summary>
    /// The Down/Up pairs keep a direction flag set for as long as the UI button is held.
    /// </summary>
    public void isClickButtonRightDown()
    {
        isClickButtonRight = true;
    }

    public void isClickButtonRightUp()
    {
        isClickButtonRight = false;
    }

    public void isClickButtonLeftDown()
    {
        isClickButtonLeft = true;
    }

    public void isClickButtonLeftUp()
    {
        isClickButtonLeft = false;
    }

    /// <summary>
    /// Has no Up counterpart because Update clears the jump flag itself.
    /// </summary>
    public void JumpButtonDown()
    {
        isClickButtonJump = true;
    }

}
