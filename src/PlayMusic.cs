/*
 * Hands the assigned clip to SoundManager.Play once, when the component starts.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour
{
    public AudioClip loopingMusicTrack;

    private void Start()
    {
        SoundManager.Play(loopingMusicTrack, true, null);
    }

    private void Update()
    {

    }
}
