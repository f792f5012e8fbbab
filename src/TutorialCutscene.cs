/*
 * Plays the first-time tutorial sequence in the overworld. Play stores the scene positions of the
 * PC control panels and the Buddah object as targets, moves them out of view, makes both
 * instruction meshes transparent, sets isAnimating and starts the FSM coroutine. FSM then runs its
 * steps in order, each waiting for the one before: letterbox in, Buddah rises, dialogue lines
 * advance on input, Buddah sinks, controls slide in, instructions fade in, letterbox out.
 * SkipCutscene hides the same objects when the sequence is not played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Rewired;

public class TutorialCutscene : MonoBehaviour
{
    /// <summary>
    /// Localization keys for the dialogue, shown in list order; InitText fills it.
    /// </summary>
    private List<string> textList;
    /// <summary>
    /// Index of the dialogue line now on screen; Play resets it to 0 and GoThroughText advances it.
    /// </summary>
    private int textIndex;


    private Text cutsceneText;

    public GameObject Buddah;

    public ParticleSystem smoke;

    /// <summary>
    /// Always the PC control panels, as assigned by DisplayPlatformSpecificControls.
    /// </summary>
    private Transform LeftControls, RightControls;
	
    private Vector3 LeftControlsTargetPosition, RightControlsTargetPosition;

    public GameObject PC_Controls_Left, PC_Controls_Right, PS4_Controls_Left, PS4_Controls_Right, Xbone_Controls_Left, Xbone_Controls_Right;

    /// <summary>
    /// The target is the position set in the scene; the initial position is 30 units below it,
    /// where Play parks the object.
    /// </summary>
    private Vector3 BuddahTargetPosition, BuddahInitialPosition;

    public TextMesh Instruction1, Instruction2;
   
    /// <summary>
    /// True from Play until the last step of FSM; WorldManager holds player updates while it is
    /// set.
    /// </summary>
    public bool isAnimating;


    public void Play()
    {
        textIndex = 0;

        // The overlay text is found by hierarchy path, so that object must exist when Play runs.
        cutsceneText = GameObject.Find("CameraAnimationOverlay/SafeRegionScale/Text").GetComponent<Text>();
        InitText();
        cutsceneText.text = string.Empty;


        // Must run before the next lines, which read the LeftControls and RightControls it
        // assigns.
        DisplayPlatformSpecificControls();

        // The scene positions are stored first so the panels can slide back to exactly where they
        // were placed.
        LeftControlsTargetPosition = LeftControls.position;
        RightControlsTargetPosition = RightControls.position;

        // The left panel moves 140 units left and the right one 140 units right; a left panel at x
        // = 200 is parked at x = 60 until FSM slides it back.
        LeftControls.position = new Vector3(LeftControls.position.x - 140, LeftControls.position.y, LeftControls.position.z);
        RightControls.position = new Vector3(RightControls.position.x + 140, RightControls.position.y, RightControls.position.z);

        // Kept hidden until FSM turns them on just before sliding them in.
        LeftControls.gameObject.SetActive(false);
        RightControls.gameObject.SetActive(false);

        BuddahTargetPosition = Buddah.transform.position;
        // Example: a target y of 10 gives a start y of -20, and the rise in FSM covers those 30
        // units.
        BuddahInitialPosition = new Vector3(BuddahTargetPosition.x, BuddahTargetPosition.y - 30, BuddahTargetPosition.z);
        Buddah.transform.position = BuddahInitialPosition;

        // Alpha 0 keeps both instruction meshes invisible until FadeTextIn raises it.
        Color c = new Color(Instruction1.GetComponent<Renderer>().material.color.r, Instruction1.GetComponent<Renderer>().material.color.g, Instruction1.GetComponent<Renderer>().material.color.b, 0);
        Instruction1.GetComponent<Renderer>().material.color = c;
        Instruction2.GetComponent<Renderer>().material.color = c;

        Instruction1.GetComponent<Renderer>().material.color = new Color(Instruction1.GetComponent<Renderer>().material.color.r, Instruction1.GetComponent<Renderer>().material.color.g, Instruction1.GetComponent<Renderer>().material.color.b, 0);
        Instruction2.GetComponent<Renderer>().material.color = new Color(Instruction2.GetComponent<Renderer>().material.color.r, Instruction2.GetComponent<Renderer>().material.color.g, Instruction2.GetComponent<Renderer>().material.color.b, 0);

        isAnimating = true;
        // Play returns at once; the sequence runs over later frames.
        StartCoroutine(FSM());
    }

    private void DisplayPlatformSpecificControls()
    {

        // The PC panels are used whatever the input device, and both console sets are switched
        // off.
        LeftControls = PC_Controls_Left.transform;
        RightControls = PC_Controls_Right.transform;

        PS4_Controls_Left.SetActive(false);
        PS4_Controls_Right.SetActive(false);

        Xbone_Controls_Left.SetActive(false);
        Xbone_Controls_Right.SetActive(false);
    }

    private void InitText()
    {
        // A fresh list on each call, so running Play again does not duplicate the keys.
        textList = new List<string>();

        textList.Add("txt_Hello1");
        textList.Add("txt_You1");
		textList.Add("txt_drifting");
		textList.Add("txt_let");
		textList.Add("txt_drifting1");
		textList.Add("txt_by");
		textList.Add("txt_who");
		textList.Add("txt_so");
		textList.Add("txt_becoming");
		textList.Add("txt_will");
		textList.Add("txt_and");
		textList.Add("txt_the18");
		textList.Add("txt_you");
		textList.Add("txt_now");
    }

    /// <summary>
    /// Each yield return of a StartCoroutine waits for that coroutine to finish, so the steps below
    /// run strictly one after another.
    /// </summary>
    IEnumerator FSM()
    {
        cutsceneText.enabled = true;

        //pause the game
        WorldManager.playerManager.UpdatePaused();

        GameObject.Find("CameraAnimationOverlay").GetComponent<LetterboxingAnimation>().Show();

        yield return new WaitForSeconds(0.9f);

        //mute the audio
        WorldManager.playerManager.MuteAllAudioSources();
        smoke.Play();
        yield return new WaitForSeconds(0.3f);

        AudioSingleton.instance.PlaySoundEffect(16);
        yield return new WaitForSeconds(0.2f);

        // Buddah rises from its parked position to the scene position over 5 seconds.
        yield return StartCoroutine(Move(Buddah.transform, BuddahTargetPosition, 5.0f));
        
        // The line at index 0 is shown here; GoThroughText shows the rest.
        cutsceneText.text = Localization.getString(textList[textIndex]);

        WorldManager.playerManager.MuteAllAudioSources();
        // Blocks until the player has stepped past the last line.
        yield return StartCoroutine(GoThroughText());

        AudioSingleton.instance.PlaySoundEffect(15);

        smoke.Play();

        // Sinks back over 2.5 seconds, then waits 2.7 more before the object is deactivated.
        yield return StartCoroutine(Move(Buddah.transform, BuddahInitialPosition, 2.5f));

        yield return new WaitForSeconds(2.7f);
        Buddah.SetActive(false);

        LeftControls.gameObject.SetActive(true);
        RightControls.gameObject.SetActive(true);

        // Each panel slides in over the default 0.8 seconds, the left one first, with a sound
        // after each.
        yield return StartCoroutine(Move(LeftControls, LeftControlsTargetPosition));
        AudioSingleton.instance.PlaySoundEffect(3);
        yield return StartCoroutine(Move(RightControls, RightControlsTargetPosition));
        AudioSingleton.instance.PlaySoundEffect(3);

        yield return new WaitForSeconds(1.0f);
        // 70 is a frame count, so this fade lasts about 70 frames rather than a fixed time.
        yield return StartCoroutine(FadeTextIn(Instruction1, 70));
        yield return new WaitForSeconds(0.2f);
        yield return StartCoroutine(FadeTextIn(Instruction2, 70));

        GameObject.Find("CameraAnimationOverlay").GetComponent<LetterboxingAnimation>().Hide();

        yield return new WaitForSeconds(0.35f);
		
        // isAnimating is cleared only at the very end, so player updates in WorldManager resume
        // after the letterbox has gone.
        cutsceneText.enabled = false;
        isAnimating = false;
        WorldManager.playerManager.UnMuteAllAudioSources();
    }

    IEnumerator GoThroughText()
    {
        while (true)
        {
			if (Input.anyKeyDown || ReInput.players.GetPlayer(0).GetAnyButtonDown())
			{
                textIndex += 1;
                AudioSingleton.instance.PlaySoundEffect(2);

                if (textIndex == textList.Count)
                {
                    Debug.Log("finished");
                    cutsceneText.text = string.Empty;
                    break;
                }

                cutsceneText.text = Localization.getString(textList[textIndex]);
			}

            // Yielding lets a frame pass between checks; without it the loop would never hand
            // control back to Unity.
            yield return null;
        }
    }

    /// <summary>
    /// Alpha rises by 1/time each frame while the current RGB is kept; the loop stops once alpha
    /// passes 1.
    /// </summary>
    IEnumerator FadeTextIn(TextMesh textmesh, float time)
    {
        float index = 0.0f;
        float rate = 1.0f / time;

        while (index <= 1.0f)
        {
            index += rate;
            textmesh.GetComponent<Renderer>().material.color = new Color(textmesh.GetComponent<Renderer>().material.color.r, textmesh.GetComponent<Renderer>().material.color.g, textmesh.GetComponent<Renderer>().material.color.b, index);
            yield return null;
        }
    }

    /// <summary>
    /// Eased slide over 0.8 seconds: t grows by the frame time divided by the duration, and
    /// SmoothStep shapes it. SmoothStep clamps t to 1, so the last frame puts the object exactly on
    /// target even when t overshoots.
    /// </summary>
    public IEnumerator Move(Transform objectTransform, Vector3 target)
    {
        float time = 0.8f;
        float t = 0f;
        Vector3 startpos = objectTransform.position;
        while (t <= 1.0f)
        {
            t += Time.deltaTime / time;
            objectTransform.position = Vector3.Lerp(startpos, target, Mathf.SmoothStep(0f, 1f, t)); // set position proportional to time
            yield return 0;		// leave the routine and return here in the next frame
        }
    }

    /// <summary>
    /// The same eased slide with a duration in seconds chosen by the caller; at 60 frames per
    /// second, a 5-second move takes about 300 frames.
    /// </summary>
    public IEnumerator Move(Transform objectTransform, Vector3 target, float time)
    {
        float t = 0f;
        Vector3 startpos = objectTransform.position;
        while (t <= 1.0f)
        {
            t += Time.deltaTime / time;
            objectTransform.position = Vector3.Lerp(startpos, target, Mathf.SmoothStep(0f, 1f, t)); // set position proportional to time
            yield return 0;		// leave the routine and return here in the next frame
        }
    }

    /// <summary>
    /// Hides every cutscene object without running FSM, so isAnimating keeps its false default and
    /// player updates are never held.
    /// </summary>
    public void SkipCutscene()
    {
        Buddah.SetActive(false);
        Instruction1.gameObject.SetActive(false);
        Instruction2.gameObject.SetActive(false);

        PC_Controls_Left.SetActive(false);
        PC_Controls_Right.SetActive(false);
        
        PS4_Controls_Left.SetActive(false);
        PS4_Controls_Right.SetActive(false);

        Xbone_Controls_Left.SetActive(false);
        Xbone_Controls_Right.SetActive(false);
    }
}
