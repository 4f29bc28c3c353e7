/*
 * Maps elapsed time to an interpolated value along one of three curves, for a float or for each
 * component of a Vector2 or Vector3. The change wrappers compute c = to - from and dispatch on
 * EaseType to the curve functions. Each curve takes elapsed time t, start b, change c and duration
 * d, and returns b at t = 0 and b + c at t = d. TransitionAlpha calls changeValue every frame with
 * its own elapsed time.
 */
using UnityEngine;

public enum TweenType
{
    Once,Loop,PingPong
}

public enum EaseType
{
    Linear,EaseInQuad,EaseOutQuad
}

public static class Easing
{
    /// <summary>
    /// An EaseType outside the three handled cases returns 0, not from.
    /// </summary>
    public static float changeValue(float from, float to, float t, float d, EaseType type)
    {
        float c = to - from;
        switch (type)
        {
            case EaseType.Linear:
                return Linear(t, from, c, d);
            case EaseType.EaseInQuad:
                return EaseInQuad(t, from, c, d);
            case EaseType.EaseOutQuad:
                return EaseOutQuad(t, from, c, d);
            default:
                return 0;
        }
    }

    public static Vector2 changeVector2(Vector2 from,Vector2 to,float t, float d, EaseType type)
    {
        float cx = to.x - from.x;
        float cy = to.y - from.y;
        // Because x and y start at zero, an unhandled EaseType yields the zero vector.
        float x = 0,y = 0;
        switch (type)
        {
            case EaseType.Linear:
                x= Linear(t, from.x, cx, d);
                y = Linear(t, from.y, cy, d);
                break;
            case EaseType.EaseInQuad:
                x = EaseInQuad(t, from.x, cx, d);
                y = EaseInQuad(t, from.y, cy, d);
                break;
            case EaseType.EaseOutQuad:
                x = EaseOutQuad(t, from.x, cx, d);
                y = EaseOutQuad(t, from.y, cy, d);
                break;
            default:
                break;
        }
        return new Vector2(x,y);
    }

    public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float d, EaseType type)
    {
        float cx = to.x - from.x;
        float cy = to.y - from.y;
        float cz = to.z - from.z;
        float x = 0, y = 0,z = 0;
        switch (type)
        {
            case EaseType.Linear:
                x = Linear(t, from.x, cx, d);
                y = Linear(t, from.y, cy, d);
                z = Linear(t, from.z, cz, d);
                break;
            case EaseType.EaseInQuad:
                x = EaseInQuad(t, from.x, cx, d);
                y = EaseInQuad(t, from.y, cy, d);
                z = EaseInQuad(t, from.z, cz, d);
                break;
            case EaseType.EaseOutQuad:
                x = EaseOutQuad(t, from.x, cx, d);
                y = EaseOutQuad(t, from.y, cy, d);
                z = EaseOutQuad(t, from.z, cz, d);
                break;
            default:
                break;
        }
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Straight line: with b = 1, c = -1, d = 1 and t = 0.5 the result is 0.5. d must be non-zero.
    /// </summary>
    public static float Linear (float t, float b, float c, float d) {
		return c*t/d + b;
	}

	public static float EaseInQuad (float t, float b, float c, float d) {
		// t is first rescaled to t/d and then squared, so c = 1, b = 0, t = 0.5, d = 1 gives 0.25,
		// a slow start.
		return c*(t /= d)*t + b;
	}


	public static float EaseOutQuad (float t, float b, float c, float d) {
		// Mirror of EaseInQuad: t = 0.5, d = 1, c = 1, b = 0 gives -1 * 0.5 * (-1.5) = 0.75, so
		// most of the change happens early.
		return -c*(t /= d)*(t-2) + b;
	}
}
