/*
 * On each enable, sets the attached UITexture to the current level's load screen. The texture
 * comes from the level's own field, or from the level's bundle for download-only levels, with the
 * TransitionUI fallback texture used when neither gives one.
 */
using UnityEngine;

public class SetLoadScreenBasedOnLevel : MonoBehaviour
{
    public void OnEnable()
    {
        UITexture texture = gameObject.GetComponent<UITexture>();

        if (texture != null)
        {
            Texture tex = null;
            if (!LevelManager.CurrentLevel.downloadOnly)
            {
                tex = LevelManager.CurrentLevel.loadScreen;
            }
            else
            {
                // The bundle asset name is the level name plus "_LS", so Reef becomes Reef_LS.
                string loadscreenname = LevelManager.CurrentLevel.levelName + "_LS";
                tex = LevelAtlasLoader.Instance.LoadTextureFromBundle(LevelManager.currentLevelName, loadscreenname, LevelManager.CurrentLevel.downloadOnly);
            }

            // if we failed to load the load screen from a bundle, use TransitionUI fallback load screen if defined
            if (!tex && MonoSingleton<TransitionUI>.Instance.fallbackLoadScreen)
            {
                tex = MonoSingleton<TransitionUI>.Instance.fallbackLoadScreen;
            }

            // If nothing was found, the texture is left as it was and a message is logged.
            if (tex != null)
            {
                texture.mainTexture = tex;
            }
            else
            {
                Debug.Log(LevelManager.CurrentLevel.levelName + "_LS was not loaded, and no fallback texture defined in TransitionUI");
            }
        }
    }
}
