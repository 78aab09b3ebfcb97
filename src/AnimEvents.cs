using UnityEngine;

/// <summary>
/// Animation event receivers. Most handlers act on the parent object, so this component must sit on
/// a child of the character.
/// </summary>
public class AnimEvents : MonoBehaviour
{
    public void DebugPrint(string s)
    {
        Debug.Log("AnimEvent: \"" + s + "\" called at: " + Time.time);
    }
    public void PlaySoundBase(Object _Obj, float _VolModifier)
    {
        // Uses the first SFX Sound under the parent; Sounds of other types are ignored.
        AC.Sound[] sounds = gameObject.transform.parent.gameObject.GetComponentsInChildren<AC.Sound>();
        AC.Sound snd = null;
        foreach (AC.Sound sndOther in sounds)
        {
            if (sndOther.soundType == AC.SoundType.SFX)
            {
                snd = sndOther;
                break;
            }
        }

        if (snd != null)
        {
            float _Vol;
            if (!Volumes.list.TryGetValue(_Obj.name, out _Vol))
                _Vol = 1.0f;

            // The final volume is the table value times the modifier. For example, aSplash at 0.45
            // with modifier 2 gives 0.9.
            snd.ChangeRelativeVolume(_Vol * _VolModifier, 0.0f);
            // An _Obj that is not an AudioClip is passed in as null.
            snd.Play(_Obj as AudioClip, false);
        }
        else
        {
            Debug.Log("ERROR: Tried playing sound " + _Obj.name + " on non-existent AudioReceiver for " + this.name);
        }
    }

    public void PlaySound(Object _Obj)
    {
        PlaySoundBase(_Obj, 1.0f);
    }

    public void ActionList(Object _AL)
    {
        AC.ActionListAsset asset = _AL as AC.ActionListAsset;
        if (asset)
        {
            asset.Interact();
        }
    }

    public void Cutscene(string _AL)
    {
        GameObject cutsceneObject = GameObject.Find(_AL);
        if (cutsceneObject)
        {
            AC.Cutscene cutscene = cutsceneObject.GetComponent<AC.Cutscene>();
            if (cutscene)
            {
                cutscene.Interact();
            }
        }
    }

    /// <summary>
    /// Volume scales with the parent's x scale, so a character scaled to 0.5 plays at half volume.
    /// A flip to negative x scale keeps the volume.
    /// </summary>
    public void PlaySoundScaled(Object _Obj)
    {
        float _ParentScaleX = 1.0f;
        if (gameObject.transform.parent)
        {
            _ParentScaleX = Mathf.Abs(gameObject.transform.parent.localScale.x);
        }
        PlaySoundBase(_Obj, _ParentScaleX);
    }

    public void FlipX(int _Value)
    {
        // Any nonzero value other than 1 clears the flip.
        gameObject.transform.parent.gameObject.
            GetComponentInChildren<SpriteRenderer>().flipX = _Value == 1;
    }

    public void FlipY(int _Value)
    {
        gameObject.transform.parent.gameObject.
            GetComponentInChildren<SpriteRenderer>().flipY = _Value == 1;
    }

    public void Footstep()
    {
        gameObject.transform.parent.gameObject.
            GetComponentInChildren<AC.FootstepSounds>().PlayFootstep();
    }

    // Toggles the visibility of every SpriteRenderer on the character's model
    // which has gameObject.name = "Shadow". This is mainly used so that the
    // character doesn't lose their shadow when rolling or doing anything else
    // involving a flip along the x-axis.
    private void SetShadowVisibility(bool show)
    {
        SpriteRenderer[] sprites = gameObject.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sprite in sprites)
        {
            if (sprite.gameObject.name.Equals("Shadow", System.StringComparison.InvariantCultureIgnoreCase))
            {
                sprite.enabled = show;
            }
        }
    }
    public void HideShadow()
    {
        SetShadowVisibility(false);
    }
    public void ShowShadow()
    {
        SetShadowVisibility(true);
    }

    public void DisableObject()
    {
        gameObject.SetActive(false);
    }
}
