/*
 * Tracks whether the player is alive and whether the run has started. It also drives the loading
 * text, the screen fade and the song, and turns trigger hits into checkpoint saves, death or a
 * scene change. Start launches a coroutine that waits, seeks the song to a start time for the
 * saved level, plays it, and then sets active and fade; PlayerControl reads alive and active every
 * frame. Update fades the canvas image out once the run starts, or fades it in while lowering the
 * volume after a death. Escape loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerInfo : MonoBehaviour
{
    public bool isAlive()
    {
        return alive;
    }

    public bool isActive()
    {
        return active;
    }

    private bool alive = true;
    public int level;
    public AudioSource song;
    /// <summary>
    /// Stays true until the first fading frame. While it is true, updateText reschedules itself
    /// every second.
    /// </summary>
    private bool loading = true;
    private bool fade;
    public Canvas canvas;
    private float alpha;
    /// <summary>
    /// Set once the intro wait ends and never cleared in this class.
    /// </summary>
    private bool active;

    private void Awake()
    {
        level = PlayerPrefs.GetInt("level");
        Screen.SetResolution(680, 320, false);
    }

    private void Start()
    {
        level = PlayerPrefs.GetInt("level");
        // GameObject.Find needs an active object with exactly this name; if there is none,
        // GetComponent is called on null and throws.
        song = GameObject.Find("Song - Complete").GetComponent<AudioSource>();
        StartCoroutine(playSong());
        Invoke("updateText", 1);
    }

    IEnumerator playSong()
    {
        // The 10-second wait applies to every level. For level 1 the song starts 5.5 seconds after
        // that.
        yield return new WaitForSeconds(10);

        if (level == 1)
        {
            song.time = 0;
            song.PlayDelayed(5.5f);
        }
        else if (level == 2)
        {
            // AudioSource.time seeks in seconds, so each later level starts partway through the
            // same clip.
            song.time = 88.0255f;
            song.Play();
        }
        else if (level == 3)
        {
            song.time = 168;
            song.Play();
        }
        else if (level == 4)
        {
            song.time = 253;
            song.Play();
        }
        else if (level == 5)
        {
            song.time = 350;
            song.Play();
        }
        else if (level == 6)
        {
        }

        // Every level reaches this line, including 6 and unknown values that play no song, so the
        // run always starts.
        fade = true;
        active = true;
    }

    void updateText()
    {
        // Steps the label once a second through Loading, Loading ., Loading . ., Loading . . . and
        // back to the start. Any other text resets to Loading.
        Text text = GameObject.Find("LoadingText").GetComponent<Text>();
        if (loading)
        {
            if (text.text == "Loading")
            {
                text.text = "Loading .";
            }
            else if (text.text == "Loading .")
            {
                text.text = "Loading . .";
            }
            else if (text.text == "Loading . .")
            {
                text.text = "Loading . . .";
            }
            else
            {
                text.text = "Loading";
            }

            // Rescheduling stops once Update clears loading.
            Invoke("updateText", 1);
        }
        else
        {
            
        }
    }

    private void Update()
    {
        if (fade)
        {
            loading = false;

            if (!alive)
            {
                // Reads alpha back from the image so the fade continues from its current value. At
                // 0.5 per second, going from 0 to 1 takes two seconds, the same as the delay
                // before the reload.
                alpha = canvas.GetComponentInChildren<Image>().color.a;
                alpha += 0.5f * Time.deltaTime;
                canvas.GetComponentInChildren<Image>().color = new Color(0, 0, 0, alpha);
                // Starting from a volume of 1, this reaches 0 in about 1.33 seconds.
                song.volume -= 0.75f * Time.deltaTime;
            
                if (alpha >= 255)
                {
                    fade = false;
                }
            }
            else
            {
                // The loading label is hidden again on every fading frame until alpha reaches 0.
                Text text = GameObject.Find("LoadingText").GetComponent<Text>();
                text.enabled = false;
                alpha = canvas.GetComponentInChildren<Image>().color.a;
                alpha -= 0.5f * Time.deltaTime;
                canvas.GetComponentInChildren<Image>().color = new Color(0, 0, 0, alpha);

                // After this, fade stays off unless a death sets it again.
                if(alpha <= 0)
                {
                    fade = false;
                }
            }
        }

        if (Input.GetKeyDown("escape"))
        {
            SceneManager.LoadScene("Menu copy");
            Cursor.visible = true;
        }
    }

    /// <summary>
    /// Triggers are told apart only by the other object's name. Any name not listed below counts as
    /// a hazard and kills the player.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "TownAudioTrigger")
        {

        }
        else if (other.gameObject.name == "TownCheckpoint")
        {
            // unlocked only rises here, so passing an earlier checkpoint never lowers it. Saving
            // level makes a reload resume from this checkpoint.
            if (PlayerPrefs.GetInt("unlocked") < 2)
            {
                PlayerPrefs.SetInt("unlocked", 2);
            }
            PlayerPrefs.SetInt("level", 2);
            level = 2;
        }
        else if (other.gameObject.name == "LakeAudioTrigger")
        {

        }
        else if (other.gameObject.name == "LakeCheckpoint")
        {
            if (PlayerPrefs.GetInt("unlocked") < 3)
            {
                PlayerPrefs.SetInt("unlocked", 3);
            }
            PlayerPrefs.SetInt("level", 3);
            level = 3;
        }
        else if (other.gameObject.name == "MountainAudioTrigger")
        {

        }
        else if (other.gameObject.name == "MountainCheckpoint")
        {
            if (PlayerPrefs.GetInt("unlocked") < 4)
            {
                PlayerPrefs.SetInt("unlocked", 4);
            }
            PlayerPrefs.SetInt("level", 4);
            level = 4;
        }
        else if (other.gameObject.name == "VolcanoAudioTrigger")
        {

        }
        else if (other.gameObject.name == "VolcanoCheckpoint")
        {
            if (PlayerPrefs.GetInt("unlocked") < 5)
            {
                PlayerPrefs.SetInt("unlocked", 5);
            }
            PlayerPrefs.SetInt("level", 5);
            level = 5;
        }
        else if (other.gameObject.name == "CreditsCheckpoint")
        {
            if (PlayerPrefs.GetInt("unlocked") < 6)
            {
                PlayerPrefs.SetInt("unlocked", 6);
            }
            PlayerPrefs.SetInt("level", 6);
            level = 6;
            SceneManager.LoadScene("Credits");
        }
        else if (other.gameObject.name == "CreditsAudioTrigger")
        {
            // Switches song to the credits source; the previous source is not stopped here.
            song = GameObject.Find("Song - Credits").GetComponent<AudioSource>();
            song.Play();
        }
        else
        {
            // Blends into the squirm animation over 0.2 seconds. Setting alive false stops mouse
            // control, fades the screen to black and reloads the scene after 2 seconds.
            gameObject.GetComponent<Animation>().CrossFade("sala_Squirm", 0.2f);
            alive = false;
            fade = true;
            StartCoroutine(delayLoadScene(2f));
        }
    }

    IEnumerator delayLoadScene(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // The reloaded scene reads the level from PlayerPrefs, which a checkpoint may have raised.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
