/*
 * Calls the overridable UpdateLogic and then the updateLogic delegate once every framesToSkip
 * frames.
 */
using System;
using UnityEngine;

public class FrameSkipper : MonoBehaviour
{
    /// <summary>
    /// Number of frames to skip between updates
    /// </summary>
    protected int framesToSkip = 30;

    private int frameSkipper;

    public Action updateLogic = delegate { };

    public FrameSkipper()
    {
    }

    private void Update()
    {
        // The counter starts at 0, so the logic runs on the first frame. With 30 it then runs on
        // frames 30, 60 and so on, because the reset to 0 is followed by the increment to 1.
        if (this.frameSkipper % this.framesToSkip == 0)
        {
            this.UpdateLogic();
            this.updateLogic();
            this.frameSkipper = 0;
        }
        this.frameSkipper++;
    }

    /// <summary>
    /// Write your logic in this function to allow proper frame skipping
    /// </summary>
    protected virtual void UpdateLogic()
    {
    }
}
