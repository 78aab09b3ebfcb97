/*
 * Six phone entries numbered 0 to 5, each labelled with a display string through a
 * DescriptionAttribute.
 */
using System;

[Serializable]
public enum ePhoneNumber
{
	[System.ComponentModel.Description ("Dorm Room 555-8352")]
	KCUDormRoom,
	[System.ComponentModel.Description ("McConnell AFB 555-1263")]
	McConnellAFB,
	[System.ComponentModel.Description ("Wade Residence 555-7641")]
	WadeResidence,
	[System.ComponentModel.Description ("Sheriff's Station 555-5241")]
	SheriffStation,
	[System.ComponentModel.Description ("Hacker Dave 555-2492")]
	Dave,
	[System.ComponentModel.Description ("IT dept. (Clyde) 555-8181")]
	Clyde,
	/// <summary>
	/// Equals 6, one past the last entry; it is not a number.
	/// </summary>
	NUM_PHONE_NUMBERS
}
