/*
 * Drives the hunt minigame's screens: instructions shown on Start, a found counter, a win window
 * or sorry screen for the result, and a bad-hit effect that shakes the camera and replays pain
 * fades, with Update hiding badScreen once its countdown runs out.
 */
using UnityEngine;
public class HuntGameUI : MonoBehaviour
{
    private const float BAD_SCREEN_DURATION = 0.6f;

    [SerializeField]
    GameObject WinWindow;

    [SerializeField]
    RewardsWindow winReward;

    [SerializeField]
    UILabel dalneVexLabel;

    [SerializeField]
    UILabel progressLabel;

    [SerializeField]
    GameObject sorryScreen;

    [SerializeField]
    public GameObject instructionsScreen;

    [SerializeField]
    UILabel badLabel;

    [SerializeField]
    public GameObject badScreen;

    public shake cameraShaker;
    public TweenAlpha[] painAlphas;
    private float badScreenTimer;

    [SerializeField]
    private void Start()
    {        
        instructionsScreen.SetActive(true);
    }

    void Update()
    {
        if (badScreenTimer > 0f)
        {
            // The timer drops a fixed 0.01 per frame rather than by elapsed time, so 0.6 lasts
            // about 60 frames, however long those take.
            badScreenTimer -= 0.01f;
            if (badScreenTimer <= 0f)
            {
                badScreen.gameObject.SetActive(false);
            }
        }
    }

    public void SetBad(int bads)
    {
    }

    public void ShowProgress(int itemsFound, int arbitraryAmount)
    {
        progressLabel.gameObject.SetActive(true);
        progressLabel.text = Localization.Localize("found_minigame", string.Empty) + ": " + itemsFound + " / " + arbitraryAmount;
    }

    public void ShowResults(decimal amount)
    {
        // Anything below one credit, including zero or negative amounts, counts as a loss: 0.5
        // shows the sorry screen, while 1 queues the win window.
        if (amount < 1m)
        {
            sorryScreen.gameObject.SetActive(true);
        }
        else
        {
            WindowsManager.Instance.AddToQueue(WinWindow);
            winReward.Amount = amount;
        }
    }

    public void GiveDalneVex(decimal winAmount)
    {
        ShowResults(winAmount);
        NGUITools.SetActive(dalneVexLabel.gameObject, true);
    }

    public void HideUI()
    {
        WindowsManager.Instance.CloseCurrentWindow();
    }

    public void showBombLabel()
    {
        badScreenTimer = BAD_SCREEN_DURATION;
        cameraShaker.Shake();
        showPain();
    }
    public void hideBombLabel()
    {
        badScreenTimer = 0f;
         badScreen.gameObject.SetActive(false);
    }

    
    public void showPain()
    {
        for (int i = 0; i < painAlphas.Length; i++)
        {
            // Resetting before Play restarts each fade from its beginning, even one still running
            // or already finished.
            painAlphas[i].Reset();
            painAlphas[i].enabled = true;
            painAlphas[i].Play(true);
        }
    }
}
