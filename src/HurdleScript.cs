using UnityEngine;

public class HurdleScript : MonoBehaviour
{
		public float speed;
		SpriteRenderer spriteRenderer;
	// Use this for initialization
		void Awake ()
		{
				spriteRenderer = GetComponent<SpriteRenderer> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Flashes between red and white; PingPong makes a round trip every 2/speed
				// seconds, e.g. 2 s at speed 1.
				spriteRenderer.color=Color.Lerp(Color.red, Color.white, Mathf.PingPong(Time.time*speed, 1)) ;
			
		}
}
