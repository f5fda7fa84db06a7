/*
 * Deactivates every GameObject in List when the private Disable method is called.
 */
using UnityEngine; 
using System.Collections.Generic;
 
public class DisableItems : MonoBehaviour {

   public List<GameObject> List;
 
    private void Disable()
    {
        foreach (var item in List)
        {
            item.gameObject.SetActive(false);
        }
    }
}
