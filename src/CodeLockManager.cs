using System.Linq;
using AC;
using UnityEngine;

/// <summary>
/// Owns the digits of a code lock: binds each to its place in the code, shows the start code and
/// runs OnUnlock once the digits show the solution.
/// </summary>
public class CodeLockManager : MonoBehaviour
{
	public CodeLockNumber[] m_CodeLockNumbers;
	public int[] m_StartCode = new int[0];
	public int[] m_Solution;
	public ActionListAsset m_OnUnlock;

	int[] m_Code;
	bool m_bUnlocked;

	// Runs before the digits' Start, which warn when no manager has been set.
	void Awake()
	{
		m_Code = new int[m_CodeLockNumbers.Length];
		for (int i = 0; i < m_CodeLockNumbers.Length; i++)
		{
			m_Code[i] = i < m_StartCode.Length ? m_StartCode[i] : 0;
			m_CodeLockNumbers[i].Set(i, this);
			m_CodeLockNumbers[i].SetInitial(m_Code[i]);
		}
	}

	public void SetCode(int codeIndex, int number)
	{
		m_Code[codeIndex] = number;

		if (!m_bUnlocked && m_Code.SequenceEqual(m_Solution))
		{
			m_bUnlocked = true;
			if (m_OnUnlock != null)
				AdvGame.RunActionListAsset(m_OnUnlock);
		}
	}
}
