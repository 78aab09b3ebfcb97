/*
 * Enumerates achievements numbered 0 to 39 by declaration order, each with a DescriptionAttribute
 * whose text here matches the identifier exactly, then ACHIEVEMENT_COUNT as a closing count. No
 * member sets an explicit value, so adding an entry just before ACHIEVEMENT_COUNT keeps every
 * existing number, while inserting higher up or removing one renumbers all later entries.
 */
using System;

/// <summary>
/// Unity stores serialized enum fields as their integer value, so saved data is tied to these
/// positions, not to the names.
/// </summary>
[Serializable]
public enum eAchievement
{
	/// <summary>
	/// Value 0. The label is identical to the identifier, so ToString and the attribute give the
	/// same text for every achievement.
	/// </summary>
	[System.ComponentModel.Description("FinishDayOne")]
	FinishDayOne,
	[System.ComponentModel.Description("FinishDayTwo")]
	FinishDayTwo,
	[System.ComponentModel.Description("FinishDayThree")]
	FinishDayThree,
	[System.ComponentModel.Description("FinishDayFour")]
	FinishDayFour,
	[System.ComponentModel.Description("FinishGame")]
	FinishGame,
	[System.ComponentModel.Description("Procrastinator")]
	Procrastinator,
	[System.ComponentModel.Description("EnjoyingTheScenery")]
	EnjoyingTheScenery,
	[System.ComponentModel.Description("PennyPincher")]
	PennyPincher,
	[System.ComponentModel.Description("Aww")]
	Aww,
	[System.ComponentModel.Description("Undateable")]
	Undateable,
	[System.ComponentModel.Description("MrBear")]
	MrBear,
	[System.ComponentModel.Description("Nocturnal")]
	Nocturnal,
	[System.ComponentModel.Description("HowYouDoing")]
	HowYouDoing,
	[System.ComponentModel.Description("RestingScowlyFace")]
	RestingScowlyFace,
	[System.ComponentModel.Description("Pyromaniac")]
	Pyromaniac,
	[System.ComponentModel.Description("PassiveSmoking")]
	PassiveSmoking,
	[System.ComponentModel.Description("FilmBuff")]
	FilmBuff,
	[System.ComponentModel.Description("Heretic")]
	Heretic,
	[System.ComponentModel.Description("TriggerHappy")]
	TriggerHappy,
	[System.ComponentModel.Description("HookedOnCorleys")]
	HookedOnCorleys,
	[System.ComponentModel.Description("RatBike")]
	RatBike,
	[System.ComponentModel.Description("Gravedigger")]
	Gravedigger,
	[System.ComponentModel.Description("FieryFinale")]
	FieryFinale,
	/// <summary>
	/// Value 23, the twenty-fourth entry, because counting starts at 0.
	/// </summary>
	[System.ComponentModel.Description("LawnMower")]
	LawnMower,
	[System.ComponentModel.Description("SmokeSignal")]
	SmokeSignal,
	[System.ComponentModel.Description("NotThatMemento")]
	NotThatMemento,
	[System.ComponentModel.Description("DeckedUp")]
	DeckedUp,
	[System.ComponentModel.Description("CaffeineAddict")]
	CaffeineAddict,
	[System.ComponentModel.Description("ElectrifyingIntroduction")]
	ElectrifyingIntroduction,
	[System.ComponentModel.Description("Nostalgic")]
	Nostalgic,
	[System.ComponentModel.Description("DoubleZap")]
	DoubleZap,
	[System.ComponentModel.Description("Shocker")]
	Shocker,
	[System.ComponentModel.Description("Fiery")]
	Fiery,
	[System.ComponentModel.Description("Rat")]
	Rat,
	[System.ComponentModel.Description("Outlaw")]
	Outlaw,
	[System.ComponentModel.Description("Veteran")]
	Veteran,
	[System.ComponentModel.Description("Momma")]
	Momma,
	[System.ComponentModel.Description("Graffiti")]
	Graffiti,
	[System.ComponentModel.Description("Dutiful")]
	Dutiful,
	/// <summary>
	/// Last real achievement, value 39.
	/// </summary>
	[System.ComponentModel.Description("Custody")]
	Custody,

	/// <summary>
	/// Equals 40, one past the last achievement; a valid value a meets 0 &lt;= a &lt;
	/// ACHIEVEMENT_COUNT. It has no label.
	/// </summary>
	ACHIEVEMENT_COUNT
}
