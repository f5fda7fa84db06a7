using UnityEngine;

/// <summary>
/// Loads the global tournament atlas for the current game and sets it
/// as the replacement of the reference atlas.
/// </summary>

public class TournamentAtlasLoader : UnityEngine.MonoBehaviour
{
    private static bool alreadyPerformed = false;
    public UIAtlas referenceAtlas;
    private string filePath = string.Empty;

    private void Start()
    {
        LoadCorrectAtlas();
    }

    protected virtual void LoadCorrectAtlas()
    {

        if (referenceAtlas == null)
        {
            Debug.LogError("TournamentAtlasLoader. ReferenceAtlas is null");
            return;
        }

        filePath = "GlobalTournament_Atlas_" + SlotsApp.GamePathName;
        referenceAtlas.replacement = SlotsResources.Load<UIAtlas>(filePath, ".prefab", true);
        referenceAtlas.MarkAsDirty();
    }
}
