/*
 * An empty component with no members or behavior.
 */
using UnityEngine;

public class NotificationManager : MonoBehaviour {

}
