/*
 * Turns a song file into a series of hazards laid out along the track. Start has a SongInterpreter
 * load the file and return a flat string array, read in records of six entries, then schedules
 * MakeHazards2 after the first record's delay. MakeHazards2 handles one record per call, adds its
 * delay to a running song time and re-invokes itself until the array is used up. Spawn2 maps the
 * record's code to a hazard and places it ahead of the spawn point by that time. MakeHazards and
 * Spawn form a second path that waits out each delay with Invoke and instantiates copies instead
 * of drawing from ObjectPooler.
 */
using UnityEngine;

public class HazardManager : MonoBehaviour
{
    public PlayerInfo playerInfo;
    /// <summary>
    /// Prefabs indexed by hazard kind; Spawn2 reads up to enemy[5], so every code in use needs its
    /// slot filled.
    /// </summary>
    public GameObject[] enemy;
    public HazardMovement hazardMove;
    /// <summary>
    /// Only spawnPoints[0] is read; its position is the origin the x and y offsets are subtracted
    /// from.
    /// </summary>
    public Transform[] spawnPoints;
    public float spawnTime = 1f;
    public int lvl;
    private SongInterpreter interpreter = new SongInterpreter();

    private Vector3 movement;

    /// <summary>
    /// Flat record list, six entries per record: [i] hazard code, [i+1] delay in seconds, [i+3] x
    /// offset, [i+4] y offset; [i+2] and [i+5] are not read here.
    /// </summary>
    private string[] song;
    /// <summary>
    /// Start index of the next record, so it is always a multiple of 6.
    /// </summary>
    int i;
    int count;
    /// <summary>
    /// Running sum of record delays in seconds, turned into a z offset at 60 units per second.
    /// </summary>
    float songTime;

    void Start()
    {
        interpreter.LoadFile("completesong2");//filename in the editor
        song = interpreter.InterpretSong();
        // The first record's own delay postpones the first call, and MakeHazards2 then adds
        // song[1] again: with song[1] = "0.5" the first hazard appears after 0.5 s, 30 units ahead
        // in z.
        Invoke("MakeHazards2", float.Parse(song[1]));
    }

    void MakeHazards() //version with invokes
    {
                Spawn(song[i], song[i + 3], song[i + 4]); //i, i+3, i+4->system that takes the parameters from the strings of the song

                i += 6;

        // Schedules the next record after its own delay, so in this path spacing comes from real
        // time rather than distance.
        if (i < song.Length)
        {
            float time = float.Parse(song[i + 1]);
            Invoke("MakeHazards", time);
        }
    }

    void MakeHazards2()
    {
        // Example: delays "0.5" then "1.25" give songTime 0.5 (z +30) for the first hazard and
        // 1.75 (z +105) for the second.
        songTime += float.Parse(song[i + 1]);

        Spawn2(song[i], song[i + 3], song[i + 4], songTime, count);

        i += 6;
        count += 1;
        if (i < song.Length)
        {
            // Re-invoking with zero delay instead of waiting leaves each hazard's spacing to the z
            // offset alone, not to when it is spawned.
            Invoke("MakeHazards2",0);
        }
    }

    /// <summary>
    /// Same code-to-prefab mapping as Spawn2 for p, tr, tr2, ww and ww2, with no z offset and a new
    /// instance each time; any other code spawns nothing.
    /// </summary>
    void Spawn(string hz, string x, string y) //version with instantiate
    {
        if (hz == "p")
        {
            Vector3 spawnPos = new Vector3(spawnPoints[0].position.x - float.Parse(x), spawnPoints[0].position.y - float.Parse(y), spawnPoints[0].position.z);
            Instantiate(enemy[0], spawnPos, spawnPoints[0].rotation);
            enemy[0].GetComponent<HazardMovement>().type = 0; 
        }
        else if (hz == "tr") 
        {
            Vector3 spawnPos = new Vector3(spawnPoints[0].position.x - float.Parse(x), spawnPoints[0].position.y - float.Parse(y), spawnPoints[0].position.z);
            // tr and tr2 differ only by the 180° yaw, which HazardMovement reads to choose the
            // tree's tipping direction.
            Instantiate(enemy[1], spawnPos, Quaternion.Euler(-90, 0, 0));
            enemy[1].GetComponent<HazardMovement>().type = 1;
        }
        else if (hz == "tr2")
        {
            Vector3 spawnPos = new Vector3(spawnPoints[0].position.x - float.Parse(x), spawnPoints[0].position.y - float.Parse(y), spawnPoints[0].position.z);
            Instantiate(enemy[1], spawnPos, Quaternion.Euler(-90, 180, 0));
            enemy[1].GetComponent<HazardMovement>().type = 1;
        }
        else if (hz == "ww")
        {
            Vector3 spawnPos = new Vector3(spawnPoints[0].position.x - float.Parse(x), spawnPoints[0].position.y - float.Parse(y), spawnPoints[0].position.z);
            Instantiate(enemy[2], spawnPos, Quaternion.Euler(0, 120, 0));
            enemy[2].GetComponent<HazardMovement>().type = 2;
        }
        else if (hz == "ww2")
        {
            Vector3 spawnPos = new Vector3(spawnPoints[0].position.x - float.Parse(x), spawnPoints[0].position.y - float.Parse(y), spawnPoints[0].position.z);
            Instantiate(enemy[2], spawnPos, Quaternion.Euler(0, -120, 0));
            enemy[2].GetComponent<HazardMovement>().type = 2;
        }

    }

    /// <summary>
    /// Codes not matched below place nothing, though songTime has already advanced for the record.
    /// </summary>
    void Spawn2(string hz, string x, string y, float songTime, int count)
    {
        // x and y are subtracted, so positive values move the hazard toward negative x and y; z
        // adds 60 units per second of song time. Example: spawn point (0, 5, 10), x "2", y "1",
        // songTime 0.5 gives (-2, 4, 40).
        Vector3 spawnPos = new Vector3(spawnPoints[0].position.x - float.Parse(x), spawnPoints[0].position.y - float.Parse(y), spawnPoints[0].position.z + songTime*60);

        if (hz == "p")
        {

                // A pooled pillar is moved and reactivated; if the pool returns null this record
                // places no pillar.
                GameObject pillar = ObjectPooler.SharedInstance.GetPooledPillar();
                if (pillar != null)
                {
                    pillar.transform.position = spawnPos;
                    pillar.transform.rotation = spawnPoints[0].rotation;
                    pillar.SetActive(true);
                }
            enemy[0].GetComponent<HazardMovement>().type = 0;
        }
        else if (hz == "tr") 
        {
                GameObject tr = ObjectPooler.SharedInstance.GetPooledTree();
                if (tr != null)
                {
                    tr.transform.position = spawnPos;
                    tr.transform.rotation = Quaternion.Euler(-90, 0, 0);
                    tr.SetActive(true);
                }
            enemy[1].GetComponent<HazardMovement>().type = 1;
        }
        else if (hz == "tr2")
        {
                GameObject tr = ObjectPooler.SharedInstance.GetPooledTree();
                if (tr != null)
                {
                    tr.transform.position = spawnPos;
                    tr.transform.rotation = Quaternion.Euler(-90, 180, 0);
                    tr.SetActive(true);
                }
            enemy[1].GetComponent<HazardMovement>().type = 1;
        }
        else if (hz == "ww")
        {
            // Wing colliders are not pooled; each ww or ww2 record instantiates a new copy.
            Instantiate(enemy[2], spawnPos, Quaternion.Euler(0, 120, 0));
            enemy[2].GetComponent<HazardMovement>().type = 2;
        }
        else if (hz == "ww2")
        {
            Instantiate(enemy[2], spawnPos, Quaternion.Euler(0, -120, 0));
            enemy[2].GetComponent<HazardMovement>().type = 2;
        }
        else if (hz == "bl")
        {
                GameObject barrel = ObjectPooler.SharedInstance.GetPooledBarrel();
                if (barrel != null)
                {
                    barrel.transform.position = spawnPos;
                    barrel.transform.rotation = Quaternion.Euler(0, 0, 90);
                    barrel.SetActive(true);
                }
            enemy[3].GetComponent<HazardMovement>().type = 3;
        }
        else if (hz == "m")
        {
                GameObject meteor = ObjectPooler.SharedInstance.GetPooledMeteor();
                if (meteor != null)
                {
                    meteor.transform.position = spawnPos;
                    meteor.transform.rotation = spawnPoints[0].rotation;
                    meteor.SetActive(true);
                }
            enemy[4].GetComponent<HazardMovement>().type = 4;
        }
        else if (hz == "bt")
        {

                // Boats keep whatever rotation the pooled object already had.
                GameObject boat = ObjectPooler.SharedInstance.GetPooledBoat();
                if (boat != null)
                {
                    boat.transform.position = spawnPos;
                    boat.SetActive(true);
                }
            enemy[5].GetComponent<HazardMovement>().type = 5;

        }


    }

    void Update()
    {
    }

}
