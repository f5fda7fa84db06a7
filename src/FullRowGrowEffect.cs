/*
 * Places glow and dash effects on reel rows from symbol positions and toggles them on or off by
 * row index.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// This FullRowGrow Effect sets the dash according to the reelIndex given from controller/reelgameController(selective)
/// This also sets the particle effects
/// 
/// The dash, are considered in oppositie direction in terms of rendering/depth. 
/// so they're rendered on the back of the target row.
/// </summary>
public class FullRowGrowEffect : MonoBehaviour 
{
    /// <summary>
    /// rowEffects[0] = top
    /// rowEffects[1] = mid top
    /// rowEffects[2] = mid bot
    /// rowEffects[3] = bot
    /// </summary>
    public GameObject[] rowEffects = new GameObject[4];     // Row  

    /// <summary>
    /// dashEffects[0] = top
    /// dashEffects[1] = mid top
    /// dashEffects[2] = mid bot
    /// dashEffects[3] = bot
    /// </summary>
    public GameObject[] dashEffects = new GameObject[4];    // Dash
    
    public void PrepBadEffects(int column, int row)
    {
        // The effect takes the symbol's x and y but keeps the parent's z, so its depth follows the
        // parent.
        Vector3 pos = MonoSingleton<ReelsManager>.Instance.GetSymbolPosition(column, row, 2);

        // row must lie within rowEffects, which holds four entries from top to bottom.
        rowEffects[row].transform.position = new Vector3(pos.x, pos.y, transform.parent.position.z);
    }

    //For dash or goodluck we always set the Grow at the far left
    public void PrepDashEffects(int row)
    {
        Vector3 pos = MonoSingleton<ReelsManager>.Instance.GetSymbolPosition(0, row, 2);

        // Only y moves, taken from column 0 of the row; the dash keeps its own x.
        dashEffects[row].transform.position = new Vector3 (dashEffects[row].transform.position.x, 
                                                           pos.y, 
                                                           transform.parent.position.z);
    }

    public void SetBadActive(int row, bool isActive)
    {
        NGUITools.SetActive(rowEffects[row], isActive);
    }

    public void SetDashActive(int row, bool isActive)
    {
        NGUITools.SetActive(dashEffects[row], isActive);
    }

    public void SetAllActive(bool isActive)
    {
        // The loop runs over rowEffects.Length but also indexes dashEffects, so both arrays need
        // the same length.
        for (int i = 0; i < rowEffects.Length; i++)
        {
            SetBadActive(i, isActive);
            SetDashActive(i, isActive);
        }
    }
}
