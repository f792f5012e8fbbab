/*
 * Holds the car and its gear display, both found by name when this object is constructed. While
 * the transmission setting is manual, each Update reads Rewired player 0's shift buttons and moves
 * the gear one step within 1 to 6, writing the number into the display's Text. The other methods
 * act on the car's Rigidbody and its AudioSources for pausing, muting and respawning.
 * SpawnInOverworld depends on PlayerSpawnSingleton having loaded its spawn points.
 */
using System.Collections;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's car, "PlayerCar", and its gear display, "GearDisplay".
/// </summary>
public class PlayerManager
{
    public GameObject PlayerObject;
    public GameObject gearDisplayGameObject;

    private const int FIRST_GEAR = 1;
    private const int TOP_GEAR = 6;
    /// <summary>
    /// Starts at 1, but the display text is only written by SetGear, for example through
    /// StartInFirstGearHack.
    /// </summary>
    private int currentGear = FIRST_GEAR;

    public static bool isTransmissionAutomatic
    {
        // A missing key reads as 1, so the transmission is automatic until a different value is
        // saved; any other stored value, such as 0 or 2, means manual.
        get { return SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_AUTOMATIC_TRANSMISSION, 1) == 1; }
    }

    public PlayerManager()
    {
        // GameObject.Find skips inactive objects, so both objects must be active when this is
        // constructed, or the field is null.
        PlayerObject = GameObject.Find("PlayerCar");
        gearDisplayGameObject = GameObject.Find("GearDisplay");
    }

    public static int GetCarConstant()
    {
        // 0 is returned when no car has been saved as selected.
        return SaveGame.GetInt(PlayerPrefsConstants.SELECTED_CAR, 0);
    }

    /// <summary>
    /// With a manual transmission the shift buttons change the gear.
    /// </summary>
    public void Update()
    {
        if (!isTransmissionAutomatic)
        {
            Player player = ReInput.players.GetPlayer(0);
            // Because of the else-if, pressing both buttons in one frame shifts up only.
            if (player.GetButtonDown("ShiftUp"))
            {
                SetGear(currentGear + 1);
            }
            else if (player.GetButtonDown("ShiftDown"))
            {
                SetGear(currentGear - 1);
            }
        }
    }

    private void SetGear(int gear)
    {
        // The gear is clamped, then cast back to int. For example, shifting up from 6 asks for 7
        // and stays at 6, and shifting down from 1 asks for 0 and stays at 1; the display is
        // rewritten either way.
        currentGear = (int)Mathf.Clamp(gear, FIRST_GEAR, TOP_GEAR);
        gearDisplayGameObject.GetComponent<Text>().text = string.Empty + currentGear;
    }

    public void UpdatePaused()
    {
        Rigidbody body = PlayerObject.GetComponent<Rigidbody>();
        // Only the velocities are zeroed, not the position, so the car stays still only for as
        // long as this keeps being called.
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
    }

    public void MuteAllAudioSources()
    {
        SetMute(true);
    }

    public void UnMuteAllAudioSources()
    {
        SetMute(false);
    }

    private void SetMute(bool mute)
    {
        // The search includes the car's own object. Unity's default search skips sources on
        // inactive children, so their mute flag stays as it was.
        foreach (AudioSource audio in PlayerObject.GetComponentsInChildren<AudioSource>())
        {
            audio.mute = mute;
        }
    }

    /// <summary>
    /// Puts the car at rest on the spawn point of the world it is in.
    /// </summary>
    public void SpawnInOverworld()
    {
        // InitWorldLocations must already have found at least one spawn point. With none found,
        // the world number is 0, and GetWorldLocation(0) indexes -1 and throws.
        Transform spawnPoint = PlayerSpawnSingleton.instance.GetWorldLocation(PlayerSpawnSingleton.instance.GetCurrentWorldNumber());
        PlayerObject.transform.position = spawnPoint.position;
        PlayerObject.transform.rotation = spawnPoint.rotation;
        // Clears any speed the car had, so it rests on the spawn point instead of carrying
        // momentum from before.
        UpdatePaused();
    }

    public IEnumerator StartInFirstGearHack()
    {
        // Must be run with StartCoroutine. The gear is reset and displayed one frame after the
        // coroutine starts, not at once.
        yield return null;
        SetGear(FIRST_GEAR);
    }

    public void MakeKinematic()
    {
        // A kinematic body is no longer moved by physics until DisableKinematic clears the flag.
        PlayerObject.GetComponent<Rigidbody>().isKinematic = true;
    }

    public void DisableKinematic()
    {
        PlayerObject.GetComponent<Rigidbody>().isKinematic = false;
    }
}
