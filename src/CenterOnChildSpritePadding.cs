/*
 * On first use, moves all children of this object under a new child named offset. It then splits a
 * vertical shift between the two: offset takes yOffset and this object moves by the opposite
 * amount, so their summed local height stays the same. Only sprites with a Center pivot are
 * handled; any other pivot logs an error and leaves positions unchanged.
 */
using UnityEngine;

public class CenterOnChildSpritePadding : MonoBehaviour
{
    public bool initialized = false;
    Transform offset;

    [Header("Sprite (Child of Child Transform)")]
    public UISprite sprite;
    public bool centerVertical = true;
    public bool centerHorizontal = true;

    // Use this for initialization
    void Start()
    {
        Reposition();
    }

    public void MakeOffset()
    {
        initialized = true;
        GameObject offsetGameObject = new GameObject("offset");
        offset = offsetGameObject.transform;
        offset.parent = transform;
        offset.localScale = new Vector3(1, 1, 1);
        offset.localPosition = new Vector3(0, 0, 0);

        // any child transforms MUST be reparented to offset not transform
        for (var i = 0; i < transform.childCount; i++)
        {
            Transform childEntry = transform.GetChild(i);

            // don't reparent the offset itself
            if (offset == childEntry)
                continue;

            childEntry.parent = offset;
            // Reparenting removes the child from this transform's list, so i steps back to read
            // the child that shifted into the same index; the offset itself is skipped and stays.
            i--;

        }

    }

    public void Reposition()
    {
        if (!initialized)
            MakeOffset();

        if (sprite.pivot != UIWidget.Pivot.Center)
        {
            Debug.LogError("Sorry, only sprites with  Center pivot are supported", sprite.gameObject);
            return;
        }



        // Adding the old offset height makes repeated calls start from the combined position
        // rather than stacking shifts.
        Vector3 basepos = transform.localPosition + new Vector3(0f, offset.localPosition.y, 0f);
        Vector3 offsetpos = Vector3.zero;
        float yOffset = 0f;

        if (centerVertical)
        {
            yOffset = -(sprite.pivotOffset.y * sprite.cachedTransform.localScale.y) + sprite.cachedTransform.localScale.y / 2f;
            offsetpos = new Vector3(offsetpos.x, yOffset, offsetpos.z);
        }

        Vector3 newPos = new Vector3(basepos.x, basepos.y - yOffset, basepos.z);

        offset.localPosition = offsetpos;
        transform.localPosition = newPos;

    }
}
