/*
 * Empty MonoBehaviour subclass that TransitionAlpha derives from as its base.
 */
using UnityEngine;

public class BaseTween : MonoBehaviour {
}
