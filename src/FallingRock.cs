/*
 * Runs one falling rock. TurnOn places it at the spawn height with a random sprite variant and a
 * spin, and enables the component. FixedUpdate then checks every third physics step for overlaps
 * on the FallingRockTarget layer. A player hit, counted only in normal game state, or an escalator
 * hit calls HandleImpact: it disables the component, shows the impact object with sound, and fades
 * and animates the rock. A player hit also runs OnPlayerImpact. The player collider and the
 * contact filter are static, so every rock shares them.
 */
using UnityEngine;
using PowerTools;
using System.Linq;
using AC;


public class FallingRock : MonoBehaviour
{
    public Sprite[] lSprites;
    public AnimationClip[] lAnimClips;
    public float[] lCollisionRadii;

    public AC.Cutscene OnPlayerImpact;
    public AC.Cutscene OnOtherImpact;

    public PolygonCollider2D escalatorCollider;

    public GameObject objImpact;
    private SpriteAnim SpriteAnimImpact = null;
    private Sound SoundImpact = null;
    private AudioSource AudioSourceImpact = null;
    public AnimationClip escImpactAnim;
    public AnimationClip playerImpactAnim;

    public float MinXOffset = -1.0f;
    public float MaxYOffset = 1.0f;
    public float YSpawn = 6.5f;
    public float ImpactMoveY = 2.0f;
    public float ImpactMoveSpeed = 0.3f;

    public CircleCollider2D CircleCollider;
    public Moveable Moveable;

    public AudioClip[] lImpactAudioClips;

    private int iRand;

    private static CapsuleCollider2D playerCollider;

    private Collider2D[] CollideResults;

    private static ContactFilter2D ContactFilter;
    private int PhysicsTickCounter = 0;

    private SpriteRenderer SpriteRenderer;
    private SpriteAnim SpriteAnim;
    private SpriteFader SpriteFader;

    /// <summary>
    /// Setting enabled to true triggers OnEnable, which caches the components on the first drop, so
    /// SpriteRenderer is already set when the check below runs.
    /// </summary>
    public void TurnOn()
    {
        objImpact.SetActive(false);

        enabled = true;
        transform.position = new Vector3(transform.position.x + Random.Range(MinXOffset, MaxYOffset), YSpawn, transform.position.z);
        if (SpriteRenderer != null)
        {
            // The same index picks the collision radius here and the break animation in
            // HandleImpact, so these are parallel arrays. lCollisionRadii must be at least as long
            // as lSprites.
            iRand = Random.Range(0, lSprites.Length);

            if (lSprites[iRand] != null)
            {
                if (SpriteAnim != null) { SpriteAnim.Stop(); }
                SpriteRenderer.sprite = lSprites[iRand];
                CircleCollider.radius = lCollisionRadii[iRand];
                CircleCollider.enabled = true;
            }

            if (Moveable != null)
            {
                // Rotates toward a random whole-number z angle from -360 to 359 over 3 seconds.
                Moveable.Move(new Vector3(0, 0, Random.Range(-360, 360)), AC.MoveMethod.Linear, false, 3.0f, AC.TransformType.Rotate, true, null, false);
            }
        }
    }

    private void HandleImpact(bool _bPlayerImpact)
    {
        // Disabling stops FixedUpdate, so a rock reports at most one impact until TurnOn enables
        // it again.
        enabled = false;

        if (Moveable != null)
        {
            Moveable.StopMoving();

            transform.SetPositionAndRotation(transform.position, Quaternion.identity);

            objImpact.SetActive(true);
            if (SpriteAnimImpact != null)
            {
                SpriteAnimImpact.Play(_bPlayerImpact ? playerImpactAnim : escImpactAnim, 1.0f);
            }
            if (SoundImpact != null)
            {
                // Plays one clip picked at random, then gives the impact AudioSource a random
                // pitch between 0.5 and 1.5.
                SoundImpact.Play(lImpactAudioClips[Random.Range(0, lImpactAudioClips.Length)], false, 0);
                if (AudioSourceImpact != null)
                {
                    AudioSourceImpact.pitch = Random.Range(0.5f, 1.5f);
                }
            }

            if (_bPlayerImpact)
            {
                // Only a player hit lifts the rock by ImpactMoveY.
                Moveable.Move(transform.position + new Vector3(0, ImpactMoveY, 0), AC.MoveMethod.Linear, true, ImpactMoveSpeed, AC.TransformType.Translate, false, null, true);
            }

            if (SpriteFader != null)
            {
                SpriteFader.Fade(AC.FadeType.fadeOut, 0.2f, -1.0f, -1.0f);
            }

            if (SpriteAnim != null && iRand >= 0 && iRand < lAnimClips.Length)
            {
                SpriteAnim.Play(lAnimClips[iRand], 1.0f);
            }

        }

        // The first parameter is set to this rock before the cutscene runs. A cutscene with no
        // parameters is not run.
        if (_bPlayerImpact && OnPlayerImpact != null && OnPlayerImpact.parameters.Count > 0)
        {
            OnPlayerImpact.parameters[0].gameObject = gameObject;
            OnPlayerImpact.Interact();
        }
    }

    void FixedUpdate()
    {
        ++PhysicsTickCounter;

        // The fresh two-slot array means each check sees at most two overlapping colliders.
        if (PhysicsTickCounter % 3 == 0)
        {
            CollideResults = new Collider2D[2];
            CircleCollider.OverlapCollider(ContactFilter, CollideResults);
            if (CollideResults[0] != null)
            {
                // The player is tested before the escalator, so touching both counts as a player
                // impact. Outside GameState.Normal a player overlap is ignored, but the escalator
                // can still match.
                if (CollideResults.Contains(playerCollider) && KickStarter.stateHandler.gameState == GameState.Normal)
                {
                    CircleCollider.enabled = false;
                    HandleImpact(true);
                    return;
                }

                if (CollideResults.Contains(escalatorCollider))
                {
                    CircleCollider.enabled = false;
                    HandleImpact(false);
                    return;
                }
            }
        }
    }
    
    private void OnEnable()
    {
        // Both statics are rewritten whenever any rock is enabled. With no player, the collider is
        // null.
        playerCollider = KickStarter.player ? KickStarter.player.GetComponent<CapsuleCollider2D>() : null;

        ContactFilter.SetLayerMask(LayerMask.GetMask("FallingRockTarget"));

        if(SpriteRenderer == null) {
            if(objImpact != null && SpriteAnimImpact == null) {
                SpriteAnimImpact = objImpact.GetComponent<SpriteAnim>();
                SoundImpact = objImpact.GetComponent<Sound>();
                AudioSourceImpact = objImpact.GetComponent<AudioSource>();
            }
            SpriteRenderer = GetComponent<SpriteRenderer>();
            SpriteAnim = GetComponent<SpriteAnim>();
            SpriteFader = GetComponent<SpriteFader>();
        }
    }
}
