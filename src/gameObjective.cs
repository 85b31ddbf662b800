/*
 * Runs the 180-second countdown that opens the exit door and shows it as mm:ss in the attached
 * Text. When the count reaches zero while the timer is enabled, it calls the Finish object's
 * enableDoor, stops itself and plays the open clip. playerController calls stopTimer on death and
 * resetTimer on each start or restart. Both methods send an analytics event that carries the time
 * left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class gameObjective : MonoBehaviour
{
    private float timeUntilDoorOpens;
    public AudioClip start;
    public AudioClip open;

    private bool enableTimer;
    private Text timer;

    private AudioSource theAudioSource;

    // Start is called before the first frame update
    void Start()
    {
        timeUntilDoorOpens = 180f;
        timer = this.GetComponent<Text>();
        theAudioSource = this.GetComponent<AudioSource>();
        resetTimer();
        theAudioSource.clip = start;
        theAudioSource.volume = 1;
        theAudioSource.Pause();
        theAudioSource.Play();
    }

    private void FixedUpdate()
    {
        timeUntilDoorOpens -= Time.deltaTime;

        // The count keeps running below zero after the timer stops. enableTimer is what limits
        // this block to one run per round.
        if(timeUntilDoorOpens <= 0 && enableTimer)
        {
            GameObject.FindGameObjectsWithTag("Finish")[0].GetComponent<doorScript>().enableDoor();
            stopTimer();
            theAudioSource.clip = open;
            theAudioSource.volume = 1;
            theAudioSource.Play();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("ok?");

    }

    public void stopTimer()
    {
        enableTimer = false;
        Analytics.CustomEvent("stopTimer",  new Dictionary<string, object>
      {
        { "timeUntilDoorOpens", timeUntilDoorOpens }
        });
    }

    public void resetTimer()
    {
        // The event is sent before the reset, so it records the time left in the round being
        // replaced.
        Analytics.CustomEvent("resetGame", new Dictionary<string, object>
      {
        { "timeUntilDoorOpens", timeUntilDoorOpens }
        });
        timeUntilDoorOpens = 180f;
        enableTimer = true;
        // Resetting the timer also hides the door, so every restart hides the exit again.
        GameObject.FindGameObjectsWithTag("Finish")[0].GetComponent<doorScript>().resetDoor();
        theAudioSource.clip = start;
        theAudioSource.volume = 1;
        theAudioSource.Play();
    }
    // Update is called once per frame
    void Update()
    {
        if (enableTimer)
        {
            // For example, 125.7 seconds gives 2 minutes and (int)125.7 - 120 = 5 seconds, shown
            // as 02:05. Each branch pads whichever part is below 10.
            int gameMinutes = (int)Mathf.Floor(timeUntilDoorOpens/60);
            int gameSeconds = (int)timeUntilDoorOpens - (gameMinutes * 60);
            if(gameMinutes < 10 && gameSeconds < 10)
            {
                timer.text = "0" + gameMinutes + ":0" + gameSeconds;
            }
            else if(gameMinutes < 10)
            {
                timer.text = "0" + gameMinutes + ":" + gameSeconds;
            }
            else if(gameSeconds < 10)
            {
                timer.text = gameMinutes + ":0" + gameSeconds;
            }
            else
            {
                timer.text = gameMinutes + ":" + gameSeconds;
            }
        }
        else
        {
            // The text is blank whenever the timer is stopped, which is after death or once the
            // door opens.
            timer.text = "";
        }
    }
}
