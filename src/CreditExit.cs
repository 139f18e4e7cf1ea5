/*
 * Escape returns to the menu scene and shows the cursor again.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class CreditExit : MonoBehaviour
{
	void Update()
	{
		if (Input.GetKeyDown ("escape")) {
			SceneManager.LoadScene ("Menu copy");
			Cursor.visible = true;
		}

	}

}
