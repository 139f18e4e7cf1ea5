/*
 * Moves one hazard each frame according to its type code and a small trigger state. trig1 starts
 * at 0, becomes 1 when the hazard enters the collider named HazardTrig, and is set to 2 by SetTrig
 * after a per-type delay once it leaves. Pillars rise on 1 and sink on 2 before ExecuteAfterTime
 * deactivates them; trees tip around a point below where they started; barrels sink; wing
 * colliders move at a constant speed whatever the state. Meteors and boats receive trigger states
 * but get no movement here.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HazardMovement : MonoBehaviour
{
    /// <summary>
    /// 0 pillar, 1 tree, 2 wing collider, 3 barrel, 4 meteor, 5 boat; any other value leaves the
    /// object still.
    /// </summary>
    public int type;
    public float speed = 6f;
    float hvar = 10;
    private Vector3 movement;
    public Material mat0;
    GameObject player;
    float initialX;
    float initialY;
    float initialZ;
    public int trig1;
    /// <summary>
    /// Latched true the first time a tree or wing collider reads a positive rotation y; nothing
    /// sets it back to false.
    /// </summary>
    bool left;
    bool turn;

    void Start()
    {
        // Captured once in Start; the tree's pivot is built from these values.
        initialX = transform.position.x;
        initialY = transform.position.y;
        initialZ = transform.position.z;
        player = GameObject.Find("Sala");
    }

    void Update()
    {

        if (type == 0) //pillar
        {
            if (trig1 == 1)
            {
                // The pillar rises 60 units a second (2 a frame at 30 frames a second) while
                // triggered.
                transform.position = new Vector3(transform.position.x, 60 * Time.deltaTime + transform.position.y, transform.position.z);
            }
            else if (trig1 == 2)
            {
                // After the exit delay the pillar sinks 300 units a second until ExecuteAfterTime
                // deactivates it.
                transform.position = new Vector3(transform.position.x, transform.position.y - 300 * Time.deltaTime, transform.position.z);
            }
        }
        else if (type == 1) //tree
        {
            // Reads the quaternion's y component, not a yaw angle: a tree spawned as tr2 (Euler
            // -90, 180, 0) has y of about 0.71, while tr (Euler -90, 0, 0) has 0.
            if (transform.rotation.y > 0)
            {
                left = true;

            }
            if (trig1 == 1)
            {
                if (left)
                {
                    // Tips 390° a second (13° a frame at 30 frames a second) around a pivot 10 units
                    // below the start position, at the tree's current z.
                    transform.RotateAround(new Vector3(initialX, initialY - 10, transform.position.z), Vector3.back, 390 * Time.deltaTime);
                }
                else
                {
                    // The opposite axis, so tr and tr2 trees fall to opposite sides.
                    transform.RotateAround(new Vector3(initialX, initialY - 10, transform.position.z), Vector3.forward, 390 * Time.deltaTime);
                }
            }
        }
        else if (type == 2) //wing collider
        {
            // Both branches move the same way: rotating Vector3.right 90° about y gives (0, 0,
            // -1), so the hazard travels toward negative z at speed units per second, 6 by
            // default.
            if (transform.rotation.y > 0)
            {
                left = true;
                Vector3 direction = Quaternion.Euler(0, 90, 0) * Vector3.right;
                transform.position += direction * speed * Time.deltaTime;
            }
            else
            {
                Vector3 direction = Quaternion.Euler(0, 90, 0) * Vector3.right;
                transform.position += direction * speed * Time.deltaTime;
            }
        }
        else if (type == 3) //barrel
        {
            if (trig1 == 1)
            {
                // Barrels sink 30 units per second while in state 1; state 2 stops the sinking.
                transform.position = new Vector3(transform.position.x, transform.position.y - 30 * Time.deltaTime, transform.position.z);
            }
            else if (trig1 == 2)
            {
            }
        }
        else if (type == 4) //meteor
        {
            if (trig1 == 1)
            {
            }
            else if (trig1 == 2)
            {

            }
        }

        else if (type == 5) //boatassets
        {



        }

    }

    /// <summary>
    /// Only the HazardTrig collider changes state; touching Sala does nothing here.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "HazardTrig")
        {
            trig1 = 1;
        }
        else if (other.gameObject.name == "Sala")
        {
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "HazardTrig")
        {
            if (type == 0)
            {
                // Both coroutines start at the exit: state 2 begins 0.1 s later and the pillar is
                // deactivated at 0.2 s, so it sinks for about 0.1 s, roughly 30 units at 300 per
                // second.
                StartCoroutine(SetTrig(2, 0.1f));
                StartCoroutine(ExecuteAfterTime(0.2f));
            }
            else if (type == 1)
            {
                // A tree keeps tipping for a full second after leaving, then stops, since state 2
                // has no tree branch in Update.
                StartCoroutine(SetTrig(2, 1f));
            }
            else if (type == 3)
            {
                StartCoroutine(SetTrig(2, 1));
            }
            else if (type == 4)
            {
                StartCoroutine(SetTrig(2, 1));
            }
            else if (type == 5) 
            {
                StartCoroutine(SetTrig(2, 1));
            }
        }
    }

    private IEnumerator SetTrig(int state, float delay)
    {
        yield return new WaitForSeconds(delay);
        trig1 = state;
    }

    IEnumerator ExecuteAfterTime(float time) //after the trigger is switched off
    {
        yield return new WaitForSeconds(time);

        // Code to execute after the delay
        if (type == 0)
        {
            // Only pillars deactivate themselves; other types stay active after their state
            // changes.
            gameObject.SetActive(false);
        }
    }

}
