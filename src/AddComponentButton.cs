/*
 * Empty MonoBehaviour with no fields or methods; it only gives a component type.
 */
using UnityEngine;

public class AddComponentButton : MonoBehaviour {
}
