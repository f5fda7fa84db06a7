/*
 * Start and Update are empty, so this component has no effect.
 */
using UnityEngine;

public class SetMachineInEditMode : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
