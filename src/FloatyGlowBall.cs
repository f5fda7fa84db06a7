/*
 * Drifts a UISprite around its parent's local origin. It picks a random target position, scale
 * and, optionally, color, then eases toward that target every FixedUpdate. Start clones the
 * GameObject so that numberOfDuplicates copies exist in total, and a static flag stops the clones
 * from cloning again. doRandomPass writes the next* fields, Start snaps straight to them, and
 * FixedUpdate lerps toward them and calls doRandomPass again once the object gets close.
 */
using UnityEngine;

/// <summary>
/// Simple effect that causes a self-duplicating sprite to travel around the UI, changing in size & opacity (and optionally color)
/// </summary>
public class FloatyGlowBall : MonoBehaviour
{

    public float borderRadii = 3;
    public Vector3 motionAxis = new Vector3(1, 1, 0);
    public bool keepScaleSquare = true;
    public Vector3 scaleRangeMinAxis = new Vector3(20, 20, 20);
    public Vector3 scaleRangeMaxAxis = new Vector3(250, 250, 250);
    public float scaleSpeed = 0.3f;
    public float movementSpeed = 0.5f;
    public float colorSpeed = 0.03f;

    public bool colorChange = false;
    
    public int numberOfDuplicates = 1;

    private UISprite spriteComp;


    private Vector3 nextPosition;
    private Vector3 nextScale;
    private Color nextColor;
    private Vector3 offset;
    private float sqrLen;
    /// <summary>
    /// Shared by every instance. The first Start sets it so the Instantiate'd copies, which also
    /// run Start, skip duplicating, and it is cleared when any instance is destroyed.
    /// </summary>
    private static bool duplicated = false;
    
    void Start()
    {
        // set up duplication.
        if (!duplicated)
        {
            duplicated = true;
            if (numberOfDuplicates > 1)
            {
                // Starts at 1 because this object counts as one of the copies: numberOfDuplicates
                // 3 makes two clones.
                for (int i = 1; i < numberOfDuplicates;i++)
                {
                    GameObject other = GameObject.Instantiate(this.gameObject) as GameObject;
                    other.transform.parent = this.gameObject.transform.parent;
                }
            }
        }
        // setup initial pass after duplicating has been done.
        this.spriteComp = this.GetComponent<UISprite>();
        doRandomPass();

        //apply initial pass immediately
        this.transform.localPosition = nextPosition;
        this.transform.localScale = nextScale;
        this.spriteComp.setColorSkipCheck = nextColor;
    }

    void OnDestroy()
    {
        duplicated = false;
    }

    private void doRandomPass()
    {
        // Picks a point inside a sphere of radius borderRadii, masked per axis: radius 3 with
        // motionAxis (1,1,0) gives an x,y offset within 3 units and a z of 0.
        nextPosition = Vector3.Scale(Random.insideUnitSphere * this.borderRadii, this.motionAxis);

        if (this.keepScaleSquare)
        {
            // Only the x bounds are read here, so all three axes get the same random value.
            nextScale = Vector3.one * Random.Range(this.scaleRangeMinAxis.x, this.scaleRangeMaxAxis.x);
        }
        else
        {
            nextScale = new Vector3(Random.Range(this.scaleRangeMinAxis.x, this.scaleRangeMaxAxis.x), Random.Range(this.scaleRangeMinAxis.y, this.scaleRangeMaxAxis.y), Random.Range(this.scaleRangeMinAxis.z, this.scaleRangeMaxAxis.z));
        }

        if (this.colorChange)
        {
            // Each channel lands in [-1,1], and the three-argument Color constructor sets alpha to
            // 1.
            nextColor = this.vectorToColor(Random.insideUnitSphere);
        }
        else
        {
            nextColor = spriteComp.color;
        }

    }

    void FixedUpdate()
    {
        offset = nextPosition - this.transform.localPosition;
        sqrLen = offset.sqrMagnitude;
        // Retargets when the squared distance drops below a fresh random value in [0,1], so the
        // switch happens somewhere within about one unit of the target.
        if (sqrLen < Random.value)
        {
            doRandomPass();
        }

        // Lerping by a fixed fraction each step closes that share of the remaining gap, so motion
        // eases out: with movementSpeed 0.5 the gap halves every fixed step.
        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, nextPosition, this.movementSpeed);
        this.transform.localScale = Vector3.Lerp(this.transform.localScale, nextScale, this.scaleSpeed);
        this.spriteComp.setColorSkipCheck = Color.Lerp(this.spriteComp.color, nextColor, this.colorSpeed);
    }

    private Color vectorToColor(Vector3 vec)
    {
        Color col = new Color(vec.x, vec.y, vec.z);
        return col;
    }
}
