// Stand-in for GoKit's tween properties: one value of the target (transform member or named field/property) moved from its start to its end.
using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// One class serves every kind of property: Copy gives an instance with no target or frame count,
/// Prepare binds a target and records start and end (a relative end is added to the start, or
/// multiplied onto it for rotations), and Apply writes the value for each fraction. Named fields
/// and properties are found by reflection, searching up the base-type chain, and are read and
/// written through it.
/// </summary>
internal class GoTweenProperty
{
	internal enum Kind
	{
		LocalPosition,
		LocalEulerAngles,
		LocalRotation,
		Scale,
		PositionPath,
		Shake,
		FloatProp,
		IntProp,
		ColorProp
	}

	internal Kind kind;
	internal string name;
	internal object endValue;
	internal bool isRelative;
	internal GoSpline path;
	internal int frameMod = 1;
	internal bool useLocalProperties;

	private object target;
	private MemberInfo member;
	private object start;
	private object end;
	private int frames;

	internal GoTweenProperty Copy()
	{
		GoTweenProperty copy = (GoTweenProperty)MemberwiseClone();
		copy.target = null;
		copy.member = null;
		copy.frames = 0;
		return copy;
	}

	// Reads the start value from the target (called when the tween begins, after its delay).
	internal void Prepare(object target)
	{
		this.target = target;
		Transform t = target as Transform;
		switch (kind)
		{
		case Kind.LocalPosition:
			start = t.localPosition;
			end = isRelative ? Add((Vector3)start, (Vector3)endValue) : endValue;
			break;
		case Kind.LocalEulerAngles:
			start = t.localRotation.eulerAngles;
			end = isRelative ? Add((Vector3)start, (Vector3)endValue) : endValue;
			break;
		case Kind.Scale:
			start = t.localScale;
			end = isRelative ? Add((Vector3)start, (Vector3)endValue) : endValue;
			break;
		case Kind.LocalRotation:
			start = t.localRotation;
			end = isRelative ? (Quaternion)start * (Quaternion)endValue : endValue;
			break;
		case Kind.PositionPath:
			start = t.position;
			break;
		case Kind.Shake:
			start = useLocalProperties ? t.localPosition : t.position;
			break;
		case Kind.FloatProp:
			member = FindMember(target.GetType(), name);
			start = Convert.ToSingle(GetValue());
			end = isRelative ? (float)start + (float)endValue : endValue;
			break;
		case Kind.IntProp:
			member = FindMember(target.GetType(), name);
			start = Convert.ToInt32(GetValue());
			end = isRelative ? (int)start + (int)endValue : endValue;
			break;
		case Kind.ColorProp:
			member = FindMember(target.GetType(), name);
			start = GetValue();
			end = isRelative ? Add((Color)start, (Color)endValue) : endValue;
			break;
		}
	}

	// eased: the eased fraction of the iteration; linear: the plain fraction (0..1).
	internal void Apply(float eased, float linear)
	{
		Transform t = target as Transform;
		switch (kind)
		{
		case Kind.LocalPosition:
			t.localPosition = Lerp((Vector3)start, (Vector3)end, eased);
			break;
		case Kind.LocalEulerAngles:
			t.localRotation = Quaternion.Euler(Lerp((Vector3)start, (Vector3)end, eased));
			break;
		case Kind.Scale:
			t.localScale = Lerp((Vector3)start, (Vector3)end, eased);
			break;
		case Kind.LocalRotation:
			t.localRotation = Quaternion.Slerp((Quaternion)start, (Quaternion)end, eased);
			break;
		case Kind.PositionPath:
			Vector3 point = path.getPointOnPath(eased);
			t.position = isRelative ? Add(point, (Vector3)start) : point;
			break;
		case Kind.Shake:
			Vector3 shake = (Vector3)start;
			if (linear < 1f)
			{
				frames++;
				if (frames % frameMod == 0)
				{
					// A wobble that dies away; no random numbers, so the game's random sequence is untouched.
					Vector3 magnitude = (Vector3)endValue;
					float f = (1f - linear) * ((frames & 1) == 1 ? 1f : -1f);
					shake = Add(shake, new Vector3(magnitude.x * f, magnitude.y * f, magnitude.z * f));
				}
			}
			if (useLocalProperties)
			{
				t.localPosition = shake;
			}
			else
			{
				t.position = shake;
			}
			break;
		case Kind.FloatProp:
			SetValue((float)start + ((float)end - (float)start) * eased);
			break;
		case Kind.IntProp:
			SetValue((int)Math.Round((int)start + ((int)end - (int)start) * eased));
			break;
		case Kind.ColorProp:
			Color a = (Color)start;
			Color b = (Color)end;
			SetValue(new Color(a.r + (b.r - a.r) * eased, a.g + (b.g - a.g) * eased, a.b + (b.b - a.b) * eased, a.a + (b.a - a.a) * eased));
			break;
		}
	}

	private static MemberInfo FindMember(Type type, string name)
	{
		BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
		{
			PropertyInfo property = t.GetProperty(name, flags);
			if (property != null)
			{
				return property;
			}
			FieldInfo field = t.GetField(name, flags);
			if (field != null)
			{
				return field;
			}
		}
		throw new ArgumentException("GoKit: " + type.Name + " has no property or field named " + name);
	}

	private object GetValue()
	{
		PropertyInfo property = member as PropertyInfo;
		return property != null ? property.GetValue(target) : ((FieldInfo)member).GetValue(target);
	}

	private void SetValue(object value)
	{
		PropertyInfo property = member as PropertyInfo;
		if (property != null)
		{
			property.SetValue(target, value);
		}
		else
		{
			((FieldInfo)member).SetValue(target, value);
		}
	}

	private static Vector3 Add(Vector3 a, Vector3 b)
	{
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	private static Color Add(Color a, Color b)
	{
		return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
	}

	private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
}
