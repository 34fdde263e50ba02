/*
 * Holds one static boolean flag, shared process-wide, initially false.
 */
using UnityEngine;

public class GlobalVariables : MonoBehaviour {
	public static bool example = false;
}
