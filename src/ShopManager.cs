/*
 * Wires six skin buttons to one click handler and shows a sprite on each button whose skin the
 * saved unlocked count allows. Start copies unlocked from PlayerPrefs into n, and TaskOnClick uses
 * n to accept or ignore a click. Clicking an unlocked skin tints this object's renderer material
 * with that skin's colour. n is read only in Start, so the handler does not see changes to
 * unlocked made later in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public Button defaultSkinButton;
    public Button forestSkinButton;
    public Button townSkinButton;
    public Button lakeSkinButton;
    public Button mountainSkinButton;
    public Button lavaSkinButton;

    public Sprite defaultSprite;
    public Sprite forestSprite;
    public Sprite townSprite;
    public Sprite waterSprite;
    public Sprite mountainSprite;
    public Sprite lavaSprite;

    private int n;

    private void Awake()
    {
    }

    void Start()
    {
        Button btn1 = defaultSkinButton.GetComponent<Button>();
        Button btn2 = forestSkinButton.GetComponent<Button>();
        Button btn3 = townSkinButton.GetComponent<Button>();
        Button btn4 = lakeSkinButton.GetComponent<Button>();
        Button btn5 = mountainSkinButton.GetComponent<Button>();
        Button btn6 = lavaSkinButton.GetComponent<Button>();
        // Each lambda passes a fixed skin number from 1 to 6, equal to the unlocked count that
        // opens that skin.
        btn1.onClick.AddListener(() => { TaskOnClick(1); });
        btn2.onClick.AddListener(() => { TaskOnClick(2); });
        btn3.onClick.AddListener(() => { TaskOnClick(3); });
        btn4.onClick.AddListener(() => { TaskOnClick(4); });
        btn5.onClick.AddListener(() => { TaskOnClick(5); });
        btn6.onClick.AddListener(() => { TaskOnClick(6); });

        n = PlayerPrefs.GetInt("unlocked");
        // The cases fall through downwards. For example, unlocked = 4 sets sprites on buttons 4,
        // 3, 2 and 1 and leaves 5 and 6 unchanged. A value of 0, a missing key or a value above 6
        // changes none.
        switch (n)
        {
            case 6:
                btn6.image.sprite = lavaSprite;
                goto case 5;
            case 5:
                btn5.image.sprite = mountainSprite;
                goto case 4;
            case 4:
                btn4.image.sprite = waterSprite;
                goto case 3;
            case 3:
                btn3.image.sprite = townSprite;
                goto case 2;
            case 2:
                btn2.image.sprite = forestSprite;
                goto case 1;
            case 1:
                btn1.image.sprite = defaultSprite;
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    void TaskOnClick(int i)
    {
        Debug.Log("test " + n);

        // Skin i is usable only when n is at least i; clicks on locked skins do nothing.
        if(i == 1 && n >= 1)
        {
            // Reading Renderer.material makes a copy for this renderer, so only its colour
            // changes.
            GetComponent<Renderer>().material.color = Color.white;
        }
        else if (i == 2 && n >= 2)
        {
            GetComponent<Renderer>().material.color = Color.green;
        }
        else if (i == 3 && n >= 3)
        {
            GetComponent<Renderer>().material.color = Color.grey;
        }
        else if (i == 4 && n >= 4)
        {
            GetComponent<Renderer>().material.color = Color.blue;
        }
        else if (i == 5 && n >= 5)
        {
            GetComponent<Renderer>().material.color = Color.black;
        }
        else if (i == 6 && n >= 6)
        {
            GetComponent<Renderer>().material.color = Color.red;
        }
    }
}
