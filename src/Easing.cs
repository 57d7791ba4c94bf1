/*
 * Maps elapsed time onto an eased value between two endpoints, for floats, Vector2 and Vector3.
 * The change* helpers compute c = to - from per component and dispatch on EaseType to one curve,
 * which takes start b, change c, elapsed t and duration d.
 */
using UnityEngine;

public static class Easing
{
	public static float changeValue(float from, float to, float t, float d, EaseType type)
	{
		float c = (to - from);
		switch (type)
		{
			case EaseType.Linear:
				return Linear(t, from, c, d);
			case EaseType.EaseInQuad:
				return EaseInQuad(t, from, c, d);
			case EaseType.EaseOutQuad:
				return EaseOutQuad(t, from, c, d);
			// An EaseType that is not handled yields 0 rather than from.
			default:
				return 0;
		}
	}

	public static Vector2 changeVector2(Vector2 from, Vector2 to, float t, float d, EaseType type)
	{
		float cX = (to.x - from.x);
		float cY = (to.y - from.y);

		float X;
		float Y;
		switch (type)
		{
			case EaseType.Linear:
				X = Linear(t, from.x, cX, d);
				Y = Linear(t, from.y, cY, d);
				break;
			case EaseType.EaseInQuad:
				X = EaseInQuad(t, from.x, cX, d);
				Y = EaseInQuad(t, from.y, cY, d);
				break;
			case EaseType.EaseOutQuad:
				X = EaseOutQuad(t, from.x, cX, d);
				Y = EaseOutQuad(t, from.y, cY, d);
				break;
			default:
				X = Y = 0;
				break;
		}

		return new Vector2(X, Y);
	}

	public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float d, EaseType type)
	{
		float cX = (to.x - from.x);
		float cY = (to.y - from.y);
		float cZ = (to.z - from.z);

		float X;
		float Y;
		float Z;
		switch (type)
		{
			case EaseType.Linear:
				X = Linear(t, from.x, cX, d);
				Y = Linear(t, from.y, cY, d);
				Z = Linear(t, from.z, cZ, d);
				break;
			case EaseType.EaseInQuad:
				X = EaseInQuad(t, from.x, cX, d);
				Y = EaseInQuad(t, from.y, cY, d);
				Z = EaseInQuad(t, from.z, cZ, d);
				break;
			case EaseType.EaseOutQuad:
				X = EaseOutQuad(t, from.x, cX, d);
				Y = EaseOutQuad(t, from.y, cY, d);
				Z = EaseOutQuad(t, from.z, cZ, d);
				break;
			default:
				X = Y = Z = 0;
				break;
		}

		return new Vector3(X, Y, Z);
	}

	public static float Linear(float t, float b, float c, float d)
	{
		// Straight-line interpolation: with b = 2, c = 4, d = 1 and t = 0.5 it returns 4 * 0.5 / 1
		// + 2 = 4.
		return c * t / d + b;
	}

	public static float EaseInQuad(float t, float b, float c, float d)
	{
		// t is first normalised to u = t/d and then squared, so motion starts slow; with b = 2, c
		// = 4 and u = 0.5 it gives 4 * 0.25 + 2 = 3.
		return c * (t /= d) * t + b;
	}

	public static float EaseOutQuad(float t, float b, float c, float d)
	{
		// The parabola -c*u*(u-2) with u = t/d starts fast and flattens at u = 1; with b = 2, c =
		// 4 and u = 0.5 it gives -4 * 0.5 * -1.5 + 2 = 5.
		return -c * (t /= d) * (t - 2) + b;
	}
}
