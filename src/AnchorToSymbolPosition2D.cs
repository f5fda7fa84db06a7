/*
 * Moves this object onto one symbol position of a reel, taken from the SymbolPositions2D
 * singleton, plus offset. Start and Update both wait until the singleton exists and has at least
 * one reel, then fetch that reel's PositionStrip once. Anchoring starts on the following Update
 * and repeats every frame, or runs only once when doOnce is set. SetParams retargets the reel and
 * row and anchors immediately.
 */
using UnityEngine;

/*
 * Anchors this object to a reel symbol position once the positions exist.
 * 
 * */
public class AnchorToSymbolPosition2D : MonoBehaviour
{
    public int 			reel;
    public int 			pointIndex;
	
    public bool 		doOnce;
    private bool 		isInitalized = false;
    private bool 		hasPerformed = false;

    private SymbolPositions2D.PositionStrip 	positionStrip;

    public Vector3	offset = Vector3.zero;
    private Vector3 previousPosition = Vector3.zero;
	
	public bool x = true;
	public bool y = true;
	public bool z = true;

    // Start
    private void Start()
    {
		if(SymbolPositions2D.Instance == null) 
		{
			return;
		}
		
		if(SymbolPositions2D.Instance.mReels.Count == 0)
		{
			return;
		}
		
        // If Start fetches the strip, the first Update already anchors. Otherwise Update does the
        // fetch and anchors on the next frame.
        if (!isInitalized)
        {
            isInitalized = true;
            GrabPositionStrip();
        }
    }

    // Update
    private void Update()
    {
		if(SymbolPositions2D.Instance == null) 
		{
			return;
		}
		
		if(SymbolPositions2D.Instance.mReels.Count == 0)
		{
			return;
		}
			
        if (!isInitalized)
        {
            isInitalized = true;
            GrabPositionStrip();
        }
        else
        {
            if (doOnce)
            {
                if (!hasPerformed)
                {
                    hasPerformed = true;
                    AnchorDown();
                }
            }
            else
            {
                AnchorDown();
            }
        }
    }
    //------------------------------------------------------------------------------------
    public void SetParams(int reelIndex, int rowIndex)
    {
        pointIndex = rowIndex;
        reel = reelIndex;
        GrabPositionStrip();
        
        AnchorDown();
    }
    //------------------------------------------------------------------------------------
    // Grabs the position state from SymbolPostion for easier access for next Update()
    public void GrabPositionStrip()
    {
        positionStrip = SymbolPositions2D.Instance.mReels[reel];		
    }
    //------------------------------------------------------------------------------------
    // Performs the actual anchoring to the position
    public void AnchorDown()
    {
        Transform pos = positionStrip.GetPosition(pointIndex);
		
        // The x, y and z flags choose which axes follow the target. For example, with only y set,
        // a target at (3, 5, 0), a current position of (1, 2, 7) and an offset of (0, 1, 0) give
        // (1, 6, 7); the offset applies to every axis.
        this.transform.position = new Vector3(x ? pos.position.x : this.transform.position.x, 
		                                      y ? pos.position.y : this.transform.position.y,
		                                      z ? pos.position.z : this.transform.position.z) + this.offset;
    }
}
