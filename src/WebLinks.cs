/*
 * Gives UI buttons one method per external page. Each opens a fixed web address through
 * Application.OpenURL, and no state is shared between the methods.
 */
using UnityEngine;

public class WebLinks : MonoBehaviour
{
    public void GoToDiscord()
    {
        // The page opens straight away on the call; nothing checks for a network connection first.
        Application.OpenURL("https://discordapp.com/invite/examplestudio");
    }

    public void GoToTwitter()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    public void GoToInstagram()
    {
        Application.OpenURL("https://www.instagram.com/examplestudio/");
    }

    public void GoToSubreddit()
    {
        Application.OpenURL("https://www.reddit.com/r/artofrally/");
    }

    public void GoToYoutube()
    {
        Application.OpenURL("https://www.youtube.com/channel/examplestudio");
    }

    public void GoToSelronexWebsite()
    {
        Application.OpenURL("http://studio.example/");
    }

    public void GoToArtOfRallyEGS()
    {
        Application.OpenURL("https://www.gog.com/game/art_of_rally");
    }
}
