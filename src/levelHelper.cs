/*
 * Stores an inspector-set level number on a game object.
 */
using UnityEngine;




public class levelHelper : MonoBehaviour {
	public int level;

}
