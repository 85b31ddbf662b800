/*
 * Keeps track of whether a bush has berries. It starts with berries about four times in five,
 * grows them back some time after losing them, and gives 3 berries to the player or to any enemy
 * that comes within 0.5 units. FixedUpdate handles the berry state and the contact checks, and
 * Update only picks the sprite from hasBerries, which enemyBehaviour also reads when it chooses a
 * bush to walk to.
 */
using UnityEngine;

public class bushBehaviour : MonoBehaviour
{
    public Sprite withoutBerries;
    public Sprite withBerries;
    public bool hasBerries = true;
    private float regrowTimer;

    // Start is called before the first frame update
    void Start()
    {
        regrowTimer = 0;
        // Range(0, 100) > 20 holds about 80% of the time. A bare bush gets a head start of 0 to 10
        // on its timer, so it regrows after 10 to 20 seconds.
        if (Random.Range(0f, 100f) > 20)
        {
            hasBerries = true;
        }
        else
        {
            hasBerries = false;
            regrowTimer = Random.Range(0f, 10f);
        }
    }

    private void FixedUpdate()
    {
        if (!hasBerries)
        {
            regrowTimer += Time.deltaTime;
        }
        // Berries regrow once the timer passes 20, so a bush eaten with the timer reset to 5
        // regrows 15 seconds later. After regrowth the timer stays above 20 until the next contact
        // resets it.
        if (regrowTimer > 20)
        {
            hasBerries = true;
        }
        float size = 0.5f;
        Vector3 PlayerLoc = GameObject.FindGameObjectsWithTag("Player")[0].transform.position;
        Vector3 bushLoc = this.transform.position;
        float distanceToPlayer = Vector2.Distance(PlayerLoc, bushLoc);
        if (distanceToPlayer < size)
        {
            if (this.hasBerries)
            {
                GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<playerController>().eatBerries(3);
            }
            // Contact clears the berries and restarts the timer even on a bare bush, so a bush
            // cannot regrow while someone stays within range.
            this.hasBerries = false;
            regrowTimer = Random.Range(0f, 5f);
        }

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        bushLoc = this.transform.position;
        foreach (GameObject enemy in enemies)
        {
            Vector2 enemypos = enemy.transform.position;
            float distanceFromChecked = Vector2.Distance(enemypos, bushLoc);
            if (distanceFromChecked < size)
            {
                if (this.hasBerries)
                {
                    enemy.GetComponent<enemyBehaviour>().eatBerries(3);
                }
                this.hasBerries = false;
                regrowTimer = Random.Range(0f, 5f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (hasBerries)
        {
            this.GetComponent<SpriteRenderer>().sprite = withBerries;
        }
        else
        {
            this.GetComponent<SpriteRenderer>().sprite = withoutBerries;
        }
    }
}
