/*
 * Wires the level-select buttons and gates them by an unlocked count kept in PlayerPrefs. Awake
 * writes 6 to that key, and Start reads it back, so every button counts as unlocked. Start gives
 * each button a listener with a fixed index and swaps in the unlocked sprite for every index up to
 * the count. TaskOnClick loads a scene only if the clicked index is within the count, storing the
 * index under level first; index 6 opens Credits.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public Button lvl1Button;
    public Button lvl2Button;
    public Button lvl3Button;
    public Button lvl4Button;
    public Button lvl5Button;
    public Button creditsButton;

    public Sprite lvl1Sprite;
    public Sprite lvl2Sprite;
    public Sprite lvl3Sprite;
    public Sprite lvl4Sprite;
    public Sprite lvl5Sprite;
    public Sprite creditsSprite;

    int n;

    void Awake()
    {
        // Runs before Start, so the value read there is always 6 and any stored count is
        // overwritten.
        PlayerPrefs.SetInt("unlocked", 6);
    }

    void Start()
    {
        Button btn1 = lvl1Button.GetComponent<Button>();
        Button btn2 = lvl2Button.GetComponent<Button>();
        Button btn3 = lvl3Button.GetComponent<Button>();
        Button btn4 = lvl4Button.GetComponent<Button>();
        Button btn5 = lvl5Button.GetComponent<Button>();
        Button btn6 = creditsButton.GetComponent<Button>();


        // Each lambda passes its own fixed index, 1 to 6, with credits as 6.
        btn1.onClick.AddListener(() =>{TaskOnClick(1);});
        btn2.onClick.AddListener(() =>{TaskOnClick(2);});
        btn3.onClick.AddListener(() =>{TaskOnClick(3);});
        btn4.onClick.AddListener(() =>{TaskOnClick(4);});
        btn5.onClick.AddListener(() =>{TaskOnClick(5);});
        btn6.onClick.AddListener(() =>{TaskOnClick(6);});

        n = PlayerPrefs.GetInt("unlocked");
        Debug.Log(n);
        

        // Each case jumps with goto to the next lower one, so a count of n updates n sprites: n =
        // 3 sets levels 3, 2 and 1. Values above 6 or below 1 change no sprite.
        switch (n)
        {
            case 6:
                creditsButton.image.sprite = creditsSprite;
                goto case 5;

            case 5:
                lvl5Button.image.sprite = lvl5Sprite;
                goto case 4;

            case 4:
                    lvl4Button.image.sprite = lvl4Sprite;
                    goto case 3;

            case 3:
                    lvl3Button.image.sprite = lvl3Sprite;
                    goto case 2;

            case 2:
                    lvl2Button.image.sprite = lvl2Sprite;
                    goto case 1;

            case 1:
                    lvl1Button.image.sprite = lvl1Sprite;
                    break;

            default:
                break;

        }
    }

    void Update()
    {
    }

    /// <summary>
    /// A click on an index above n does nothing; levels 1 to 5 all load the same Prototype scene
    /// and differ only by the stored level.
    /// </summary>
    void TaskOnClick(int i)
    {
        Debug.Log("test " + n);

        if (i == 1 && n >= 1)
        {
            PlayerPrefs.SetInt("level", 1);
            SceneManager.LoadScene("Prototype");
        }
        else if (i == 2 && n >= 2)
        {

            PlayerPrefs.SetInt("level", 2);
            SceneManager.LoadScene("Prototype");

        }
        else if (i == 3 && n >= 3)
        {
            PlayerPrefs.SetInt("level", 3);
            SceneManager.LoadScene("Prototype");
        }
        else if (i == 4 && n >= 4)
        {

            PlayerPrefs.SetInt("level", 4);
            SceneManager.LoadScene("Prototype");
        }
        else if (i == 5 && n >=5)
        {
            PlayerPrefs.SetInt("level", 5);
            SceneManager.LoadScene("Prototype");
        }
        else if (i==6 && n >= 6)
        {
            // Credits also stores its index under level before loading its own scene.
            PlayerPrefs.SetInt("level", 6);
            SceneManager.LoadScene("Credits");
        }
    }
}
