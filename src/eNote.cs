/*
 * Enumerates 24 notebook entries numbered 0 to 23 by position, each with a DescriptionAttribute
 * label that often differs from its identifier, so display text has to be read from the attribute
 * through reflection. TOTAL_NUM_NOTES closes the list as a count.
 */
using System;

[Serializable]
public enum eNote
{
	[System.ComponentModel.Description ("Lily Myers")]
	LilyMyers,
	[System.ComponentModel.Description ("Drowned teen girl")]
	TeenageGirl,
	/// <summary>
	/// C# escaping leaves a backslash before each quote mark in the stored label text.
	/// </summary>
	[System.ComponentModel.Description ("\\\"Cocky\\\"")]
	Cocky,
	[System.ComponentModel.Description ("Charles Wade")]
	Wade,
	[System.ComponentModel.Description ("Jimmy Cochran")]
	Jimmy,
	[System.ComponentModel.Description ("Art collector")]
	ArtCollector,
	[System.ComponentModel.Description ("\\\"Cocky\\\" - call sign?")]
	CockyCallSign,
	[System.ComponentModel.Description ("Lily Myers' art")]
	LilyPainter,
	[System.ComponentModel.Description ("The Myers family")]
	MyersFamily,
	[System.ComponentModel.Description ("The Red Man")]
	RedMan,
	[System.ComponentModel.Description ("Franklin Goldfarb")]
	FranklinGoldfarb,
	[System.ComponentModel.Description ("Eileen")]
	Eileen,
	[System.ComponentModel.Description ("The Crimson One")]
	CrimsonOne,
	/// <summary>
	/// Value 13. Label and identifier use different words, so searching by name will not find this
	/// label.
	/// </summary>
	[System.ComponentModel.Description("Incident in '81")]
	Accident,
	[System.ComponentModel.Description("Police report")]
	PoliceReport,
	[System.ComponentModel.Description ("Tape recorder")]
	Dictaphone,
	[System.ComponentModel.Description ("Attic")]
	Attic,
	[System.ComponentModel.Description ("McConnell AFB")]
	McConnellAFB,
	[System.ComponentModel.Description ("Church of the Holy Trinity")]
	Church,
	[System.ComponentModel.Description ("Locked briefcase")]
	Briefcase,
	[System.ComponentModel.Description ("Lily Myers' art - stolen?")]
	ArtTheft,
	[System.ComponentModel.Description ("\\\"BH\\\"")]
	BH,
	[System.ComponentModel.Description ("The Black Hats")]
	BlackHats,
	[System.ComponentModel.Description ("Storage facility")]
	StorageUnit,
	/// <summary>
	/// Equals 24, one past the last note, and has no label.
	/// </summary>
	TOTAL_NUM_NOTES
}
