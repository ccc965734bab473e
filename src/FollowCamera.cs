using UnityEngine;

public class FollowCamera : MonoBehaviour
{
		GameObject target;
		public float xOffset;
		public float yOffset;
		public float zOffset;
	
		// Use this for initialization
		void Start ()
		{
				target = GameObject.FindGameObjectWithTag ("Player");
		}
	
		// Update is called once per frame
		void LateUpdate ()
		{
				// Runs in LateUpdate so the player has already moved this frame. Needs a
				// Player-tagged object at Start.
				transform.position = new Vector3 (target.transform.position.x + xOffset, target.transform.position.y + yOffset, target.transform.position.z + zOffset);
		}
		
}
