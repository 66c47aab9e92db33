/*
 * Defines enum values numbered 0 through 9, with End at zero.
 */
using UnityEngine;

public enum SelectCharacter {
	End,
	System,
	Event,
	Unknown,

	/// <summary>
	/// Implicitly 4, so the explicit values below continue without gaps.
	/// </summary>
	美春,

	葵 = 5,
	顧問の先生 = 6,
	弥生 = 7,
	
	男子生徒 = 8,
	二人 = 9,
}
