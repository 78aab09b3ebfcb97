/*
 * Enumerates 64 markers of things done or learned, as their labels describe, numbered 0 to 63 by
 * declaration order and each paired with a readable label in a DescriptionAttribute.
 * TOTAL_PUZZLE_FLAGS follows as a closing count. Since ToString returns the identifier, label text
 * needs reflection on the attribute. Numbers come only from position, so appending just before
 * TOTAL_PUZZLE_FLAGS keeps existing values, while inserting or removing higher up shifts every
 * later one.
 */
using System;

/// <summary>
/// Unity serializes enum fields as their integer value, so any saved flag refers to a position in
/// this list, not to a name.
/// </summary>
[Serializable]
public enum ePuzzleFlag
{
	/// <summary>
	/// First flag, value 0; no member sets an explicit number, so each value equals its position.
	/// </summary>
	[System.ComponentModel.Description ("Distracted Lenny")]
	eDistractedLenny,
	[System.ComponentModel.Description ("Repaired Light Bulb")]
	eHasRepairedLightBulb,
	[System.ComponentModel.Description ("Tried Calling Wade Residence")]
	eTriedCallingWadeResidence,
	[System.ComponentModel.Description ("Has Unlocked Attic")]
	eHasUnlockedAttic,
	[System.ComponentModel.Description ("Tried Turning On Lamp")]
	eTriedTurningOnLamp,
	[System.ComponentModel.Description ("Turned on Attic Lamp")]
	eTurnedOnLampInAttic,
	[System.ComponentModel.Description ("Knows Lily Was Suicide")]
	eKnowsLilyWasSuicide,
	[System.ComponentModel.Description ("Tried Talking About Police Report With Lenny")]
	eTriedTalkingPoliceReport,
	[System.ComponentModel.Description ("Kathy Knows About Truman")]
	eAwareNotTruman,
	[System.ComponentModel.Description ("Kathy Pissed Off Sheriff")]
	ePissedOffSheriff,
	[System.ComponentModel.Description ("Gave Sue Smokes")]
	eGaveSueSmokes,
	[System.ComponentModel.Description ("Figured Out Art Collector")]
	eFiguredOutArtCollector,
	[System.ComponentModel.Description ("Knows Art Collector But not Wade")]
	eKnowsArtCollectorButNotWade,
	[System.ComponentModel.Description ("Read Grandpa Report")]
	eReadGrandpaReport,
	[System.ComponentModel.Description ("Seen Custody Papers")]
	eSeenCustodyPapers,
	[System.ComponentModel.Description ("Asked Grandma About Drowned Girl")]
	eAskedGrandmaAboutDrownedGirl,
	/// <summary>
	/// Value 16, the seventeenth entry, because counting starts at 0.
	/// </summary>
	[System.ComponentModel.Description ("Dave Mail Sent")]
	eDaveMailSent,
	[System.ComponentModel.Description ("Tricked Clyde")]
	eTrickedClyde,
	[System.ComponentModel.Description ("Found Admin Password")]
	eFoundAdminPassword,
	[System.ComponentModel.Description ("Opened Ethernet Port")]
	eOpenedEthernetPort,
	[System.ComponentModel.Description ("Dave Second Mail Sent")]
	eDaveSecondMailSent,
	[System.ComponentModel.Description ("Printed Lights")]
	ePrintedLights,
	[System.ComponentModel.Description ("Printed Flowers")]
	ePrintedFlowers,
	[System.ComponentModel.Description ("Exported File")]
	eExportedFile,
	/// <summary>
	/// Value 24; a stored 24 maps back to this member only while the order above it stays the same.
	/// </summary>
	[System.ComponentModel.Description ("Played Wade Message")]
	ePlayedWadeMsg,
	[System.ComponentModel.Description ("Tricked Erica")]
	eTrickedErica,
	[System.ComponentModel.Description ("Erica Friendly")]
	eEricaFriendly,
	[System.ComponentModel.Description ("Found Where Wade Is")]
	eFoundWhereWadeIs,
	[System.ComponentModel.Description ("Found Triangle")]
	eFoundTriangle,
	[System.ComponentModel.Description ("Listened To Static")]
	eListenedToStatic,
	[System.ComponentModel.Description ("Talked To Nurse")]
	eTalkedToNurse,
	[System.ComponentModel.Description ("Found Wade Room")]
	eFoundWadeRoom,
	/// <summary>
	/// Value 32, halfway through the 64 flags; the second half runs from 32 to 63.
	/// </summary>
	[System.ComponentModel.Description ("Found Nurse Password")]
	eFoundNursePassword,
	[System.ComponentModel.Description ("Knows About Pawned Ring")]
	eKnowsAboutPawnedRing,
	[System.ComponentModel.Description ("Knows Goober is FG")]
	eKnowsGooberIsFG,
	[System.ComponentModel.Description ("Knows Church Stole Paintings")]
	eKnowsChurchStolePaintings,
	[System.ComponentModel.Description ("Called Eileen End Of Day 3")]
	eCalledEileenEndOfDay3,
	[System.ComponentModel.Description ("Met Wade")]
	eMetWade,
	[System.ComponentModel.Description ("Asked Beau About Theft")]
	eAskedBeauAboutTheft,
	/// <summary>
	/// Values 39, 40 and 41 belong to three neighbouring members whose labels share one opening, so
	/// any lookup by label text must compare the whole string.
	/// </summary>
	[System.ComponentModel.Description ("Asked Isaac Church")]
	eAskedIsaacChurch,
	[System.ComponentModel.Description ("Asked Isaac Joseph")]
	eAskedIsaacJoseph,
	[System.ComponentModel.Description ("Asked Isaac Lily")]
	eAskedIsaacLily,
	[System.ComponentModel.Description ("Was Sent To Jail")]
	eWasSentToJail,
	[System.ComponentModel.Description ("Entered Mausoleum")]
	eEnteredMausoleum,
	[System.ComponentModel.Description ("Knows Need Thermometer")]
	eKnowsNeedThermometer,
	[System.ComponentModel.Description ("Knows Nathan Killed Lily")]
	eKnowsNathanKilledLily,
	[System.ComponentModel.Description ("Found And Brought Home Eileen")]
	eFoundEileen,
	[System.ComponentModel.Description ("Played Tape To Isaac")]
	ePlayedTapeToIsaac,
	/// <summary>
	/// Value 48; sixteen flags remain after this one up to 63.
	/// </summary>
	[System.ComponentModel.Description ("Knows Paintings Ruined")]
	eKnowsPaintingsRuined,
	[System.ComponentModel.Description ("Pissed Off Isaac")]
	ePissedOffIsaac,
	[System.ComponentModel.Description ("Killed Mom")]
	eKilledMom,
	/// <summary>
	/// Value 51. Label and identifier are worded differently, so display text must come from the
	/// attribute, not from the name.
	/// </summary>
	[System.ComponentModel.Description ("Isaac Was Put In Jail")]
	eIsaacInPrison,
	[System.ComponentModel.Description ("Tipped Bulletin Board")]
	eTippedBoard,
	/// <summary>
	/// Value 53. Members use either the e or the ePuzzle prefix, and both prefixes share a single
	/// numbering.
	/// </summary>
	[System.ComponentModel.Description ("Knows Need Metal Detector")]
	ePuzzleKnowsNeedMetalDetector,
	[System.ComponentModel.Description ("Fixed Nathan's Drawing")]
	eFixedDrawing,
	[System.ComponentModel.Description ("Called Clyde To Repair Computer Once")]
	eCalledClyde,
	[System.ComponentModel.Description ("Refueled Gas Tank")]
	eRefueledGasTank,
	[System.ComponentModel.Description ("Found Broken Boat Engine")]
	eFoundBrokenBoatEngine,
	[System.ComponentModel.Description ("Been On Top Of Cliff")]
	ePuzzleBeenOnCliff,
	[System.ComponentModel.Description ("Found Crowbar")]
	ePuzzleFoundCrowbar,
	[System.ComponentModel.Description ("Otherworld Collapsing")]
	ePuzzleOtherworldCollapsing,
	[System.ComponentModel.Description ("Trapped Lenny")]
	ePuzzleTrappedLenny,
	[System.ComponentModel.Description ("Knows Box Is In Parowan")]
	ePuzzleKnowsBoxIsInParowan,
	/// <summary>
	/// Last flag, value 63, the highest valid flag number.
	/// </summary>
	[System.ComponentModel.Description ("Threw Out Coffee")]
	ePuzzleThrewOutCoffee,
	/// <summary>
	/// Equals 64, one past the last flag, so a valid flag f meets 0 &lt;= f &lt;
	/// TOTAL_PUZZLE_FLAGS; it has no label and marks nothing.
	/// </summary>
	TOTAL_PUZZLE_FLAGS
}
