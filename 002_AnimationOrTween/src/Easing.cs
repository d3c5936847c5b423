using UnityEngine;

public class Easing
{
	public enum List {
		Linear,
		QuadraticOut,
		CubicOut
	}

	public static DelegateEasing Get(List interpolation) {
		// Array order must match the enum order.
		DelegateEasing[] arr = {Linear,QuadraticOut,CubicOut};
		return arr[(int)interpolation];
	}

	public static float Linear (float t) {
		return t;
	}

	public static float QuadraticOut (float t) {
		// e.g. t = 0.5 gives 0.25 here and 0.125 for CubicOut.
		return t * t;
	}
	
	public static float CubicOut (float t) {
		return t * t * t;
	}

	public delegate float DelegateEasing(float t);
}
