/*
 * Sets a 680×320 windowed resolution on load and keeps the cursor visible every frame.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MenuControl : MonoBehaviour
{

    void Awake()
    {
        Screen.SetResolution(680, 320, false);
    }

    void Update()
    {
        Cursor.visible = true;
    }
}
