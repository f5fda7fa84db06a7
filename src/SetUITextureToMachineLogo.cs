/*
 * Shows a machine's logo on a UITexture, taken from that machine's level definition. Awake and
 * OnEnable can set it to the current level when flagged, and OnEnable always re-enables the
 * texture. SetLogoToMachine does the work for any machine name.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class SetUITextureToMachineLogo : MonoBehaviour 
{
    public bool setToCurrentMachineOnAwake;
    public bool setToCurrentMachineOnEnable;

    private UITexture texture;
    private Material instanceMaterial;

    private void Awake()
    {
        texture = gameObject.GetComponent<UITexture>();
        if (!setToCurrentMachineOnAwake)
        {
            return ;
        }

        if (LevelManager.CurrentLevel != null && LevelManager.currentLevelName != string.Empty)
        {
            SetLogoToMachine(LevelManager.currentLevelName);
        }
    }

    private void OnEnable()
    {
        texture = gameObject.GetComponent<UITexture>();
        texture.enabled = true;
        if (!setToCurrentMachineOnEnable)
        {
            return;
        }
        
		if (LevelManager.CurrentLevel != null && LevelManager.currentLevelName != string.Empty)
        {
            SetLogoToMachine(LevelManager.currentLevelName);
        }
    }

    public void SetLogoToMachine(string machineName)
    {
        // Fetches the component here in case this runs before Awake.
        if (texture == null)
        {
            texture = gameObject.GetComponent<UITexture>();
        }

        loadTexture(machineName, texture);
    }

    void loadTexture(string machineName, UITexture tex)
    {
        if (tex == null)
        {
            Debug.LogError(machineName + " tex is null man");
        }

        LevelDefinition def = LevelManager.Instance.GetLevelDefinition(machineName);
        // An unknown machine name leaves the texture unchanged.
        if (def)
        {
            Texture logo = def.gameLogo;

            if (logo == null)
            {
                Debug.LogWarning("No Game Logo for " + def.levelName);
                // Without a logo, both the UITexture and this component are disabled; enabling the
                // component again turns the texture back on.
                tex.enabled = base.enabled = false;
                return;
            }


            // A new material is made on every call, copied from the current one or built from the
            // Unlit/Transparent Colored shader, so the change does not touch a material shared
            // with other textures.
            Material newInstanceMaterial;
            if (tex.material == null)
            {
                newInstanceMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
            }
            else
            {
                newInstanceMaterial = new Material(tex.material);
            }

            tex.material = newInstanceMaterial;
            tex.mainTexture = logo;
            if (instanceMaterial != null && instanceMaterial != newInstanceMaterial)
            {
                Destroy(instanceMaterial);
            }
            instanceMaterial = newInstanceMaterial;
        }
    }
}
