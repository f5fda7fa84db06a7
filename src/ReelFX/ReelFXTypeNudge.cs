/*
 * A reel effect that scrolls a texture in the direction of the current nudge. On Play it activates
 * itself, then sets the vertical scroll speed's sign from the machine's nudge steps for this
 * instance's reelNumber.
 */
using UnityEngine;


namespace ReelFX
{
    public class ReelFXTypeNudge : ReelFXType
    {
        public UITextureScrollUV scrollUVs;

        #region API

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {
            base.Update();
        }

        public override void Play()
        {
            base.Play();

            for(int i = 0; i < SlotsEngine.Instance.machine.numberOfReels; i++)
            {
                // A negative nudge step count gives a downward speed with the same size, e.g.
                // speed.y 0.5 with steps -2 becomes -0.5; zero or positive steps give +0.5.
                if(SlotsEngine.Instance.machine.reelNudgeSteps[reelNumber] < 0)
                {
                    scrollUVs.scrollSpeed = new Vector2(scrollUVs.scrollSpeed.x, Mathf.Abs(scrollUVs.scrollSpeed.y) * -1f);
                }
                else
                {
                    scrollUVs.scrollSpeed = new Vector2(scrollUVs.scrollSpeed.x, Mathf.Abs(scrollUVs.scrollSpeed.y));
                }
            }
        }

        public override void Stop()
        {
            base.Stop();
        }
        #endregion
    }
}
