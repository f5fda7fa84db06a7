/*
 * Base component for a reel effect: it holds the prefab settings that ReelFXPanel and ReelFXRoot
 * read (instance option and target panel layer), plus the reel number and camera flag they assign
 * at creation. Play and Stop simply activate and deactivate the GameObject, and subclasses extend
 * them. SetReel moves a PerReelSolo instance over a given reel, using either the reel anchor or a
 * symbol position depending on reelsCamera.
 */
using System;
using UnityEngine;


namespace ReelFX
{
    public abstract class ReelFXType : MonoBehaviour
    {
        [EnumLabel("Instance Options")]
        public InstanceOptions instanceOptions;
        /// <summary> for use when you need to know what reel its on, via this.reelNumber </summary>
        [NonSerialized]
        public int reelNumber;
        public PanelLayers panel = PanelLayers.ReelsForegroundMiddle;

        /// <summary>
        /// Copied from the owning panel at creation; false for the main game UI panel.
        /// </summary>
        [HideInInspector]
        public bool reelsCamera = true;

        public enum InstanceOptions {
            [EnumLabel("Multiple (Per Reel)")]
            PerReelMulti,
            [EnumLabel("Solo (Per Reel)")]
            PerReelSolo,
            [EnumLabel("Global (Single)")]
            GlobalSingle
        }

        public enum PanelLayers {
            ReelsForegroundOnTop,
            ReelsForegroundMiddle,
            ReelsBackground,
            MainGameUI
        }

        #region API

        protected virtual void Start()
        {
        }

        protected virtual void Awake()
        {
        }

        protected virtual void Update()
        {
        }

        /// <summary>
        /// Called by the actual game.
        /// </summary>
        public virtual void Play()
        {
            NGUITools.SetActive(gameObject, true);
        }
        /// <summary>
        /// Called by the actual game.
        /// </summary>
        public virtual void Stop()
        {
            NGUITools.SetActive(gameObject, false);
        }

        /// <summary>
        /// Every instance option stores the number, but only PerReelSolo is moved.
        /// </summary>
        public void SetReel(int number)
        {
            this.reelNumber = number;

            if(instanceOptions == InstanceOptions.PerReelSolo)
            {
                Vector3 pos = new Vector3();
                if(reelsCamera)
                {
                    pos = ReelsManager.Instance.GetReelAnchorPoint(reelNumber, UIAnchor.Side.Center);
                }
                else
                {
                    // Off the reels camera the effect takes x and z from the reel's row-0 symbol
                    // and y from its parent, so it moves across reels without changing height.
                    pos = SymbolPositions2D.Instance.GetSymbolPosition(reelNumber, 0).position;
                    pos = new Vector3(pos.x, transform.parent.position.y, pos.z);
                }

                // Keeps the effect's own z so its depth inside the panel does not change.
                transform.position = new Vector3(pos.x, pos.y, transform.position.z);
            }
        }

        /// <summary>
        /// For use when you need to know what reel its on</summary>
        public int GetReelNumber()
        {
            return this.reelNumber;
        }

        #endregion
    }
}
