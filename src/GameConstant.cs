/*
 * Holds one static flag, false at start, shared without any instance.
 */
using UnityEngine;

public class GameConstant : MonoBehaviour {
    public static bool soomlaInit = false;
}
