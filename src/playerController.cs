/*
 * Controls the player. It moves a Rigidbody2D from the arrow keys or device tilt, drains health at
 * decayRate per second, and handles death and restart. The player dies when health reaches 0 or
 * when doorScript sets isDead. After 4 seconds dead, any movement key, Space or tilt restores the
 * starting state and calls gameObjective.resetTimer. eatBerries, called by bushBehaviour, adds
 * health but also speeds up the drain. The Healthbar object's particle emission rate is kept equal
 * to decayRate, and it is set to 0 on death.
 */
using UnityEngine;

public class playerController : MonoBehaviour
{
    private Rigidbody2D theRigidBody;

    private float acceleration = 2000;
    public float health = 100;
    public float decayRate = 3;
    private AudioSource theAudioSource;
    public AudioClip eat;
    public AudioClip die;
    public AudioClip lowhealth;
    private float lowhealthTimer;
    private bool facingRight = true;

    public bool isDead;
    private float deathTimer;
    // Start is called before the first frame update
    void Start()
    {
        theRigidBody = this.GetComponent<Rigidbody2D>();
        theAudioSource = this.GetComponent<AudioSource>();
        isDead = false;
        // These resets mirror the restart branch in FixedUpdate, which repeats them. A change here
        // needs the same change there.
        GameObject.FindGameObjectsWithTag("Killscreen")[0].GetComponent<SpriteRenderer>().enabled = false;
        GameObject.FindGameObjectsWithTag("Healthbar")[0].GetComponent<SpriteRenderer>().enabled = true;
        health = 100;
        decayRate = 3;
        this.transform.position = new Vector2(0, 0);
        ParticleSystem theparticles = GameObject.FindGameObjectsWithTag("Healthbar")[0].GetComponent<ParticleSystem>();
        var theemission = theparticles.emission;
        theemission.rateOverTime = decayRate;
        GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<gameObjective>().resetTimer();
    }

    private void FixedUpdate()
    {

        if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Q))
        {
            Application.Quit();
        }

        lowhealthTimer += Time.deltaTime;

        // lowhealthTimer grows every step, so the warning repeats at most once a second while
        // health is at or below 10 and the player is alive.
        if(health <= 10 && !isDead && lowhealthTimer>1)
        {
            theAudioSource.clip = lowhealth;
            theAudioSource.volume = 1;
            theAudioSource.Play();
            lowhealthTimer = 0;
        }

        // A death from lost health flips the sprite upside down and plays the death clip. A door
        // finish sets isDead directly and skips this block.
        if(health <= 0 && !isDead)
        {
            isDead = true;
            this.transform.localScale = new Vector3(1, -1, 1);
            theAudioSource.clip = die;
            theAudioSource.volume = 1;
            theAudioSource.Play();
            GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<gameObjective>().stopTimer();

            ParticleSystem theparticles = GameObject.FindGameObjectsWithTag("Healthbar")[0].GetComponent<ParticleSystem>();
            var theemission = theparticles.emission;
            theemission.rateOverTime = 0;

        }
        if (isDead == false)
        {
            // At the starting rate of 3 per second, 100 health with no food lasts about 33
            // seconds.
            health -= decayRate * Time.deltaTime;
            // Vertical and horizontal input are checked in separate chains, so diagonal input
            // pushes on both axes, and tilt counts once it passes 0.1 in either direction. Force
            // is scaled by the step time, for example 0.02 × 2000 = 40 per step.
            if (Input.GetKey(KeyCode.UpArrow) || Input.acceleration.y > 0.1f)
            {
                theRigidBody.AddForce(Vector3.up * Time.deltaTime * acceleration);
  
            }
            else if (Input.GetKey(KeyCode.DownArrow) || Input.acceleration.y < -0.1f)
            {
                theRigidBody.AddForce(Vector3.down * Time.deltaTime * acceleration);
 
            }
            if (Input.GetKey(KeyCode.RightArrow) || Input.acceleration.x > 0.1f)
            {
                theRigidBody.AddForce(Vector3.right * Time.deltaTime * acceleration);
                facingRight = true;
                
            }
            else if (Input.GetKey(KeyCode.LeftArrow) ||  Input.acceleration.x < -0.1f)
            {
                theRigidBody.AddForce(Vector3.left * Time.deltaTime * acceleration);
                facingRight = false;

            }

            // Mirroring x turns the sprite. The facing direction stays the same when there is no
            // horizontal input.
            if (facingRight)
            {
                this.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                this.transform.localScale = new Vector3(-1, 1, 1);
            }
        }
        if(isDead == true)
        {
            deathTimer += Time.deltaTime;

            // Input is ignored for the first 4 seconds after death.
            if(deathTimer > 4)
            {
                if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.UpArrow) || Input.acceleration.y > 0.1f || Input.GetKey(KeyCode.DownArrow) || Input.acceleration.y < -0.1f || Input.GetKey(KeyCode.RightArrow) || Input.acceleration.x > 0.1f || Input.GetKey(KeyCode.LeftArrow) || Input.acceleration.x < -0.1f)
                {
                    isDead = false;
                    GameObject.FindGameObjectsWithTag("Killscreen")[0].GetComponent<SpriteRenderer>().enabled = false;
                    GameObject.FindGameObjectsWithTag("Healthbar")[0].GetComponent<SpriteRenderer>().enabled = true;
                    health = 100;
                    decayRate = 3;
                    this.transform.position = new Vector2(0, 0);
                    ParticleSystem theparticles = GameObject.FindGameObjectsWithTag("Healthbar")[0].GetComponent<ParticleSystem>();
                    var theemission = theparticles.emission;
                    theemission.rateOverTime = decayRate;
                    GameObject.FindGameObjectsWithTag("GameController")[0].GetComponent<gameObjective>().resetTimer();
                    // deathTimer and the health bar background are reset only here, not in Start.
                    deathTimer = 0;
                    GameObject.FindGameObjectsWithTag("Healthbarbackground")[0].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void eatBerries(int berries)
    {
        // Each berry adds 10 health, capped at 100, and adds 0.025 to the drain. One bush (3
        // berries) gives 30 health and raises the decay rate from 3 to 3.075 per second.
        health += 10*berries;
        if (health>100)
        {
            health = 100;
        }

        decayRate += 0.025f*berries;

        theAudioSource.clip = eat;
        theAudioSource.volume = 1;
        theAudioSource.Play();

        ParticleSystem theparticles = GameObject.FindGameObjectsWithTag("Healthbar")[0].GetComponent<ParticleSystem>();
        var theemission = theparticles.emission;
        theemission.rateOverTime = decayRate;
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("cowabunga");

    }
}
