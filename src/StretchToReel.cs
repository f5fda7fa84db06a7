/*
 * Scales this transform so that it spans a reel's height, width or both, plus padding. Start finds
 * the reel: first a Reel among the parents, then the reel indexed by a ReelFX.ReelFXType among the
 * parents through ReelsManager. If neither is found it logs an error and disables the component,
 * which also stops Update. Stretch runs once in Start, and every frame as well when runOnce is
 * false. Calling SetTargetReel before Start skips the lookup, because Start only searches while
 * targetReel is unset.
 */
using UnityEngine;

public class StretchToReel : MonoBehaviour
{
    public enum Dimensions
    {
        Both,
        Horizontal,
        Vertical,
    }

    private Reel targetReel;

    public Dimensions stretchToDimensions = Dimensions.Both;
    [Tooltip("Run once on start or anchor every frame")]
    public bool runOnce = true;

    [Tooltip( "Stretch all the way up and down to include the top and bottom symbols that are outside of the play area")]
    public bool includePeripherierySymbols = false;
    [Tooltip("Extra scale applied, positive makes it bigger, negative shrinks")]
    public Vector2 padding = new Vector2(0, 0);

    void Start()
    {
        if (!targetReel)
        {
            targetReel = transform.GetComponentInParent<Reel>();
        }
        if (!targetReel)
        {
            ReelFX.ReelFXType reelFXType = GetComponentInParent<ReelFX.ReelFXType>();
            if (reelFXType)
            {
                targetReel = ReelsManager.Instance.reels[reelFXType.reelNumber];
            }
        }

        if (!targetReel)
        {
            Debug.LogError("AnchorToReelPosition: " + NGUITools.GetHierarchy(gameObject) + " - Reel not found, needs to be a child of a Reel or targetReel must be set manually, through code.");
            enabled = false;
        }
        else
        {
            Stretch();
        }
    }

    void Update()
    {
        if (!runOnce)
        {
            Stretch();
        }
    }

    private void Stretch()
    {
        float height = targetReel.GetReelHeight(includePeripherierySymbols);
        float width = targetReel.GetReelWidth();

        // Dividing by the parent's world scale turns world sizes into the parent's local units.
        // For example, a reel 3 units high under a parent with a lossy y scale of 0.5 gives a
        // local height of 6.
        float stretchHeight = height / this.transform.parent.lossyScale.y;
        float stretchWidth = width / this.transform.parent.lossyScale.x;

        // Padding is doubled because it is added on both sides. A padding.y of 0.1 adds 0.2, and
        // negative padding shrinks the result.
        stretchHeight += padding.y * 2;
        stretchWidth += padding.x * 2;

        // Vertical keeps the current x scale, Horizontal keeps the current y scale, Both replaces
        // both, and z is never changed.
        this.transform.localScale = new Vector3(
            stretchToDimensions == Dimensions.Vertical ? this.transform.localScale.x : stretchWidth,
            stretchToDimensions == Dimensions.Horizontal ? this.transform.localScale.y : stretchHeight,
            this.transform.localScale.z);
    }

    public void SetTargetReel(int reelNumber)
    {
        targetReel = ReelsManager.Instance.reels[reelNumber];
    }
}
