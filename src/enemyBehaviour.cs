/*
 * Moves an enemy that runs from the player and, when hungry, walks to the nearest bush that has
 * berries. FixedUpdate does all the work. Fear is checked first and takes precedence, hunger grows
 * by one unit per second, and bushBehaviour lowers it through eatBerries when the enemy touches a
 * bush with berries.
 */
using UnityEngine;

public class enemyBehaviour : MonoBehaviour
{
    private float runSpeed = 3;
    private float walkSpeed = 2;

    private bool isScared;
    private float isScaredTimer;
    private float hunger;

    // Start is called before the first frame update
    void Start()
    {
        hunger = Random.Range(2f, 8f);
    }

    private void FixedUpdate()
    {
        float size = 2.5f;
        Vector2 PlayerLoc = GameObject.FindGameObjectsWithTag("Player")[0].transform.position;
        Vector2 enemyLoc = this.transform.position;
        float distanceToEnemy = Vector2.Distance(PlayerLoc, enemyLoc);
        // Every step within 2.5 units draws a new fear time of 4 to 8 seconds, so the countdown
        // only starts once the player is out of range.
        if (distanceToEnemy < size)
        {
            isScared = true;
            isScaredTimer = Random.Range(4f, 8f);
        }
        hunger += Time.deltaTime;
        if (isScared)
        {
            isScaredTimer -= Time.deltaTime;
            if (isScaredTimer <= 0)
            {
                isScared = false;
                isScaredTimer = 0;
            }
            // A negative step makes MoveTowards move away from the player at runSpeed. The +90
            // offset here and the -90 offset used when walking to a bush differ by 180 degrees, so
            // in both cases the sprite gets the same turn relative to its direction of travel.
            this.transform.position = Vector2.MoveTowards(this.transform.position, PlayerLoc, -1 * runSpeed * Time.deltaTime);
            Vector2 direction = PlayerLoc - enemyLoc;
            direction.Normalize();
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

            this.transform.rotation = Quaternion.Euler(0, 0, angle + 90);
        }
        // Hunger starts at 2 to 8, so an enemy first looks for berries after 2 to 8 seconds. The
        // search can also run in the same step in which fear ends.
        if (!isScared && hunger > 10)
        {
            GameObject[] bushes = GameObject.FindGameObjectsWithTag("Bush");
            // Null means no bush has berries, and the enemy then stays where it is.
            if (GetClosestBushWithBerries(bushes) != null)
            {
                Vector2 closestBushLoc = GetClosestBushWithBerries(bushes).position;
                this.transform.position = Vector2.MoveTowards(this.transform.position, closestBushLoc, walkSpeed * Time.deltaTime);
                Vector2 direction = closestBushLoc - enemyLoc;
                direction.Normalize();
                float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

                this.transform.rotation = Quaternion.Euler(0, 0, angle - 90);
            }
        }
    }

    public void eatBerries(int berries)
    {
        // Three berries take 60 off hunger. An enemy that eats at 10.5 drops to -49.5 and waits
        // about 60 seconds before it searches again.
        hunger -= 20 * berries; 
    }

    /// <summary>
    /// Scans the bushes one by one, skips bare ones, and keeps the nearest by 2D distance. It
    /// returns null for an empty array or when no bush has berries. Every object in the array must
    /// carry bushBehaviour.
    /// </summary>
    private Transform GetClosestBushWithBerries(GameObject[] bushes)
    {
        Transform closestBush = null;
        float minDist = Mathf.Infinity;
        Vector2 currentPos = this.transform.position;
        foreach (GameObject bush in bushes)
        {
            if(bush.GetComponent<bushBehaviour>().hasBerries)
            {
                float dist = Vector2.Distance(bush.transform.position, currentPos);
                if (dist < minDist)
                {
                    closestBush = bush.transform;
                    minDist = dist;
                }
            }
            
        }
        return closestBush;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
