/*
 * Resets the shared static hit count on load and shows it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitCounter : MonoBehaviour
{
    public static int score;
    public Text text;



    void Awake()
    {
        score = 0;
    }

    void Update()
    {
        text.text = "Hit: " + score;
    }
}
