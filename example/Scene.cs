using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part that a scene would do: the game objects with their tags, components and
/// public fields. The sounds and sprites are blank placeholders with names.
/// </summary>
public static class Scene
{
    private static readonly Vector2[] bushPlaces = { new Vector2(2, 1), new Vector2(-2, 1.5f), new Vector2(1.5f, -2), new Vector2(-1.5f, -2.5f) };
    private static readonly Vector2[] animalPlaces = { new Vector2(4, 3), new Vector2(-4, -3) };
    private static readonly Vector2 doorPlace = new Vector2(4, -4);

    public static void Build()
    {
        // Reset comes first because every new GameObject joins the engine's list, so a second
        // Build would otherwise keep the old scene's objects.
        Engine.Reset();
        GameObject player = Make("Player", "Player", Vector2.zero);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<AudioSource>();
        // Each step keeps 1 / (1 + 10 * 0.02) = 1/1.2 of the player's velocity.
        player.AddComponent<Rigidbody2D>().drag = 10;
        foreach (Vector2 place in bushPlaces)
        {
            GameObject bushObject = Make("Bush", "Bush", place);
            bushObject.AddComponent<SpriteRenderer>();
            bushBehaviour bush = bushObject.AddComponent<bushBehaviour>();
            bush.withBerries = new Sprite("bush with berries");
            bush.withoutBerries = new Sprite("bush without berries");
        }
        foreach (Vector2 place in animalPlaces)
        {
            // It is named Animal but tagged Enemy, and Status and the tests find animals by the
            // tag.
            GameObject animal = Make("Animal", "Enemy", place);
            animal.AddComponent<SpriteRenderer>();
            animal.AddComponent<enemyBehaviour>();
        }
        // doorScript, gameObjective and playerController are added in the order their Start must
        // run: each uses what the one before set up.
        GameObject door = Make("Door", "Finish", doorPlace);
        door.AddComponent<SpriteRenderer>();
        door.AddComponent<AudioSource>();
        door.AddComponent<doorScript>().finish = new AudioClip("finish");
        GameObject controller = Make("GameController", "GameController", Vector2.zero);
        controller.AddComponent<Text>();
        controller.AddComponent<AudioSource>();
        gameObjective objective = controller.AddComponent<gameObjective>();
        objective.start = new AudioClip("start");
        objective.open = new AudioClip("open");
        GameObject bar = Make("Healthbar", "Healthbar", Vector2.zero);
        bar.AddComponent<SpriteRenderer>();
        bar.AddComponent<ParticleSystem>();
        bar.AddComponent<AudioSource>();
        bar.AddComponent<healthBar>().gieger = Enumerable.Range(0, 8).Select(i => new AudioClip("gieger" + i)).ToArray();
        Make("Healthbarbackground", "Healthbarbackground", Vector2.zero).AddComponent<SpriteRenderer>();
        Make("Killscreen", "Killscreen", Vector2.zero).AddComponent<SpriteRenderer>();
        GameObject camera = Make("Camera", "MainCamera", Vector2.zero);
        // The camera sits 10 units behind the plane, and the tests expect z to stay -10.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<cameraController>().target = player.transform;
        // This is added last, after objects made later, so its Start runs after those of the door
        // and the objective.
        playerController playerScript = player.AddComponent<playerController>();
        playerScript.eat = new AudioClip("eat");
        playerScript.die = new AudioClip("die");
        playerScript.lowhealth = new AudioClip("lowhealth");
    }

    private static GameObject Make(string name, string tag, Vector2 place)
    {
        // Lookups go by tag, and objects come back in making order, so a tag's [0] is its first
        // made object.
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = place;
        return made;
    }
}
