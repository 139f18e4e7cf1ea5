using UnityEngine;

/// <summary>
/// Counts a hit each time the object tagged Player enters this hazard's trigger.
/// </summary>
public class HazardHit : MonoBehaviour {

    public GameObject player;

	// Use this for initialization
	void Awake () {

        // Looked up once in Awake, so the tagged object must already exist when the hazard is
        // created.
        player = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player)
        {
            // The score is static and shared, so every hazard adds to the one counter.
            HitCounter.score+=1;
        }
    }

}
