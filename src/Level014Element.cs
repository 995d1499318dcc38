/*
 * Movable puzzle piece. Its node field points back to the node holding it.
 */
using UnityEngine;

public class Level014Element : MonoBehaviour {
	public Level014Node node;
}
