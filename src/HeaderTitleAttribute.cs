/*
 * Inspector heading of two words shown above a field (e.g. "NICE" "BUTTON").
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class HeaderTitleAttribute : Attribute
{
	public string title;
	public string subtitle;

	public HeaderTitleAttribute(string title, string subtitle)
	{
		this.title = title;
		this.subtitle = subtitle;
	}
}
