/*
 * Drives a gauge needle and a looping sound's pitch from the player's distance to a target object
 * found by name. Each FixedUpdate turns the clamped distance into a needle position, nearer
 * meaning further right, and UpdateNeedle eases the needle toward it with capped acceleration,
 * then sets pitch from where the needle sits. Within DiscoverDist the distance counts as zero, and
 * OnReach runs on each such step while the game state is Normal. Setup resets the needle on enable
 * and after each load.
 */
using AC;
using UnityEngine;

public class MetalDetector : MonoBehaviour
{
    public ActionListAsset OnReach;
    public GameObject ObjTarget;
    GameObject runtimeObj;

    float NeedleSpeed;
    float NEEDLE_ACC = 0.001f;
    float NEEDLE_MAX_SPEED = 0.3f;
    float NEEDLE_MAX_X = 2.89f;
    float NeedleX = -3;
    public float MinX = -3f;
    public float MaxX = 2.89f;
    public float MaxDist = 1f;
    public float MinDist = 0.15f;

    public Sound sound;
    public AudioSource audioSource;
    public float MinPitch = 0.6f;
    public float MaxPitch = 1.6f;
    public float DiscoverDist = 0.5f;


    public void Setup()
    {
        NeedleSpeed = 0f;
        NeedleX = -3;
        this.transform.localPosition = new Vector3(NeedleX, this.transform.localPosition.y, this.transform.localPosition.z);
        
        // The target lookup and sound start happen only once; later calls just reset the needle.
        if (runtimeObj == null)
        {
            runtimeObj = GameObject.Find(ObjTarget.name);
            if (sound != null)
            {
                sound.Play(true);
                if (audioSource != null)
                    audioSource.pitch = MinPitch + ((NeedleX - MinX) / (MaxX - MinX)) * (MaxPitch - MinPitch);
            }
        }
    }

    public void OnEnable()
    {
        Setup();

        EventManager.OnFinishLoading += Setup;
    }

    public void OnDisable()
    {
        EventManager.OnFinishLoading -= Setup;
    }

    private void UpdateNeedle(float _TargetX)
    {
        RectTransform needle = this.GetComponent<RectTransform>();

        // The stop test reads the transform's position, while the motion below integrates NeedleX.
        if (Utility.FastFloatApproximate(needle.localPosition.x, _TargetX, 0.01f))
        {
            NeedleSpeed = 0f;
            return;
        }

        if (_TargetX > needle.localPosition.x)
        {
            //The target is to the right (+) and we accelerate positively
            NeedleSpeed += NEEDLE_ACC;
            // At 0.001 per step, reaching the 0.3 cap takes 300 fixed steps.
            if (NeedleSpeed > NEEDLE_MAX_SPEED)
                NeedleSpeed = NEEDLE_MAX_SPEED;
        }
        else if (_TargetX < needle.localPosition.x)
        {
            //The target is to the left (-) and we accelerate negatively
            NeedleSpeed -= NEEDLE_ACC;
            if (NeedleSpeed < -NEEDLE_MAX_SPEED)
                NeedleSpeed = -NEEDLE_MAX_SPEED;
        }
        else
        {
            NeedleX = _TargetX;
            NeedleSpeed = 0;
        }


        //Update position
        float OldNeedleX = NeedleX;
        NeedleX += NeedleSpeed;

        // Locks on crossing the target so the needle settles instead of swinging past it.
        if ((OldNeedleX < _TargetX && NeedleX > _TargetX) || (OldNeedleX > _TargetX && NeedleX < _TargetX))
        {
            //Overshot the target, reset and lock
            NeedleX = _TargetX;
            NeedleSpeed = 0f;
        }

        if (NeedleX < MinX)
            NeedleX = 0f; //going down shouldn't be sudden, just reset, don't keep going to negative numbers
        else if (NeedleX > NEEDLE_MAX_X)
            NeedleX = NEEDLE_MAX_X;

        // Pitch is linear in needle position: with defaults, -3 gives 0.6, 2.89 gives 1.6, and the
        // midpoint -0.055 gives 1.1.
        if (audioSource != null)
            audioSource.pitch = MinPitch + ((NeedleX - MinX) / (MaxX - MinX)) * (MaxPitch - MinPitch);

        needle.localPosition = new Vector3(NeedleX, needle.localPosition.y, needle.localPosition.z);
    }

    void FixedUpdate()
    {
        if (runtimeObj != null)
        {

            if (audioSource != null && !audioSource.isPlaying && sound != null)
            {
                //Play if we need to, particularly at the first trigger
                sound.Play(audioSource.clip);
            }

            Vector3 PlayerOffset = runtimeObj.transform.position - KickStarter.player.transform.position;

            float Dist = Mathf.Clamp(PlayerOffset.magnitude, MinDist, MaxDist);

            // With defaults MinDist 0.15 lies below DiscoverDist 0.5, so any distance under 0.5
            // reaches here and becomes 0.
            if (Dist < DiscoverDist)
            {
                Dist = 0;
            }

            // With defaults, Dist 1 gives 2.89 - 5.89 = -3, Dist 0.75 gives about -1.53, and Dist
            // 0 gives 2.89, the right end.
            float CalculatedNeedle = MaxX - (Dist / MaxDist * (MaxX - MinX));
            UpdateNeedle(CalculatedNeedle);

            if (Dist == 0 && KickStarter.stateHandler.gameState == GameState.Normal)
            {
                AdvGame.RunActionListAsset(OnReach);
            }
        }
    }
}
