/*
 * Draws the player's health as the width of the bar, plays a random clip from gieger each time
 * health falls to the next multiple of 5, and switches to the kill screen while the player is
 * dead. It reads playerController's health and isDead every frame.
 */
using UnityEngine;

public class healthBar : MonoBehaviour
{
    private SpriteRenderer myrenderer;
    public AudioClip[] gieger;
    private AudioSource theAudioSource;
    private float lastHealthCheck;
    private bool flashHealth;

    // Start is called before the first frame update
    void Start()
    {
        myrenderer = this.GetComponent<SpriteRenderer>();
        theAudioSource = this.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is set whenever health drops past a whole number. It only fires when the stored
        // health's whole part is a multiple of 5, so the sound plays at 95.x, 90.x and so on.
        // Indexes 0 to 7 require at least eight clips.
        if (flashHealth && (int)lastHealthCheck % 5 == 0)
        {
            theAudioSource.clip = gieger[Random.Range(0, 8)];
            theAudioSource.volume = 0.2f;
            theAudioSource.Play();
            flashHealth = false;
        }

        playerController thePlayer = GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<playerController>();
        float healthScaler = thePlayer.health;
        if (Mathf.Floor(lastHealthCheck) > Mathf.Floor(healthScaler))
        {
            flashHealth = true;
        }

        lastHealthCheck = healthScaler;
        // Width is health/10, so full health of 100 gives a scale of 10 and 0 gives 0.
        this.transform.localScale = new Vector3(healthScaler/10, .5f, 1);

        if (GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<playerController>().isDead)
        {
            myrenderer.enabled = false;
            GameObject.FindGameObjectsWithTag("Killscreen")[0].GetComponent<SpriteRenderer>().enabled = true;
            GameObject.FindGameObjectsWithTag("Healthbarbackground")[0].GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
