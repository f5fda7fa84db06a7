/*
 * Creates the runtime instances of a ReelFX prefab as inactive children of an NGUI panel. The
 * prefab's instance option sets how many copies are made (one per reel for PerReelMulti, otherwise
 * one) and where each is placed: over its own reel, over the first reel, or at the panel with
 * width scaling. Each copy takes the panel's layer and the panel's current reelsCamera flag, so
 * SetReelsCamera has to be called before AddReelFX for the flag to reach the instances.
 */
using UnityEngine;


namespace ReelFX
{
    [RequireComponent(typeof(UIPanel))]
    public class ReelFXPanel : MonoBehaviour
    {
        private UIPanel panel;
        private bool reelsCamera = true;

        private void Start()
        {
            panel = GetComponent<UIPanel>();
        }

        /// <summary>
        /// Returns the instances indexed by reel number for PerReelMulti, or a one-element array
        /// otherwise; instance i gets reelNumber = i.
        /// </summary>
        public T[] AddReelFX<T>(ReelFXType prefab) where T : ReelFXType
        {
            int numInstances = SlotsEngine.Instance.machine.numberOfReels;

            if(prefab.instanceOptions != ReelFXType.InstanceOptions.PerReelMulti)
            {
                numInstances = 1;
            }

            T[] instances = new T[numInstances];

            for(int i = 0; i < numInstances; i++)
            {
                GameObject me = NGUITools.AddChild(gameObject, prefab.gameObject);
                me.name = prefab.name + " " + i;
                ReelFXType inst = (ReelFXType)me.GetComponent<T>();
                inst.reelNumber = i;
                inst.transform.parent = this.transform;

                Vector3 pos = new Vector3();
                switch(prefab.instanceOptions)
                {
                case ReelFXType.InstanceOptions.PerReelMulti:
                    // Takes the reel's world x and y but keeps the panel's z, so the effect sits
                    // over the reel at the panel's depth.
                    pos = new Vector3(ReelsManager.Instance.reels[i].transform.position.x,
                        ReelsManager.Instance.reels[i].transform.position.y,
                        transform.position.z);
                    break;

                case ReelFXType.InstanceOptions.PerReelSolo:
                    pos = new Vector3(ReelsManager.Instance.reels[0].transform.position.x,
                        ReelsManager.Instance.reels[0].transform.position.y,
                        transform.position.z);          // default to 1st reel                    
                    break;

                case ReelFXType.InstanceOptions.GlobalSingle:
                    pos = transform.position;

                    // A global effect is left at the panel's position and gets a component that
                    // stretches it to the reel grid width.
                    inst.transform.GetOrAddComponent<ScaleWidthToMatchReelGridWidth>();
                    break;
                default:
                    Debug.LogError("Unhandled ReelFXType.InstanceOption in ReelFXPanel");
                    break;
                }

                inst.transform.position = pos;
                inst.reelsCamera = reelsCamera;

                
                //change layer of ReelFX gameobject, because if it's not done here it can screw up the fading mask, and the reelfx will also use the same layer as the panel its instantiated as a child of
                if (me.layer != gameObject.layer)
                {
                    NGUITools.SetLayer(me, gameObject.layer);
                }

                // Instances start hidden; ReelFXType.Play activates them.
                NGUITools.SetActive(me, false);

                instances[i] = inst as T;
            }
            return instances;
        }

        public UIPanel GetPanel()
        {
            return panel;
        }

        public void SetReelsCamera(bool state)
        {
            reelsCamera = state;
        }
    }
}
