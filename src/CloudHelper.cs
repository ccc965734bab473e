using UnityEngine;

public class CloudHelper : MonoBehaviour {
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	
	public void playForward(){
		// Needs a TweenPosition on the same object; it is looked up on every call.
		GetComponent<TweenPosition> ().PlayForward ();
	}
}
