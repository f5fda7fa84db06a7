/*
 * Sets this object's local position, rotation and, optionally, scale at startup from per-game
 * presets, in the editor as well as in play. TransformSetting holds one preset, and ScaleSetting
 * adds the list of games it applies to. Start applies every preset that lists the current game,
 * and uses the default preset only in play mode when none matched.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System;

[Serializable]
public class TransformSetting
{
    public bool saveNow = false;
    public Vector3 position = Vector3.zero;
    public Vector3 rotation = Vector3.zero;
    public Vector3 scale = Vector3.one;
}
[Serializable]
public class ScaleSetting : TransformSetting
{
    public GlobalGameNames.GameNames[] gameNames = new GlobalGameNames.GameNames[0];
}

[ExecuteInEditMode]
public class SetTransformBasedOnGame : MonoBehaviour
{
    [SerializeField]
    public TransformSetting defaultSettings = new TransformSetting();
    [SerializeField]
    [FormerlySerializedAs("scaleSettings")]
    public ScaleSetting[] gameSpecificSettings = new ScaleSetting[0];

    [Tooltip("If turned off, it will not apply the transform scale values, only position and rotation")]
    public bool applyScale = true;
   
    // Use this for initialization
    void Start()
    {
        bool gameSpecific = false;
        foreach (ScaleSetting setting in gameSpecificSettings)
        {
            // The break only leaves the inner loop, so if several presets list the game they are
            // all applied in order and the last one wins.
            for (int i = 0; i < setting.gameNames.Length; i++)          
                if (setting.gameNames[i] == SlotsApp.getGame())
                {
                    ApplyTransform(setting);
                    gameSpecific = true;
                    break;
                }
        }
        if (!gameSpecific&&Application.isPlaying)
        {
            ApplyTransform(defaultSettings);
        }
    }
    private void ApplyTransform(TransformSetting scaleSetting)
    {
        transform.localPosition = scaleSetting.position;
        // Rotation is set in local space from the stored Euler angles, like position and scale.
        transform.localRotation = Quaternion.Euler(scaleSetting.rotation);
        if (applyScale)
        {
            transform.localScale = scaleSetting.scale;
        }
    }
    private void SaveNow(TransformSetting scaleSetting)
    {
        scaleSetting.saveNow = false;
        scaleSetting.position = transform.localPosition;
        scaleSetting.rotation = transform.localRotation.eulerAngles;
        if (applyScale)
        {
            scaleSetting.scale = transform.localScale;
        }
    }
}
