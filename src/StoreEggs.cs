/*
 * Spawns a package-sized batch of physics eggs at a spawn point and removes them again. SpawnEggs
 * first clears earlier eggs and pending spawns, then schedules createEgg calls timeMod seconds
 * apart. Each egg is parented under the spawn point, has its children's mass and sideways push
 * randomised, and is kept in eggList so ClearEggs, also run on disable, can destroy it.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreEggs : MonoBehaviour
{
    public GameObject eggPrefab;
    public GameObject spawnPoint;
    public GameObject glowEffect;
    public float timeMod = 0.25f;
    List<GameObject> eggList = new List<GameObject>();

    public void SpawnEggs(int input)
    {
        ClearEggs();
        CancelInvoke();
        // Inputs 1 to 4 give 1, 3, 6 and 9 eggs; any other value, including 0 or negatives, gives
        // 10 and turns on the glow.
        if (input == 1)
        {
            Invoke("createEgg", timeMod);
        }
        else if (input == 2)
        {
            for (int i = 0 ; i < 3 ; i++)
            {
                // The first egg spawns at once: with timeMod 0.25, three eggs appear at 0, 0.25
                // and 0.5 seconds.
                Invoke("createEgg", (i * (timeMod)));
            }
        }
        else if (input == 3)
        {
            for (int i = 0 ; i < 6 ; i++)
            {
                Invoke("createEgg", (i * (timeMod)));
            }
        }
        else if (input == 4)
        {
            for (int i = 0 ; i < 9 ; i++)
            {
                Invoke("createEgg", (i * (timeMod)));
            }
        }
        else
        {
            for (int i = 0 ; i < 10 ; i++)
            {
                Invoke("createEgg", (i * timeMod));
            }
            glowEffect.SetActive(true);
        }
    }

    public void createEgg()
    {
        GameObject temp = NGUITools.AddChild(spawnPoint, eggPrefab);
        temp.transform.position = spawnPoint.transform.position;
        ChangeEggMass(temp);
        eggList.Add(temp);
    }

    public void ChangeEggMass(GameObject k)
    {
        Transform[] childrenTransforms = new Transform[k.transform.childCount];
        for (int i = 0 ; i < childrenTransforms.Length ; i++)
        {
            childrenTransforms[i] = k.transform.GetChild(i);
        }

        foreach (Transform rando in childrenTransforms)
        {
            // Children named Ring are skipped; every other child needs a Rigidbody.
            if (rando.name != "Ring")
            {
                //other objects attatched onto egg might want to change mass
                Rigidbody tempMass = (Rigidbody)rando.GetComponent(typeof(Rigidbody));
                tempMass.mass = Random.Range(0.5f, 1f);
                tempMass.AddForce(Random.Range(-5, 5), 0f, 0f);
            }
        }
    }

    public void ClearEggs()
    {
        CancelInvoke();
        foreach (GameObject k in eggList)
        {
            Destroy(k);
        }
        eggList.Clear();
        glowEffect.SetActive(false);
    }

    void OnDisable()
    {
        ClearEggs();
    }
}
