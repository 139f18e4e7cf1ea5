/*
 * Makes the player follow the mouse inside a clamped region of the screen. Once the shared
 * PlayerInfo reports that the run has started, it shows the player mesh and scrolls the camera
 * forward. Awake reads the saved level from PlayerPrefs and hides the mesh. Start moves the camera
 * to the stretch for that level, 230 units behind the spawn point of the previous level. Each
 * frame while the player is alive, the cursor is projected into the world, clamped in screen space
 * and projected back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerControl : MonoBehaviour
{
    public Camera mainCam;
    private Vector3 mousePos;
    private float zpoint = 5f;
    /// <summary>
    /// Awake overwrites this default. PlayerPrefs.GetInt returns 0 for a missing key, which falls
    /// to the default case and leaves the camera where the scene placed it.
    /// </summary>
    private int level = 1;
    /// <summary>
    /// Levels 2 to 6 read entries 0 to 4, so level 6 needs at least five entries.
    /// </summary>
    public Transform[] spawnPoints;
    public PlayerInfo player;


    private void Awake()
    {
        Application.targetFrameRate = 300;
        QualitySettings.vSyncCount = 2;

        level = PlayerPrefs.GetInt("level");
        // The mesh stays hidden until Update sees PlayerInfo report active.
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
    }

    void Start()
    {
        switch (level)
        {
            case 1:
                // Level 1 keeps the scene's camera position; this line writes back the same
                // values.
                mainCam.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y, mainCam.transform.position.z);
                break;
            case 2:
                // Example: if spawnPoints[0] is at z 1000, the camera starts at z 770.
                mainCam.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y, spawnPoints[0].position.z - 230);
                break;
            case 3:
                mainCam.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y, spawnPoints[1].position.z - 230);
                break;
            case 4:
                mainCam.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y, spawnPoints[2].position.z - 230);
                break;
            case 5:
                mainCam.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y, spawnPoints[3].position.z - 230);
                break;
            case 6:
                mainCam.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y, spawnPoints[4].position.z - 230);
                break;
            default:
                break;
        }
    }

    private void Update()
    {
        if (player.isAlive())
        {
            mousePos = Input.mousePosition;
            mousePos.z = 8f; //distance of the plane from camera    
            Cursor.visible = false;



            // Projects the cursor onto a plane 10 units in front of the camera. screenPos keeps
            // that depth, so the player also sits 10 units out.
            Vector3 worldPos = mainCam.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 10)); //convert mouse screen position to worldpoint

            Vector3 screenPos = mainCam.WorldToScreenPoint(worldPos);
            // Clamps x to between one eighth of the width from the left and one tenth of the width
            // from the right. An 800-pixel view gives 100 to 720. The division is integer, so 805
            // pixels gives 100 to 725.
            if (screenPos.x < (mainCam.pixelWidth / 8))
            {
                screenPos.x = (mainCam.pixelWidth / 8);
            }
            else if (screenPos.x > (mainCam.pixelWidth - (mainCam.pixelWidth / 10)))
            {
                screenPos.x = (mainCam.pixelWidth - (mainCam.pixelWidth / 10));
            }

            // Clamps y to between one fifth of the height from the bottom and one tenth from the
            // top; a 600-pixel view gives 120 to 540.
            if (screenPos.y < (mainCam.pixelHeight / 5))
            {
                screenPos.y = (mainCam.pixelHeight / 5);
            }
            else if (screenPos.y > (mainCam.pixelHeight - (mainCam.pixelHeight / 10)))
            {
                screenPos.y = (mainCam.pixelHeight - (mainCam.pixelHeight / 10));
            }

            // Converts back to world space at the same depth, which gives the clamped player
            // position.
            worldPos = mainCam.ScreenToWorldPoint(screenPos);

            transform.position = worldPos; //update worldspace position var 

            // active turns true only after PlayerInfo's intro wait, so the camera holds still
            // until then.
            if (player.isActive())
            {
                GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
                // The camera advances 60 units a second (2 a frame at 30 frames a second), the pace
                // at which HazardManager lays the song out.
                mainCam.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y, mainCam.transform.position.z + 60 * Time.deltaTime);
            }
        }
    }
}
