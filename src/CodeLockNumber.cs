/*
 * One dial of a code lock: it holds a number that wraps between 0 and the last sprite index, shows
 * the sprite at that index, and reports each stepped value to its manager under its code index.
 * Set binds the index and manager, SetInitial places the starting number, and Increase or Decrease
 * step it.
 */
using UnityEngine;
using System.Linq;

public class CodeLockNumber : MonoBehaviour
{
    public SpriteRenderer m_NumberRenderer;
    public Sprite[] m_NumberSprites;

    int m_MaxNumber;
    int m_MinNumber;
    int m_Number;
    int m_CodeIndex;

    CodeLockManager m_CodeLockManager;

    void Start()
    {
        m_MinNumber = 0;
        // The number doubles as the sprite index, so the range ends at the last sprite.
        m_MaxNumber = m_NumberSprites.Length - 1;

        if (m_CodeLockManager == null)
            Debug.LogWarning("Code luck number is missing a code lock manager.");

        if (!m_NumberSprites.Any())
            Debug.LogWarning("Code lock number is missing number sprites.");
    }

    void Step(int step)
    {
        m_Number += step;

        // Wraps around: with 10 sprites, 9 + 1 gives 0 and 0 - 1 gives 9.
        if (m_Number > m_MaxNumber)
            m_Number = m_MinNumber;
        else if(m_Number < m_MinNumber)
            m_Number = m_MaxNumber;

        UpdateSprite();

        if (m_CodeLockManager == null)
        {
            Debug.LogWarning("Code luck number is missing a code lock manager and therefore can not assign code.");
            return;
        }

        m_CodeLockManager.SetCode(m_CodeIndex, m_Number);
    }

    void UpdateSprite()
    {
        m_NumberRenderer.sprite = m_NumberSprites[m_Number]; 
    }

    public void Set(int codeIndex, CodeLockManager codeLockManager)
    {
        m_CodeIndex = codeIndex;
        m_CodeLockManager = codeLockManager;

        UpdateSprite();
    }

    public void SetInitial(int number)
    {
        m_Number = number;

        UpdateSprite();
    }

    public void Increase()
    {
        Step(1);
    }

    public void Decrease()
    {
        Step(-1);
    }
}
