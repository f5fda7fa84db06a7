/*
 * Inspector label for a field or an enum value.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class EnumLabelAttribute : Attribute
{
	public string label;

	public EnumLabelAttribute(string label)
	{
		this.label = label;
	}
}
