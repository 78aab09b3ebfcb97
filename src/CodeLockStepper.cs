/*
 * Relays up and down steps to one linked dial through two private methods.
 */
using UnityEngine;

public class CodeLockStepper : MonoBehaviour
{
    public CodeLockNumber m_CodeLockNumber;

    private void CodeLockStepIncrease()
    {
        m_CodeLockNumber.Increase();
    }

    private void CodeLockStepDecrease()
    {
        m_CodeLockNumber.Decrease();
    }
}
