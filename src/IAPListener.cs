/*
 * An empty component; attaching it adds no behavior.
 */
using UnityEngine;

public class IAPListener : MonoBehaviour {
}
