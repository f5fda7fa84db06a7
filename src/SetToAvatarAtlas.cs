/*
 * When enabled, switches the attached UISprite to AvatarManager's avatar atlas, leaving the sprite
 * as it is if no manager exists.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class SetToAvatarAtlas : MonoBehaviour
{
    UISprite sprite { get { return GetComponent<UISprite>(); } }

    void OnEnable()
    {
        bool addedPanelNecessary = false;
        UIPanel panel = null;
        if (GetComponent<UIPanel>() != null)
        {
            addedPanelNecessary = true;
        }
        else
        {
            // A temporary panel is added only when none exists and is destroyed at the end.
            panel = gameObject.AddComponent<UIPanel>();
        }

        if (AvatarManager.Instance != null)
        {
            sprite.atlas = AvatarManager.Instance.avatarAtlas;
        }

        if (!addedPanelNecessary)
        {
            Destroy(panel);
        }
    }
}
