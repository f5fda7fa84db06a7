/*
 * In Awake, sets this object's UISprite to the override name whose machine type matches the
 * current level. If several match, the last one in the array wins; with no match, the sprite keeps
 * its name.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class ChangeSpriteBasedOnMachineType : MonoBehaviour
{
    [System.Serializable]
    public class SpriteNameOverrideDef
    {
        public SlotMachine.MachineType machineType;
        public string spriteName = "sprite_alternate";
    }

    public SpriteNameOverrideDef[] spriteNameOverrides;

    private UISprite sprite;

    public void Awake()
    {
        sprite = gameObject.GetComponent<UISprite>();

        foreach (SpriteNameOverrideDef spriteNameOverride in spriteNameOverrides)
        {
            if (spriteNameOverride.machineType == LevelManager.CurrentLevel.machineType)
            {
                sprite.spriteName = spriteNameOverride.spriteName;
            }
        }
    }
}
