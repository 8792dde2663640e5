/*
 * Declares two int-backed enumerations that attach names to fixed numeric identifiers; neither
 * holds any logic.
 */
namespace Drarivan.NotateXpressSdk
{
	/// <summary>
	/// Values are explicit and have gaps, so each member must keep its exact number; casts to and
	/// from int rely on it. Declaration order does not follow numeric order.
	/// </summary>
	public enum TopMenuId : int
	{
		PenColor = 1,
		TextColor = 2,
		BackColor = 3,
		FillColor = 4,
		PenWidth = 5,
		Font = 11,
		TransparentColor = 15,
		BackStyle = 16,
		Locked = 19,
		AutoSize = 20,
		BevelLightColor = 22,
		BevelShadowColor = 23,
		Moveable = 25,
		PenStyle = 26,
		PenFillStyle = 27,
		TextOrientation = 28,
		Sizeable = 33,
		TextLocked = 37,
		HatchStyle = 38,
		HatchColor = 39,
		TextJustification = 41,
		Cut = 1000,
		Copy = 1001,
		Paste = 1002,
		Delete = 1007,
		SeparatorBar = 1010,
		NudgeUp = 1536,
		NudgeDown = 1537,
		BringItemToFront = 1538,
		SendItemToBack = 1539,
		MeasureChoice = 2113,
		ShowAbbreviation = 2112,
		ShowLength = 2114,
		ShowGauge = 2117,
		ShowAngle = 2120,
		Fixed = 2176,
	}

	/// <summary>
	/// Only these two values have names here.
	/// </summary>
	public enum WangType : int
	{
		TypedText = 7,
		Note = 10,
	}
}
