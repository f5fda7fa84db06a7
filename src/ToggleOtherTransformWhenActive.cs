/*
 * Snaps another transform between two stored local poses as this component turns on or off,
 * applying the enabled pose in OnEnable and the disabled pose in OnDisable. ExecuteInEditMode
 * makes these callbacks fire in the editor too. Rotations are kept as Euler angles, and saveNow
 * copies the target's current local values into a pose.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ToggleOtherTransformWhenActive : MonoBehaviour {
    public Transform transformToEffect;

    public SavedTransformData disabled;
    public SavedTransformData enabled;

    [System.Serializable]
    public class SavedTransformData {
        public bool saveNow = false;

        public Vector3 position;
        public Vector3 rotation;
        /// <summary>
        /// Defaults to unit scale so an unedited pose does not shrink the target to zero size.
        /// </summary>
        public Vector3 scale = new Vector3(1, 1, 1);
    }

    public enum SavedTransformMode {
        disabled, enabled
    }

    private void Update() {
    }

    void OnDisable() {
        if (transformToEffect) {

            transformToEffect.localPosition = this.disabled.position;
            transformToEffect.localRotation = Quaternion.Euler(this.disabled.rotation);
            transformToEffect.localScale = this.disabled.scale;
        }
    }

    void OnEnable() {
        if (transformToEffect) {

            transformToEffect.localPosition = this.enabled.position;
            transformToEffect.localRotation = Quaternion.Euler(this.enabled.rotation);
            transformToEffect.localScale = this.enabled.scale;
        }
    }

    void saveNow(SavedTransformData mode) {

        mode.saveNow = false;
        mode.position = transformToEffect.localPosition;
        mode.rotation = transformToEffect.localRotation.eulerAngles;
        mode.scale = transformToEffect.localScale;
    }
}
