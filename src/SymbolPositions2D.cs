/*
 * Keeps one strip of screen-space points per reel, each point following a symbol transform, and
 * serves them through a singleton found lazily in the scene. CreateStrip adds a PositionStrip
 * whose parent is a new child object named "strip". Add on that strip creates a "point" child with
 * a WorldToScreenSpaceAnchor tied to the symbol. RepositionStrips re-runs every anchor in every
 * strip. The lookup methods return point transforms by reel and position, and GetSymbolPosition
 * adds an offset that depends on whether the machine is a tumbler.
 */
using UnityEngine;
using System.Collections.Generic;

public class SymbolPositions2D : MonoBehaviour
{
    static SymbolPositions2D instance = null;
    public List<PositionStrip> mReels = new List<PositionStrip>();

    /// <summary>
    /// A strip stores its symbol transforms, the points created for them and those points' anchors
    /// in three lists. Add and Remove keep the lists aligned, so index i refers to the same symbol
    /// in each.
    /// </summary>
    public class PositionStrip
    {
        public Transform parent;
        
        private List<Transform> symbolPositions = new List<Transform>();
        private List<Transform> points = new List<Transform>();
        private List<WorldToScreenSpaceAnchor> anchors = new List<WorldToScreenSpaceAnchor>();
        
        /// <summary>
        /// Creates a child named "template_point" under the given object at a world position; it is
        /// not added to the strip's lists.
        /// </summary>
        public Transform CreateTemplateObject(GameObject parent, Vector3 pos)
        {
            GameObject child = NGUITools.AddChild(parent);
            child.name = "template_point";
            child.transform.position = pos;
            return child.transform;
        }
        
        public void Add(Transform t, Camera cam = null)
        {
            symbolPositions.Add(t);
            
            GameObject child = NGUITools.AddChild(parent.gameObject);
            child.name = "point";
            
            WorldToScreenSpaceAnchor screenSpaceAnchor = child.AddComponent<WorldToScreenSpaceAnchor>();
            screenSpaceAnchor.anchorTo = t;
            // Only a non-null camera replaces the anchor's worldCamera.
            screenSpaceAnchor.doOnce = true;
            if (cam)
                screenSpaceAnchor.worldCamera = cam;
            
            points.Add(child.transform);
            anchors.Add(screenSpaceAnchor);

            // Apply the current local position of this object to the new anchor
            // so it will be enabled the correct way on the first pass.
            child.transform.localPosition = t.localPosition;
        }
        
        public void Remove(Transform t)
        {
            // The index is read before anything is removed, so the matching point and anchor come
            // out of the other two lists. The transform must belong to this strip.
            int index = symbolPositions.IndexOf(t);
            
            symbolPositions.Remove(t);
            Transform point = points[index];
            points.Remove(point);
            anchors.Remove(anchors[index]);
            
            GameObject.Destroy(point.gameObject);
        }
        
        public void Clear()
        {
            // The point objects are destroyed and all three lists are emptied; the strip itself
            // stays in mReels.
            for (int i = 0; i < points.Count; ++i)
                GameObject.Destroy(points[i].gameObject);
            symbolPositions.Clear();
            points.Clear();
            anchors.Clear();
        }
        
        public void Reposition()
        {
            // The loop is bounded by the symbol count, which equals the anchor count as long as
            // the lists stay aligned.
            for (int i = 0; i < symbolPositions.Count; ++i)
                anchors[i].Anchor();
        }

        public Transform GetSymbolPosition(int index)
        {
            // This function will return the position of a symbol
            // to use for the current game mode.
            //  For non-tumblers, it will return the index value.
            //  For tumblers, it will return index+1. For tumbler machines there is typically 1 point above/before
            //      the reel starts that the spin should finish on.
            if (!ReelsManager.Instance.isTumbler)
            {
                return points[index];
            }
            else
            {
                return points[index + 1];
            }
        }

        public Transform GetPosition(int index)
        {
            return points[index];
        }
    }
    
    /// <summary>
    /// x is checked only against the upper bound. The strip is passed y for tumblers and y + 1
    /// otherwise, and the strip then adds 1 for tumblers, so both cases end at point y + 1. For
    /// example, y = 0 returns points[1] either way.
    /// </summary>
    public Transform GetSymbolPosition(int x, int y)
    {
        if (x > mReels.Count - 1)
        {
            Debug.LogError("mReels.Count ("+mReels.Count+") is < " + x);
        }
        else
        {
            Transform t = mReels[x].GetSymbolPosition(ReelsManager.Instance.isTumbler ? y : y + 1);

            // A point whose GameObject has been destroyed compares equal to null under Unity's
            // equality, so this check catches it and logs an error.
            if (t == null)
            {
                Debug.LogError("Could not find 2D Symbol Position for " + x + ", " + y);
            }
            else
            {
                return t.transform;
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// The reel index is bounds-checked here but the position is not, and no tumbler offset is
    /// added.
    /// </summary>
    public Transform GetPosition(int reel, int pos)
    {
        if (reel < mReels.Count && reel >= 0)
            return mReels[reel].GetPosition(pos);
        else
            return null; 
    }
    
    public static SymbolPositions2D Instance
    {
        get
        {
            // The first instance found is cached. The search runs again on each access while none
            // exists.
            if (instance == null)
                instance = (SymbolPositions2D) FindObjectOfType(typeof(SymbolPositions2D));
            return instance;
        }
    }

    public PositionStrip CreateStrip()
    {
        PositionStrip strip = new PositionStrip();
        mReels.Add(strip);
        
        GameObject child = NGUITools.AddChild(gameObject);
        child.name = "strip";
        strip.parent = child.transform;
        
        return strip;
    }
    
    public void RepositionStrips()
    {
        for (int i = 0; i < mReels.Count; ++i)
            mReels[i].Reposition();
    }
}
