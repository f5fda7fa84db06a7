/*
 * Declares Appboy's user gender values and the tags that mark each value type in its binary JSON
 * form.
 */
using System;

namespace Appboy {
	/// <summary>
	///  The gender of a Appboy User.
	/// </summary>
	public enum Gender {
		Male = 1,
		Female = 2
	};

	/// <summary>
	/// JSON Helpers
	/// </summary>
	public enum JSONBinaryTag {
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7
	}
}
