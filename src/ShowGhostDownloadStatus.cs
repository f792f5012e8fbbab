/*
 * Shows the ghost download state on two matching icon sets, one for the pregame panel and one for
 * the post-game panel. SetDownloadStatus only stores the state, and Update applies it every frame
 * by enabling the downloading or failed icons or hiding them all. While a download runs, the
 * downloading icons pulse in alpha. ResetColors puts them back to full-opacity white and dark
 * grey.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGhostDownloadStatus : MonoBehaviour
{
    public enum DownloadStatus
    {
        DOWNLOADING,
        DOWNLOADED,
        DOWNLOADFAILED,
        HIDDEN
    }

    public Image PreGame_DownloadingIconSelected;
    public Image PreGame_DownloadingIconDeSelected;

    public Image PreGame_DownloadFailedIconSelected;
    public Image PreGame_DownloadFailedIconDeSelected;

    public Image PostGame_DownloadingIconSelected;
    public Image PostGame_DownloadingIconDeSelected;

    public Image PostGame_DownloadFailedIconSelected;
    public Image PostGame_DownloadFailedIconDeSelected;

    private bool isFadingOut;

    private Color initialColorWhite;
    private Color initialColorBlack;

    /// <summary>
    /// Defaults to the first enum value, DOWNLOADING, until a status is set.
    /// </summary>
    private DownloadStatus downloadStatus;

    void Start()
    {
        initialColorWhite = Color.white;
        // Built with alpha 1, so resetting restores fully opaque icons.
        initialColorBlack = new Color(.125f, .125f, .125f);

        ResetColors();
    }

    public void SetDownloadStatus(DownloadStatus downloadStatus)
    {
        this.downloadStatus = downloadStatus;
    }


    // Update is called once per frame
    void Update()
    {
        // Icons are set every frame rather than once on change, so the shown state follows the
        // stored one.
        switch (downloadStatus)
        {
            case DownloadStatus.DOWNLOADING:             
                ShowDownloadingStatus();
                UpdateDownloadingAnimation();
                break;
            // A finished download and no ghost at all both hide every icon. Only a failure leaves
            // the failed icons on.
            case DownloadStatus.DOWNLOADED:
                ShowDownloadedStatus();
                break;
            case DownloadStatus.DOWNLOADFAILED:
                ShowDownloadFailedStatus();
                break;
            case DownloadStatus.HIDDEN:
                ShowHiddenStatus();
                break;
        }        
    }

    private void UpdateDownloadingAnimation()
    {
        // Only the pregame icons' colours are read. SetAlphaValues copies the result to the
        // post-game icons, so both sets pulse in step.
        var selectedColor = PreGame_DownloadingIconSelected.color;
        var deSelectedColor = PreGame_DownloadingIconDeSelected.color;
       
        if (isFadingOut)
        {
            // Unscaled time keeps the pulse at its speed while the game is slowed. Alpha moves one
            // unit per real second, so fading from 1 to below 0.3 takes about 0.7 seconds.
            selectedColor.a -= Time.unscaledDeltaTime * 1f;            
            deSelectedColor.a -= Time.unscaledDeltaTime * 1f;

            SetAlphaValues(selectedColor, deSelectedColor);

            // The direction flips below 0.3 and above 0.99, which gives a full pulse of about 1.4
            // seconds.
            if (selectedColor.a < .3f)
            {
                isFadingOut = false;
            }
        }
        else
        {
            selectedColor.a += Time.unscaledDeltaTime * 1f;            
            deSelectedColor.a += Time.unscaledDeltaTime * 1f;

            SetAlphaValues(selectedColor, deSelectedColor);

            if (selectedColor.a > 0.99f)
            {
                isFadingOut = true;
            }
        }      
    }

    private void SetAlphaValues(Color selectedColor, Color deSelectedColor)
    {
        PreGame_DownloadingIconSelected.color = selectedColor;
        PreGame_DownloadingIconDeSelected.color = deSelectedColor;

        PostGame_DownloadingIconSelected.color = selectedColor;
        PostGame_DownloadingIconDeSelected.color = deSelectedColor;
    }

    public void ResetColors()
    {
        SetAlphaValues(initialColorWhite, initialColorBlack);

        // The pulse restarts by fading in, which reverses at once because the reset alpha is
        // already 1.
        isFadingOut = false;
    }

    private void ShowDownloadingStatus()
    {
        PreGame_DownloadingIconSelected.enabled = true;
        PreGame_DownloadingIconDeSelected.enabled = true;       

        PreGame_DownloadFailedIconSelected.enabled = false;
        PreGame_DownloadFailedIconDeSelected.enabled = false;

        PostGame_DownloadingIconSelected.enabled = true;
        PostGame_DownloadingIconDeSelected.enabled = true;

        PostGame_DownloadFailedIconSelected.enabled = false;
        PostGame_DownloadFailedIconDeSelected.enabled = false;        
    }

    private void ShowDownloadedStatus()
    {
        HideAll();
    }

    private void ShowHiddenStatus()
    {
        HideAll();
    }

    private void ShowDownloadFailedStatus()
    {
        PreGame_DownloadingIconSelected.enabled = false;
        PreGame_DownloadingIconDeSelected.enabled = false;

        PreGame_DownloadFailedIconSelected.enabled = true;
        PreGame_DownloadFailedIconDeSelected.enabled = true;

        PostGame_DownloadingIconSelected.enabled = false;
        PostGame_DownloadingIconDeSelected.enabled = false;

        PostGame_DownloadFailedIconSelected.enabled = true;
        PostGame_DownloadFailedIconDeSelected.enabled = true;
    }

    public void HideAll()
    {
        PreGame_DownloadingIconSelected.enabled = false;
        PreGame_DownloadingIconDeSelected.enabled = false;

        PreGame_DownloadFailedIconSelected.enabled = false;
        PreGame_DownloadFailedIconDeSelected.enabled = false;

        PostGame_DownloadingIconSelected.enabled = false;
        PostGame_DownloadingIconDeSelected.enabled = false;

        PostGame_DownloadFailedIconSelected.enabled = false;
        PostGame_DownloadFailedIconDeSelected.enabled = false;
    }
}
