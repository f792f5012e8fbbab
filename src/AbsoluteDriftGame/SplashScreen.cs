/*
 * Runs the splash sequence as a chain of coroutines. Start hides the cursor, places the prompt 400
 * units left of its target and stretches the overlay image over the screen. TheWay then runs
 * FadeIn, SlideInControl and CheckInput in turn, and each one waits for the previous one to
 * finish. A keypress ends the chain by choosing the next level from a saved setting.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

namespace AbsoluteDriftGame
{
    public class SplashScreen : MonoBehaviour
    {

        public RectTransform anyKeyToEnter;
        public RawImage fadeInHack;

        /// <summary>
        /// This is the anchored position the prompt slides to. Start sets the prompt's starting
        /// point as an offset from it.
        /// </summary>
        Vector3 target = Vector3.zero;

        // Use this for initialization
        void Start()
        {
            print("---------------------Splash Screen---------------------");
            Cursor.visible = false;

            target = new Vector3(0, 0, 0);
            anyKeyToEnter.anchoredPosition = new Vector3(target.x - 400, target.y, target.z);
            fadeInHack.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, -5);
            fadeInHack.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);

            StartCoroutine(TheWay());
        }

        IEnumerator TheWay()
        {
            yield return StartCoroutine(FadeIn());
            print("Splash Screen Fade In");

            yield return StartCoroutine(SlideInControl());
            print("Splash Screen - Slide in Press Any Key");

            yield return StartCoroutine(CheckInput());
            print("Splash Screen - Check for Input");
        
        }

        IEnumerator FadeIn()
        {
            // Alpha drops by 1/80 each frame, not each second, so the fade lasts about 81 frames,
            // roughly 1.35 seconds at 60 fps. The loop ends once alpha goes just below zero.
            yield return new WaitForSeconds(1.4f);

            float time = 80;
            float index = 1;
            float rate = 1 / time;
      
            while (index >= 0.0f)
            {
                index -= rate;
                fadeInHack.color = new Color(fadeInHack.color.r, fadeInHack.color.g, fadeInHack.color.b, index);
                yield return null;
            }

        }

        IEnumerator SlideInControl()
        {
            yield return new WaitForSeconds(0.5f);
            Vector3 startpos;
            //Initalise our stuff
            float time = 1;
            float t = 0.0F;
            startpos = anyKeyToEnter.anchoredPosition;
            while (t <= 1.0)
            {
                // t grows with real elapsed time over a one-second slide. On the last pass t is
                // above 1, and SmoothStep clamps it, so the prompt lands exactly on target.
                t += Time.deltaTime / time;
                anyKeyToEnter.anchoredPosition = Vector3.Lerp(startpos, target, Mathf.SmoothStep(0, 1, t));
                yield return 0;
            }
        }

        IEnumerator CheckInput()
        {
            while (true)
            {
                // This check runs once per frame. Either any keyboard press or any button on
                // Rewired player 0 counts.
                if (Input.anyKeyDown || Rewired.ReInput.players.GetPlayer(0).GetAnyButtonDown())
                {
                    print("Key Pressed: Going to Main Menu or GDPR screen");
                    DoPostSplashSceneLoading();
                    // Breaking the loop ends the coroutine, so the level load is requested only
                    // once.
                    break;
                }
                yield return null;
            }        
        }

        void DoPostSplashSceneLoading()
        {
            // A saved value of 0, which is also the default when nothing is stored, loads level
            // 39. Any other value loads level 3.
            if (SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_COMPLETED_GDPR, 0) == 0)
            {
                print("---------------------displaying GDPR---------------------");
                AutoFade.LoadLevel(39, 0.9f, 1, Color.white);
            }
            else
            {
                AutoFade.LoadLevel(3, 0.9f, 1, Color.white);
            }
        }
    }
}
