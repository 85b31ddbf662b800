/*
 * Controls the exit door. The door stays hidden until gameObjective's countdown calls enableDoor,
 * and resetDoor hides it again and shows the player sprite. Once the door is shown, the player
 * coming within 0.5 units ends the round: the finish clip plays, the player is hidden and marked
 * dead, and the health particles stop. Because isDead is set, playerController's restart path and
 * healthBar's kill screen take over from there.
 */
using UnityEngine;

public class doorScript : MonoBehaviour
{
    private AudioSource theAudioSource;
    public AudioClip finish;
    private bool doorEnabled;
    private SpriteRenderer theRenderer;
    private bool gameEnd;
    // Start is called before the first frame update
    void Start()
    {
        // The renderer has to be fetched before resetDoor runs, because resetDoor disables it.
        theRenderer = this.GetComponent<SpriteRenderer>();
        theAudioSource = this.GetComponent<AudioSource>();
        resetDoor();
    }

    public void resetDoor()
    {
        gameEnd = false;
        doorEnabled = false;
        theRenderer.enabled = false;
        GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<SpriteRenderer>().enabled = true;
    }

    public void enableDoor()
    {
        doorEnabled = true;
        theRenderer.enabled = true;
    }

    private void FixedUpdate()
    {
        if (doorEnabled && !gameEnd)
        {
            float size = 0.5f;
            Vector3 PlayerLoc = GameObject.FindGameObjectsWithTag("Player")[0].transform.position;
            Vector3 doorLoc = this.transform.position;
            float distanceFromPlayer = Vector2.Distance(PlayerLoc, doorLoc);
            if (distanceFromPlayer < size)
            {
                // gameEnd limits the end sequence to one run until resetDoor clears it.
                this.gameEnd = true;
                theAudioSource.clip = finish;
                theAudioSource.volume = 1f;
                theAudioSource.Pause();
                theAudioSource.Play();
                GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<SpriteRenderer>().enabled = false;
                GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<playerController>().isDead = true;
                theRenderer.enabled = false;
                ParticleSystem theparticles = GameObject.FindGameObjectsWithTag("Healthbar")[0].GetComponent<ParticleSystem>();
                var theemission = theparticles.emission;
                theemission.rateOverTime = 0;

            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
