/*
 * Makes the inspector offer a field's value from a fixed list.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class PopupAttribute : Attribute
{
	public object[] list;

	public PopupAttribute(params object[] list)
	{
		this.list = list;
	}
}
