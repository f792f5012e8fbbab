/*
 * Holds one shared label string, read as StringsForGUI.MODE.
 */
using UnityEngine;

public class StringsForGUI : MonoBehaviour
{
	public static string MODE = "Mode";
}
