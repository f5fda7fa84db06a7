/*
 * Loads every ReelFX prefab from Resources and spreads their instances over four panels: three set
 * in the inspector and a main game UI panel built on first use. Start registers the panels, loads
 * the folder, then creates instances for every loaded entry and sets the created flag, so
 * LoadOnDemand only has effect when it runs before Start. Each LoadedReelFX entry holds the
 * prefab, its concrete type, its instance option and the created instances. Play and Stop, generic
 * or by Type, find an entry by exact type and then pick instance 0 for single-instance effects or
 * the instance for the given reel for per-reel effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace ReelFX
{
    public class ReelFXRoot : MonoBehaviour
    {
        [SerializeField]
        private ReelFXPanel foregroundOnTop;
        [SerializeField]
        private ReelFXPanel foregroundMiddle;
        [SerializeField]
        private ReelFXPanel background;

        private ReelFXPanel _mainGameUI;
        /// <summary>
        /// Built lazily, so the camera-parented panel exists only when some effect asks for the
        /// MainGameUI layer.
        /// </summary>
        private ReelFXPanel mainGameUI
        {
            get
            {
                if(_mainGameUI == null)
                {
                    _mainGameUI = CreateMainGameUIPanel();
                }
                return _mainGameUI;
            }
        } 
        
        [Serializable]
        public class LoadedReelFX {
            public ReelFXType reelFXPrefab;
            /// <summary>
            /// The prefab's concrete component type; lookups compare it with ==, so a subclass does
            /// not match a query for its base type.
            /// </summary>
            public Type type;
            public ReelFXType.InstanceOptions instanceOption;
            public ReelFXType[] instances;
        }

        [NonSerialized]
        public List<LoadedReelFX> loadedReelFX = new List<LoadedReelFX>();
        private List<ReelFXPanel> panels = new List<ReelFXPanel>();
        private bool created;

        #region API

        private void Start()
        {
            panels.Add(foregroundOnTop);
            panels.Add(foregroundMiddle);
            panels.Add(background);

            LoadReelFXFromFolder();
            CreateReelFX();
        }

        /// <summary>
        /// Maps each entry's panel layer to a panel and asks that panel to create the instances;
        /// the instance option is copied from the prefab so lookups need not read the prefab again.
        /// </summary>
        private void CreateReelFX()
        {
            // NOTE: Instantiate(prefab) gets called in AddReelFX() to create a new child prefab
            foreach(LoadedReelFX ReelFX in loadedReelFX)
            {
                ReelFXPanel panel = null;
                switch(ReelFX.reelFXPrefab.panel)
                {
                case ReelFXType.PanelLayers.ReelsForegroundOnTop:
                    panel = foregroundOnTop;
                    break;

                case ReelFXType.PanelLayers.ReelsForegroundMiddle:
                    panel = foregroundMiddle;
                    break;

                case ReelFXType.PanelLayers.ReelsBackground:
                    panel = background;
                    break;

                case ReelFXType.PanelLayers.MainGameUI:
                    panel = mainGameUI;
                    break;

                default:
                    Debug.LogError(ReelFX.reelFXPrefab.panel.ToString() + " panel type not implemented.");
                    break;
                }

                // NOTE: instances are created in AddReelFX, and NOT in this class
                ReelFX.instances = panel.AddReelFX<ReelFXType>(ReelFX.reelFXPrefab);
                ReelFX.instanceOption = ReelFX.reelFXPrefab.instanceOptions;
            }
            created = true;
        }

        /// <summary>
        /// Uses the first prefab of each concrete type; later prefabs of the same type are logged
        /// and skipped. Each prefab is expected to carry a ReelFXType component.
        /// </summary>
        private void LoadReelFXFromFolder()
        {
            string folder = "prefabs/ReelFX";
            List<Type> types = new List<Type>();

            GameObject[] ReelFXPrefabs = Resources.LoadAll<GameObject>(folder);
            for(int i = 0; i < ReelFXPrefabs.Length; i++)
            {
                LoadedReelFX fx = new LoadedReelFX();
                fx.reelFXPrefab = ReelFXPrefabs[i].GetComponent<ReelFXType>();
                fx.type = fx.reelFXPrefab.GetType();

                // We want to guarantee only one ReelFX object created for each type
                if(types.Contains(fx.type))
                {
                    Debug.LogError("Duplicate ReelFXType detected (" + fx.type
                        + "); Cannot load two of the same type. Make sure there is only one in the prefabs/ReelFX folder", ReelFXPrefabs[i]);
                    continue;
                }
                else
                {
                    loadedReelFX.Add(fx);
                    types.Add(fx.type);
                }
            }
        }
        /// <summary>
        /// Adds a prefab from a separate Resources folder to the load list; it only gets instances
        /// if this runs before Start has called CreateReelFX.
        /// </summary>
        public void LoadOnDemand(string assetName)
        {
            if(created) {
                Debug.LogError("Cannot load deferred ReelFX, because its after Start! Try to do it on Awake.");
                return;
            }

            string folder = "prefabs/ReelFX-LoadOnDemand/";
            GameObject reelFXGameObject = Resources.Load<GameObject>(folder + assetName);
            if(reelFXGameObject)
            {
                LoadedReelFX fx = new LoadedReelFX();
                fx.reelFXPrefab = reelFXGameObject.GetComponent<ReelFXType>();
                fx.type = fx.reelFXPrefab.GetType();

                loadedReelFX.Add(fx);
            }
            else
            {
                Debug.LogError("Could not load " + folder + "/" + assetName);
            }
        }

        /// <summary>
        /// A negative reel number plays nothing. For a PerReelSolo effect the single instance is
        /// first moved to the requested reel; an unknown type or out-of-range reel is logged by
        /// GetReelFX and ignored.
        /// </summary>
        public void Play<T>(int reelNumber = 0) where T : ReelFXType
        {
            if(reelNumber >= 0)
            {
                T fx = this.GetReelFX<T>(reelNumber);
                if(fx)
                {
                    if(fx.instanceOptions == ReelFXType.InstanceOptions.PerReelSolo)
                    {
                        fx.SetReel(reelNumber);
                    }

                    fx.Play();

                }
            }
        }

        /// <summary>
        /// Same selection as GetReelFX but by a runtime Type, and a missing type or out-of-range
        /// reel for a per-reel effect is skipped without logging.
        /// </summary>
        public void Play(Type fxType, int reelNumber = 0)
        {
            if(reelNumber >= 0)
            {
                bool found = false;
                int i = 0;
                for(; i < loadedReelFX.Count; i++)
                {
                    if(fxType == loadedReelFX[i].type)
                    {
                        found = true;
                        break;
                    }
                }

                ReelFXType fx = null;
                if(found)
                {
                    if(loadedReelFX[i].instanceOption != ReelFXType.InstanceOptions.PerReelMulti)
                    {
                        fx = loadedReelFX[i].instances[0];
                    }
                    else if(reelNumber < loadedReelFX[i].instances.Length)
                    {
                        fx = loadedReelFX[i].instances[reelNumber];
                    }
                }

                if(fx)
                {
                    if(fx.instanceOptions == ReelFXType.InstanceOptions.PerReelSolo)
                    {
                        fx.SetReel(reelNumber);
                    }

                    fx.Play();
                }
            }
        }

        /// <summary>
        /// Stops the effect on every reel by delegating with reelNumber -1.
        /// </summary>
        public void StopAll<T>(int reelNumber = -1) where T : ReelFXType
        {
            Stop<T>(-1);
        }

        /// <summary>
        /// With -1 it walks every reel; for single-instance effects each pass returns the same
        /// instance, so it receives Stop once per reel.
        /// </summary>
        public void Stop<T>(int reelNumber = -1) where T : ReelFXType
        {
            if(reelNumber > -1)
            {
                T fx = GetReelFX<T>(reelNumber);
                if(fx)
                {
                    fx.Stop();
                }
            }
            else
            {
                for(int i = 0; i < SlotsEngine.Instance.machine.numberOfReels; i++)
                {
                    T fx = GetReelFX<T>(i);
                    if(fx)
                    {
                        fx.Stop();
                    }
                }
            }
        }

        public void Stop(Type fxType, int reelNumber = -1)
        {
            if(reelNumber > -1)
            {
                bool found = false;
                int i = 0;
                for(; i < loadedReelFX.Count; i++)
                {
                    if(fxType == loadedReelFX[i].type)
                    {
                        found = true;
                        break;
                    }
                }

                ReelFXType fx = null;
                if(found)
                {
                    if(loadedReelFX[i].instanceOption != ReelFXType.InstanceOptions.PerReelMulti)
                    {
                        fx = loadedReelFX[i].instances[0];
                    }
                    else if(reelNumber < loadedReelFX[i].instances.Length)
                    {
                        fx = loadedReelFX[i].instances[reelNumber];
                    }
                }

                if(fx)
                {
                    fx.Stop();
                }
            }
            else
            {
                // With a negative reel number every instance of the matching entry is stopped.
                for(int i = 0; i < loadedReelFX.Count; i++)
                {
                    if(fxType == loadedReelFX[i].type)
                    {
                        foreach(ReelFXType fx in loadedReelFX[i].instances)
                        {
                            fx.Stop();
                        }
                    }
                }
            }
        }

        #endregion

        #region INTERNAL

        /// <summary>
        /// Single-instance effects return instance 0 whatever the reel number; per-reel effects
        /// return the reel's instance only when reelNumber is below the instance count. Anything
        /// else falls through to the error and returns null, and a reel number below zero would
        /// raise an index error on a per-reel effect.
        /// </summary>
        public T GetReelFX<T>(int reelNumber) where T : ReelFXType
        {
            for(int i = 0; i < loadedReelFX.Count; i++)
            {
                // we loop until we find one to compare
                // it will be an object with a list of the instances of the ReelFX for each reel
                // and then we search this list by the Reel number
                if(typeof(T) == loadedReelFX[i].type)
                {
                    if(loadedReelFX[i].instanceOption != ReelFXType.InstanceOptions.PerReelMulti)
                    {
                        return loadedReelFX[i].instances[0] as T;
                    }
                    else if(reelNumber < loadedReelFX[i].instances.Length)
                    {
                        return loadedReelFX[i].instances[reelNumber] as T;
                    }
                }
            }

            Debug.LogError("GetReelFX(" + reelNumber + ") Did not find ReelFX type " + typeof(T).ToString()
                +" (reel number: " + reelNumber + "). Are you sure there is one in Resources/Prefabs/ReelFX?");

            return null;
        }

        /// <summary>
        /// The panel is parented to the camera found above GameControlUI and takes that camera's
        /// layer; its reelsCamera flag is cleared before any instances are added, so its effects
        /// are placed by symbol position instead of reel anchor.
        /// </summary>
        private ReelFXPanel CreateMainGameUIPanel()
        {
            var mainGameCamera = GameControlUI.Instance.gameObject.GetComponentInParent<Camera>();

            GameObject me = new GameObject("ReelFX-MainGameUI (Panel)");
            me.transform.parent = mainGameCamera.transform;
            me.layer = mainGameCamera.gameObject.layer;

            // Add ReelFXPanel class to panel
            ReelFXPanel panel = me.AddComponent<ReelFXPanel>();

            UIPanel p = me.transform.GetOrAddComponent<UIPanel>();

            panel.SetReelsCamera(false);
            // scales to reels
            me.AddComponent<ScaleToReelDifference>();
            panels.Add(panel);
            return panel;
        }
        #endregion

    }
}
