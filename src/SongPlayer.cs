using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds an interpreter reference but does nothing with it yet.
/// </summary>
public class SongPlayer : MonoBehaviour
{
    SongInterpreter interpreter;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
