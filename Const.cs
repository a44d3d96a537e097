/*
 * Holds two private static settings, a debug flag and a version string.
 */
using UnityEngine;
public class Const {
	private static bool DEBUG=false;
	private static string VERSION = string.Empty;
}
