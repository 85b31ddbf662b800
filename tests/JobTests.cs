using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's scene and input are shared by all, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, each on the example's scene after its first step, with the keys
/// held as a player would.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        // Building and then taking one step means every Start has run before a test, and that step
        // already counts 0.02 s of time and drain.
        Scene.Build();
        Engine.Step();
    }

    private static GameObject Find(string tag) => GameObject.FindGameObjectsWithTag(tag)[0];

    private static GameObject Player => Find("Player");

    private static playerController Controller => Player.GetComponent<playerController>();

    private static bushBehaviour[] Bushes => GameObject.FindGameObjectsWithTag("Bush").Select(b => b.GetComponent<bushBehaviour>()).ToArray();

    private static bool Shown(string tag) => Find(tag).GetComponent<SpriteRenderer>().enabled;

    private static List<AudioClip> Played(string tag) => Find(tag).GetComponent<AudioSource>().played;

    private static float Particles => Find("Healthbar").GetComponent<ParticleSystem>().emission.rateOverTime;

    private static string Timer => Find("GameController").GetComponent<Text>().text;

    private static void Run(float seconds, params KeyCode[] keys)
    {
        // This replaces the held keys and leaves the tilt as it is; 0.5 s runs 25 steps of 0.02 s.
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int step = 0; step < Math.Round(seconds / Time.deltaTime); step++)
        {
            Engine.Step();
        }
    }

    /// <summary>
    /// Runs with the player's health topped up every 10 seconds, so that the round goes on.
    /// </summary>
    private static void Survive(float seconds)
    {
        // The run goes in chunks of at most 10 s, so 54.28 s runs as five of 10 and one of 4.28;
        // the 0.01 margin absorbs float error in left.
        for (float left = seconds; left > 0.01f; left -= 10)
        {
            Controller.health = 100;
            Run(Math.Min(left, 10));
        }
    }

    private static void ParkAnimals()
    {
        // Moved far from the bushes and the player, no animal eats the bush under test.
        foreach (GameObject animal in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            animal.transform.position = new Vector3(-100, -100, 0);
        }
    }

    [Fact]
    public void J1_ArrowsAndTiltPushThePlayerThatFacesTheLastWayTaken()
    {
        Assert.Equal(Vector3.zero, Player.transform.position);
        Run(0.02f, KeyCode.RightArrow);
        // One step from rest gives velocity = F * 0.02 / 1.2, so this expects a push of 40.
        Assert.Equal(40 / 1.2f * Time.deltaTime, Player.GetComponent<Rigidbody2D>().velocity.x, 4);
        Run(0.5f, KeyCode.RightArrow, KeyCode.UpArrow);
        Vector3 reached = Player.transform.position;
        Assert.True(reached.x > 0.5f && reached.y > 0.5f);
        Assert.Equal(1, Player.transform.localScale.x);
        Run(0.5f, KeyCode.LeftArrow);
        Assert.True(Player.transform.position.x < reached.x);
        Assert.Equal(-1, Player.transform.localScale.x);
        Input.acceleration = new Vector3(0, -0.5f, 0);
        Run(0.5f);
        Assert.True(Player.transform.position.y < reached.y);
    }

    [Fact]
    public void J2_HealthDrainsAndTheBarAndParticlesFollow()
    {
        Run(1);
        // The constructor's step plus 50 more make 1.02 s at 3 points a second.
        Assert.Equal(100 - 3 * 1.02f, Controller.health, 2);
        Assert.Equal(Controller.health / 10, Find("Healthbar").transform.localScale.x);
        Assert.Equal(3, Particles);
    }

    [Fact]
    public void J3_EatingABushWithBerriesFeedsThePlayerUpTo100AndEmptiesIt()
    {
        bushBehaviour bush = Bushes[0];
        bush.hasBerries = false;
        Controller.health = 50;
        Player.transform.position = bush.transform.position;
        Run(0.02f);
        // This is 50 less one step at 3 a second: 50 - 0.06.
        Assert.Equal(49.94f, Controller.health, 3);
        Assert.Empty(Played("Player"));

        bush.hasBerries = true;
        Run(0.02f);
        // Eating adds 30 and raises the drain to 3.075, which already applies in the same step.
        Assert.Equal(49.94f + 30 - 3.075f * 0.02f, Controller.health, 3);
        Assert.Equal(3.075f, Controller.decayRate, 4);
        Assert.Equal(3.075f, Particles, 4);
        Assert.Equal("eat", Played("Player").Last().name);
        Assert.False(bush.hasBerries);
        Assert.Same(bush.withoutBerries, bush.GetComponent<SpriteRenderer>().sprite);

        bush.hasBerries = true;
        Controller.health = 90;
        Run(0.02f);
        // 90 + 30 is capped at 100, less one step's drain.
        Assert.InRange(Controller.health, 99.9f, 100);
    }

    [Fact]
    public void J4_AnEatenBushRegrowsFifteenToTwentySecondsLater()
    {
        ParkAnimals();
        bushBehaviour bush = Bushes[0];
        bush.hasBerries = true;
        Player.transform.position = bush.transform.position;
        Run(0.02f);
        Player.transform.position = Vector3.zero;
        // The bush is still empty 14.9 s after eating and full again 20.1 s after.
        Run(14.9f);
        Assert.False(bush.hasBerries);
        Run(5.2f);
        Assert.True(bush.hasBerries);
        Assert.Same(bush.withBerries, bush.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void J5_AnimalsWaitWithoutBerriesWalkToBerriesAndFleeThePlayer()
    {
        GameObject[] animals = GameObject.FindGameObjectsWithTag("Enemy");
        Transform animal = animals[0].transform;
        foreach (bushBehaviour empty in Bushes)
        {
            empty.hasBerries = false;
        }
        Player.transform.position = new Vector3(50, 50, 0);
        Vector3 waiting = animal.position;
        Run(9);
        Assert.Equal(waiting, animal.position);

        bushBehaviour bush = Bushes[0];
        bush.hasBerries = true;
        // The other animal is sent away so it cannot reach this bush first.
        animals[1].transform.position = new Vector3(-50, -50, 0);
        animal.position = bush.transform.position + new Vector3(2, 0, 0);
        Run(0.5f);
        // Going from 2 units to 1 in 0.5 s means the animal walks 2 units a second.
        Assert.Equal(1, Vector2.Distance(animal.position, bush.transform.position), 3);
        Run(1);
        Assert.True(Vector2.Distance(animal.position, bush.transform.position) < 0.5f);
        Assert.False(bush.hasBerries);

        Player.transform.position = animal.position + new Vector3(1, 0, 0);
        Run(1);
        Assert.Equal(4, Vector2.Distance(animal.position, Player.transform.position), 3);
        // It left the range half a second ago; the player leaves now.
        Player.transform.position = new Vector3(50, 50, 0);
        Run(3.3f);
        Vector3 fleeing = animal.position;
        Run(0.1f);
        Assert.NotEqual(fleeing, animal.position);
        Run(4.2f);
        Vector3 calm = animal.position;
        Run(0.1f);
        Assert.Equal(calm, animal.position);
    }

    [Fact]
    public void J6_TheCountdownShowsMinutesAndSecondsThenOpensTheDoor()
    {
        Assert.Equal("start", Played("GameController")[0].name);
        // With 180 - 0.02 = 179.98 s left, the timer shows 02:59.
        Assert.Equal("02:59", Timer);
        Survive(54.28f);
        // 0.02 + 54.28 = 54.30 s have gone, and 180 - 54.30 = 125.70 s shows as 02:05.
        Assert.Equal("02:05", Timer);
        Survive(116.2f);
        // 170.5 s gone leaves 9.5 s, shown as 00:09.
        Assert.Equal("00:09", Timer);
        Assert.False(Shown("Finish"));
        Survive(10);
        Assert.True(Shown("Finish"));
        Assert.Equal("open", Played("GameController").Last().name);
        Assert.Equal("", Timer);
        Assert.Equal("stopTimer", UnityEngine.Analytics.Analytics.events.Last().name);
        // The value is the time left when the door opened: just past zero, within one step.
        Assert.InRange((float)UnityEngine.Analytics.Analytics.events.Last().data["timeUntilDoorOpens"], -0.03f, 0);
    }

    [Fact]
    public void J7_ReachingTheOpenDoorEndsTheRound()
    {
        // 181 s takes the round past the door opening at 180 s.
        Survive(181);
        Player.transform.position = Find("Finish").transform.position;
        Run(0.02f);
        Assert.Equal("finish", Played("Finish").Last().name);
        Assert.False(Shown("Player"));
        Assert.False(Shown("Finish"));
        Assert.True(Controller.isDead);
        Assert.Equal(0, Particles);
        Assert.False(Shown("Healthbar"));
        Assert.True(Shown("Killscreen"));
        Vector3 frozen = Player.transform.position;
        Run(1, KeyCode.RightArrow);
        Assert.Equal(frozen, Player.transform.position);
    }

    [Fact]
    public void J8_AtZeroHealthThePlayerDiesAndTheKillscreenShows()
    {
        Controller.health = 0.05f;
        Run(0.1f);
        Assert.True(Controller.isDead);
        Assert.Equal(-1, Player.transform.localScale.y);
        Assert.Equal("die", Played("Player").Last().name);
        Assert.Equal(0, Particles);
        Assert.Equal("", Timer);
        Assert.Equal("stopTimer", UnityEngine.Analytics.Analytics.events.Last().name);
        // The event gives the countdown left at death, within 0.1 s of 180.
        Assert.InRange((float)UnityEngine.Analytics.Analytics.events.Last().data["timeUntilDoorOpens"], 179.9f, 180);
        Assert.False(Shown("Healthbar"));
        Assert.False(Shown("Healthbarbackground"));
        Assert.True(Shown("Killscreen"));
    }

    [Fact]
    public void J9_InputRestartsTheRoundOnlyFourSecondsAfterDeath()
    {
        Controller.health = 0;
        Run(0.02f);
        // Held 3.9 s after death, the round does not restart; 0.2 s more passes 4 s and it does.
        Run(3.9f, KeyCode.Space);
        Assert.True(Controller.isDead);
        Run(0.2f, KeyCode.Space);
        Assert.False(Controller.isDead);
        Assert.InRange(Controller.health, 99.5f, 100);
        Assert.Equal(3, Controller.decayRate);
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.True(Shown("Player") && Shown("Healthbar") && Shown("Healthbarbackground"));
        Assert.False(Shown("Killscreen") || Shown("Finish"));
        Assert.Equal("02:59", Timer);
        Assert.Equal("resetGame", UnityEngine.Analytics.Analytics.events.Last().name);
        // Death at about 0.04 s plus the 4 s wait leaves about 176 s on the countdown.
        Assert.InRange((float)UnityEngine.Analytics.Analytics.events.Last().data["timeUntilDoorOpens"], 175.5f, 176.5f);
    }

    [Fact]
    public void J10_GeigerClicksEachFivePointsAndLowHealthWarnsOnceASecond()
    {
        Run(1.3f);
        Assert.Empty(Played("Healthbar"));
        // 1.32 s drains 3.96 points, so there is no click yet; 2.02 s drains 6.06, past 5, so
        // there is one.
        Run(0.7f);
        Assert.StartsWith("gieger", Assert.Single(Played("Healthbar")).name);
        Assert.Equal(0.2f, Find("Healthbar").GetComponent<AudioSource>().volume);
        Controller.health = 10;
        Run(1.5f);
        // The warning comes once a second, so two play within 1.5 s.
        Assert.Equal(2, Played("Player").Count(clip => clip.name == "lowhealth"));
    }

    [Fact]
    public void J11_TheCameraFollowsThePlayerSmoothlyTenUnitsBehind()
    {
        Run(1, KeyCode.RightArrow);
        Vector3 camera = Find("MainCamera").transform.position;
        // After 1 s the camera lags: it is past its start but still behind the player.
        Assert.InRange(camera.x, 0.1f, Player.transform.position.x - 0.1f);
        Run(3);
        camera = Find("MainCamera").transform.position;
        Assert.Equal(Player.transform.position.x, camera.x, 2);
        Assert.Equal(-10, camera.z, 3);
    }

    [Fact]
    public void J12_EscapeOrQQuitsMidRound()
    {
        Run(0.02f, KeyCode.Q);
        Assert.True(Application.quitCalled);
        // The flag stays set, so it is cleared before trying the second key.
        Application.quitCalled = false;
        Run(0.02f, KeyCode.Escape);
        Assert.True(Application.quitCalled);
    }
}
