/*
 * Creates a fixed number of inactive copies of five prefabs at startup, then lends them out so
 * that callers reuse objects instead of instantiating new ones. Awake puts this instance in the
 * static SharedInstance, and Start fills one list per prefab. Each Get method scans its own list
 * from the front and returns the first object that is not active in the hierarchy, or null when
 * every copy is in use. Get does not activate the object, so two calls made without activating it
 * in between return the same copy. Deactivating an object makes it free again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if there are several poolers, callers reach whichever one woke last.
    /// </summary>
    public static ObjectPooler SharedInstance;
    public List<GameObject> pooledPillars;
    public List<GameObject> pooledTrees;
    public List<GameObject> pooledBarrels;
    public List<GameObject> pooledMeteors; 
    public List<GameObject> pooledBoats;
    public GameObject pillar;
    public GameObject trees;
    public GameObject barrel;
    public GameObject meteor;
    public GameObject boat;
    /// <summary>
    /// Size of each of the five pools. The pools never grow, so at most this many objects of one
    /// kind can be active at once. Zero or a negative value leaves every list empty, and every Get
    /// then returns null.
    /// </summary>
    public int amountToPool;

    void Awake()
    {
        SharedInstance = this;
    }

    void Start()
    {
        pooledPillars = new List<GameObject>();

        for (int i = 0; i < amountToPool; i++)
        {
             GameObject Pillar = Instantiate(pillar);
            // The copy is stored inactive so that the Get methods count it as free.
            Pillar.SetActive(false);
            pooledPillars.Add(Pillar);
        }

        pooledTrees = new List<GameObject>();

        for (int i = 0; i < amountToPool; i++)
        {
            // Trees alone are placed at the pooler's own position with no rotation. The other
            // kinds keep the position and rotation saved in their prefab.
            GameObject Tree = Instantiate(trees, transform.position, Quaternion.identity);
            Tree.transform.localRotation = Quaternion.identity;
            Tree.SetActive(false);
            pooledTrees.Add(Tree);
        }

        pooledBarrels = new List<GameObject>();

        for (int i = 0; i < amountToPool; i++)
        {
            GameObject Barrel = Instantiate(barrel);
            Barrel.SetActive(false);
            pooledBarrels.Add(Barrel);
        }

        pooledMeteors = new List<GameObject>();

        for (int i = 0; i < amountToPool; i++)
        {
            GameObject Meteor = Instantiate(meteor);
            Meteor.SetActive(false);
            pooledMeteors.Add(Meteor);
        }

        pooledBoats = new List<GameObject>();

        for (int i = 0; i < amountToPool; i++)
        {
            GameObject Boat = Instantiate(boat);
            Boat.SetActive(false);
            pooledBoats.Add(Boat);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public GameObject GetPooledPillar()
    {
        for(int i = 0; i < pooledPillars.Count; i++)
        {
            // activeInHierarchy is also false when a parent is inactive, so an object under an
            // inactive parent counts as free.
            if(!pooledPillars[i].activeInHierarchy)
            {
                return pooledPillars[i];
            }
        }
        // Null means every copy is in use, so callers must check for it.
        return null;
    }

    public GameObject GetPooledTree()
    {
        for (int i = 0; i < pooledTrees.Count; i++)
        {
            if (!pooledTrees[i].activeInHierarchy)
            {
                return pooledTrees[i];
            }
        }
        return null;
    }

    public GameObject GetPooledBarrel()
    {
        for (int i = 0; i < pooledBarrels.Count; i++)
        {
            if (!pooledBarrels[i].activeInHierarchy)
            {
                return pooledBarrels[i];
            }
        }
        return null;
    }

    public GameObject GetPooledMeteor()
    {
        for (int i = 0; i < pooledMeteors.Count; i++)
        {
            if (!pooledMeteors[i].activeInHierarchy)
            {
                return pooledMeteors[i];
            }
        }
        return null;
    }

    public GameObject GetPooledBoat()
    {
        for (int i = 0; i < pooledBoats.Count; i++)
        {
            if (!pooledBoats[i].activeInHierarchy)
            {
                return pooledBoats[i];
            }
        }
        return null;
    }
}
