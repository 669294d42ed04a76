/*
 * Static helpers for moving vectors between planes, frame-rate-independent smoothing, small
 * geometry and a web-browser check. The Damp family blends by 1 - smoothing^dt, so the result does
 * not depend on frame length.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class Tools {
    /// <summary>
    /// Resolved from "__Internal", the code linked into the WebGL build. IsWeb's &amp;&amp; reaches
    /// it only on WebGLPlayer.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "IsWeb")]
    private static extern string IsWebBrowser();

	public static Vector2 FlattenV2(Vector2 v2) {
		// Builds (x, 0, y), and V3toV2 takes x and z back, so the result equals the input.
		return V3toV2(new Vector3(v2.x, 0, v2.y));
	}

	public static Vector2 FlattenV2(Vector2 v2, Plane p) {
		// Exact equality: a normal that is only nearly forward takes the projection path.
		if (p.normal == Vector3.forward) {
			return v2;
		}

		return V3toV2(p.ClosestPointOnPlane(new Vector3(v2.x, 0, v2.y)));
	}

	//turn vector3s into the xy plane of vector3s;
	public static Vector3 FlattenV3(Vector3 v3) {
		return new Vector3(v3.x, v3.z, 0);
	}

	//turn vector3s into the xy plane of vector3s;
	public static Vector3 FlattenV3(Vector3 v3, Plane p) {
		// p is not used; x and y are kept and z is zeroed.
		return new Vector3(v3.x, v3.y, 0);
	}

    //turn vector3s into v2s
    public static Vector2 V3toV2(Vector3 v3) {
		return new Vector2(v3.x, v3.z);
	}

	//turn vector2s into v3s
	public static Vector3 V2toV3(Vector3 v3) {
		return new Vector3(v3.x, 0, v3.y);
	}

    public static float ConvertForDamp(float f) {
        // For example, 0.25 gives (1 - 0.25) / 0.25 = 3.
        return (1 - f) / f;
    }
    public static float Damp(float source, float target, float smoothing, float dt) {
        // smoothing is the share of the gap left after one second. With 0.1 and dt 0.5 the factor
        // is 1 - 0.1^0.5 ≈ 0.68. With 1 nothing moves, and with 0 the target is reached at once.
        return Mathf.Lerp(source, target, 1 - Mathf.Pow(smoothing, dt));
    }

    public static Vector3 Damp(Vector3 source, Vector3 target, float smoothing, float dt) {
        return Vector3.Lerp(source, target, 1 - Mathf.Pow(smoothing, dt));
    }

    public static float DampAngle(float source, float target, float smoothing, float dt) {
        return Mathf.LerpAngle(source, target, 1 - Mathf.Pow(smoothing, dt));
    }
    public static Quaternion SDamp(Quaternion source, Quaternion target, float smoothing, float dt) {
        return Quaternion.Slerp(source, target, 1 - Mathf.Pow(smoothing, dt));
    }

    public static Vector3 SDamp(Vector3 source, Vector3 target, float smoothing, float dt) {
        // Turns source toward target's direction by the damped fraction and keeps source's length.
        return SDamp(Quaternion.identity, Quaternion.FromToRotation(source, target), smoothing, dt) * source;
    }

    public static Vector3 ClosestPointOnLine(Vector3 p, Vector3 a, Vector3 b) {
        Vector3 ap = p - a, ab = b - a;
        // Projects p onto the infinite line through a and b. If a equals b, the divisor is zero
        // and the components come out NaN.
        return a + ab * Vector3.Dot(ap, ab) / Vector3.Dot(ab, ab);
    }

    public static Vector2 RotateV2(Vector2 v, float degrees) {
        float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
        float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
     
        float tx = v.x;
        float ty = v.y;
        // Positive degrees turn counter-clockwise; for example, (1, 0) by 90 gives about (0, 1).
        v.x = (cos * tx) - (sin * ty);
        v.y = (sin * tx) + (cos * ty);
        return v;
    }

    public static bool CompareX(float x1, float x2, Vector2 gravDir) {
        bool returnBool;
        if (gravDir.x != 0) {
            // A negative gravDir.x requires x1 >= x2 and a positive one requires x1 <= x2. A zero
            // x always passes.
            returnBool = gravDir.x < 0 ? x1 >= x2 : x1 <= x2;
        }
        else {
            returnBool = true;
        }
        return returnBool;
    }

    internal static bool IsWeb() {
        return Application.platform == RuntimePlatform.WebGLPlayer && IsWebBrowser() == "true";
    }
}
