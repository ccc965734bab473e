using UnityEngine;

public class FishScript : MonoBehaviour
{
		public Transform fishTransform;
		public bool canChase = false;
		private Transform target;
		public int moveSpeed = 20;
		// Use this for initialization
		void Start ()
		{

	
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (canChase) {
						// target is set only by a Player trigger. MoveTowards never overshoots,
						// and the Vector2 it returns sets z to 0.
						fishTransform.position = Vector2.MoveTowards (fishTransform.position, target.position, moveSpeed * Time.deltaTime);
				}

		}

		void OnTriggerEnter2D (Collider2D collider2D)
		{
				if (collider2D.transform.tag == "Player") {
						Debug.Log ("player in range");
						target = collider2D.transform;
						canChase = true;
				}

		}
}
