/*
 * Easing curves that map progress t to an eased value; Get picks one of them by enum value.
 */
using UnityEngine;

public class Easing
{
	public enum List {
		Linear,
		QuadraticOut,
		CubicOut
	}

	public static DelegateEasing Get(List interpolation) {
		// The array order must match the List enum, because the enum value is used as the index.
		DelegateEasing[] arr = {Linear,QuadraticOut,CubicOut};
		return arr[(int)interpolation];
	}

	public static float Linear (float t) {
		return t;
	}

	public static float QuadraticOut (float t) {
		// e.g. t = 0.5 gives 0.75 here and 0.875 for CubicOut.
		return t * (2 - t);
	}
	
	public static float CubicOut (float t) {
		return 1 - (1 - t) * (1 - t) * (1 - t);
	}

	public delegate float DelegateEasing(float t);
}
