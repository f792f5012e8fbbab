/*
 * Tracks a donut manoeuvre inside a trigger zone and unlocks the mission for the configured world
 * once the car has turned a full 360 degrees. While the car stays in the zone at speed with a
 * wheel slipping, the change in its heading is added up on each trigger step. A small state
 * machine drives this: entering the zone sets ACTIVE, but only while the mission is still locked;
 * staying adds progress; leaving sets FADING, and Update then drains progress back toward zero
 * after a delay. The percentage goes to a TextMesh as it changes, and a hard hit from a car clears
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DonutMissionChecker : MissionChecker
{
    /// <summary>
    /// Only ACTIVE accumulates rotation, and only FADING is ticked from Update. In IDLE and
    /// COMPLETE nothing changes until the car enters or leaves the trigger.
    /// </summary>
    public enum CURRENT_STATE
    {
        IDLE = 0,
        ACTIVE = 1,
        FADING = 2,
        COMPLETE = 3
    }
    CURRENT_STATE currentState;

    float fadeWaitTime;
    float fadingDeltaTime;
    float timeSinceLastProgressSound = 0.0f;

    /// <summary>
    /// Degrees needed for one full spin. The shown percentage is curAngleY divided by this value.
    /// </summary>
    const float ONE_SPIN = 360.0f;
    /// <summary>
    /// The car's heading from the previous ACTIVE step. The next step compares against it to
    /// measure how far the car has turned.
    /// </summary>
    Vector3 lastFwd;
    float curAngleY = 0.0f;
    public TextMesh textDisplay;

    private Axles axles;

    public override void Start()
    {
        SetState(CURRENT_STATE.IDLE);
        fadingDeltaTime = 0;
        fadeWaitTime = 0;
        base.Start();
        timeSinceLastProgressSound = 0.0f;
    }

    void Update()
    {
        if (currentState == CURRENT_STATE.FADING)
        {
            UpdateFading();
        }
    }

    public void SetState(CURRENT_STATE newState)
    {
        currentState = newState;
    }

    /// <summary>
    /// Called from OnTriggerStay while ACTIVE. Progress is added only when some wheel's slip
    /// velocity is above 3 and the summed car-local sideways and forward speed is above 12. The
    /// text is refreshed on every call either way.
    /// </summary>
    public void UpdateActive(Collider other)
    {
        Vector3 localV = WorldManager.playerManager.PlayerObject.transform.InverseTransformDirection(
            WorldManager.playerManager.PlayerObject.GetComponent<Rigidbody>().velocity);

        float vx = Mathf.Abs(localV.x);
        float vz = localV.z;
        // The axles component is looked up the first time it is needed and then cached.
        if (axles == null && WorldManager.playerManager != null)
        {
            axles = WorldManager.playerManager.PlayerObject.GetComponent<Axles>();
        }

        bool wheelSpinning = false;
        foreach (Wheel wheel in axles.allWheels)
        {
            if (wheel.slipVelo > 3.0f)
            {
                wheelSpinning = true;
            }
        }

        // vx is already absolute, so this is |x| + |z| of the car-local velocity. For example, 10
        // sideways and -5 forward gives 15, which passes the threshold of 12.
        float speed = Mathf.Abs(vx) + Mathf.Abs(vz);
        if (wheelSpinning && speed > 12.0f)
        {
            float delta = ComputeRotation(other);

            lastFwd = other.transform.forward;
            // Each qualifying step adds between 1 and 2 degrees, so a full spin takes between 180
            // and 360 qualifying steps.
            curAngleY += delta;

            UpdateProgressAudio(delta);

            if (hasCompletedOneSpin(curAngleY))
            {
                curAngleY = 0.0f;
                // hasCompletedOneSpin has just set IDLE; this line overwrites it with COMPLETE.
                // OnTriggerStay ignores COMPLETE, so progress stops until the car leaves the zone.
                SetState(CURRENT_STATE.COMPLETE);
                if (curAngleY < 0.0f)
                {
                    Debug.Log("error: curAngleY < 0.0f");
                }
                // The text keeps the "100%" that the completion set.
                return;
            }
        }

        // The cast truncates. For example, 200 degrees gives 55.55 and shows "55%".
        string percentage = string.Empty + (int)(100.0f * (curAngleY / ONE_SPIN)) + "%";
        textDisplay.text = percentage;
    }

    /// <summary>
    /// Progress starts fading only after the car has been outside the zone for more than 5 seconds.
    /// It then drops 5 degrees roughly every half second. For example, 180 degrees takes 36 drops,
    /// about 18 seconds, to reach zero and switch to IDLE.
    /// </summary>
    public void UpdateFading()
    {
        if (fadeWaitTime > 5.0f)
        {
            // Frame time accumulates here, so the half-second step is measured in scaled game
            // time.
            fadingDeltaTime += Time.deltaTime;
            if (fadingDeltaTime > 0.5f)
            {
                curAngleY -= 5.0f;
                if (curAngleY <= 0.0f)
                {
                    curAngleY = 0.0f;
                    SetState(CURRENT_STATE.IDLE);
                    Debug.Log("idle");
                }

                fadingDeltaTime = 0.0f;
                string percentage = string.Empty + (int)(100.0f * (curAngleY / ONE_SPIN)) + "%";

                textDisplay.text = percentage;
            }
        }
        else
        {
            fadeWaitTime += Time.deltaTime;
        }
    }

    private IEnumerator Wait(float duration)
    {
        yield return new WaitForSeconds(duration);
    }

    public  void UpdateProgressAudio(float newAngle)
    {
        timeSinceLastProgressSound += Time.deltaTime;
        if (newAngle > 0.0f && timeSinceLastProgressSound > 0.1f)
        {
            timeSinceLastProgressSound = 0.0f;
        }
    }

    /// <summary>
    /// Only a hit from a car-tagged object with relative speed above 7 clears the progress. The
    /// state and the displayed text are left as they were.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Car"))
        {
            float relativeSpeed = collision.relativeVelocity.magnitude;
            if (relativeSpeed > 7.0f)
            {
                Reset();
                Debug.Log("Donut Collision " + collision.relativeVelocity.magnitude);
            }
        }
    }

    void Reset()
    {
        curAngleY = 0.0f;
        timeSinceLastProgressSound = 0.0f;
    }

    public override void OnTriggerEnter(Collider other)
    {
        // The car's wall collider is excluded, and an already unlocked mission does not become
        // ACTIVE again.
        if (other.CompareTag("Car") && (other.name != "ColliderWall") && !isThisMissionUnlocked())
        {
            currentState = CURRENT_STATE.ACTIVE;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Car") && (other.name != "ColliderWall"))
        {
            // Only ACTIVE does work here; the other states fall through with no effect.
            switch (currentState)
            {
                case CURRENT_STATE.ACTIVE:
                    UpdateActive(other);
                    break;

                case CURRENT_STATE.COMPLETE:
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Leaving the zone starts the fade, even if the mission has already been completed. Like
    /// enter and stay, it ignores the car's wall collider.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Car") && (other.name != "ColliderWall"))
        {
            SetState(CURRENT_STATE.FADING);
            fadeWaitTime = 0;
            timeSinceLastProgressSound = 0;
        }
    }

    /// <summary>
    /// Vector3.Angle gives an unsigned angle from 0 to 180 degrees, so turning either way adds
    /// progress. The clamp counts every step as at least 1 and at most 2 degrees: a 0.4 degree
    /// change counts as 1, and a 5 degree change counts as 2.
    /// </summary>
    float ComputeRotation(Collider other)
    {
        Vector3 fwd = other.transform.forward;
        float delta = Mathf.Abs(Vector3.Angle(fwd, lastFwd));

        delta = Mathf.Clamp(delta, 1.0f, 2.0f);

        return delta;
    }

    /// <summary>
    /// Beyond testing the threshold, a true result also unlocks the mission, shows "100%" and
    /// starts the text fade, all before it returns.
    /// </summary>
    bool hasCompletedOneSpin(float curAngleY)
    {
        if (curAngleY >= ONE_SPIN)
        {
            Debug.Log("One spin completed");

            UnlockingAction();

            textDisplay.text = "100%";

            StartCoroutine(FadeOutText());
            StartCoroutine(Wait(3.0f));
            SetState(CURRENT_STATE.IDLE);
            return true;
        }
        return false;
    }

    public override void UnlockingAction()
    {
        AudioSingleton.instance.PlaySoundEffect(10);
        // WORLD_CONSTANT picks which of the five world mission managers records the unlock. Any
        // other value only logs, and nothing is recorded.
        switch(WORLD_CONSTANT)
        {
            case 1:
                WorldManager.missionManager.world_1_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
                break;
            case 2:
                WorldManager.missionManager.world_2_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
                break;
            case 3:
                WorldManager.missionManager.world_3_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
                break;
            case 4:
                WorldManager.missionManager.world_4_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
                break;
            case 5:
                WorldManager.missionManager.world_5_MissionManager.UnlockDonutMission(MISSION_CONSTANT);
                break;
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                break;
        }
    }

    public override bool isThisMissionUnlocked()
    {
        // An unknown world reports the mission as locked.
        switch (WORLD_CONSTANT)
        {
            case 1:
                return WorldManager.missionManager.world_1_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
            case 2:
                return WorldManager.missionManager.world_2_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
            case 3:
                return WorldManager.missionManager.world_3_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
            case 4:
                return WorldManager.missionManager.world_4_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
            case 5:
                return WorldManager.missionManager.world_5_MissionManager.isDonutMissionUnlocked(MISSION_CONSTANT);
            default:
                Debug.Log("unknown WORLD_CONSTANT");
                return false;
        }
    }
}
