/*
 * Controls the player through a fishing round: a click launches it, and in water, clicks steer it
 * with impulses toward the pointer. Trigger contacts drive the round: a fish is hinged to the
 * player and starts draining the tension slider, coins add score, hurdles end the game, the bucket
 * wins it, and the exit throws the player out on a computed arc. Start caches the rigidbody,
 * animator, camera script, controller and slider that the other handlers use.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	private UISlider TensionSlider;	
	private Rigidbody2D playerRigidBody;
	public GameObject TensionSliderObject;
	public GameObject Bucket;
	public GameObject target;
	public GameObject exit;
	public GameObject MainCamera;
	public GameObject WaterPrefab;
	public Animator playerAnimator;
	public int swimSpeed=4;
	public GameObject Hook;
	
	[HideInInspector]
	public GameObject player;

	private FollowCamera followCameraScript;
	private HingeJoint2D joint;
	private GameController gameController;
	private GameObject fish;
	/// <summary>
	/// Tension drops by 0.005 every 0.1 seconds, 0.05 per second, so a slider starting at 1 empties
	/// in about 20 seconds.
	/// </summary>
	private float tensionDropInterval=.1f;
	private float nextTensionDropTime;
	/// <summary>
	/// Guards the fish-escape game over so it is reported once, not on every physics step after the
	/// slider reaches zero.
	/// </summary>
	private bool hookDetached;
	private bool inWater;
	private bool isDead;
	private bool isFishCaught;
	private bool hitTrigger;
	private bool jumpStarted;
	// Use this for initialization
	void Start () {
		player = this.gameObject;
		playerRigidBody = GetComponent<Rigidbody2D> ();
		playerAnimator = GetComponent<Animator> ();
		followCameraScript = MainCamera.GetComponent<FollowCamera> ();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		TensionSlider = TensionSliderObject.GetComponent<UISlider> ();
		nextTensionDropTime = Time.time;
	}
	void OnMouseDown()
	{


		// Only one launch: jumpStarted blocks further clicks, and a dead player cannot launch.
		if (!isDead && !jumpStarted) {
						playerRigidBody.AddForce(new Vector2(7f,7f), ForceMode2D.Impulse);		
						playerAnimator.SetBool("fly",true);
						jumpStarted=true;
				}
			 	}
	Vector2 GetForceFrom( Vector3 fromPos, Vector3 toPos ) {
		return ( new Vector2( toPos.x, toPos.y ) - new Vector2( fromPos.x, fromPos.y ) ) * 2;
	}
	// Update is called once per frame
	void Update () {

		// Steering works only in water while the round is still running; each click is a separate
		// impulse.
		if(Input.GetMouseButtonDown(0) && inWater && !isDead && !gameController.isGameOver && !gameController.isGameWin)
		{
			Vector2 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector2 input = (target-(Vector2)player.transform.position).normalized;
			// Input is normalized, so x lies in [-1, 1] and the two branches cover every
			// direction. A target up and to the left at 45° takes the second branch: scale -1
			// mirrors the sprite and the angle becomes -45°.
			if (input.x >= 0f && input.x <= 1f)
			{
				player.transform.localScale = new Vector3(1f, 1f, 1f);
				player.transform.eulerAngles = new Vector3(0, 0, 
				                                                                   Mathf.Atan2(target.y-transform.position.y, target.x-transform.position.x) * Mathf.Rad2Deg);
				Debug.Log("1");
			}
			else if (input.x >= -1f && input.x < 0f)
			{
				player.transform.localScale = new Vector3(-1f, 1f, 1f);
				Debug.Log("-1");
				player.transform.eulerAngles = new Vector3(0, 0, 
				                                                                   -1f * Mathf.Atan2(target.y-transform.position.y, transform.position.x-target.x) * Mathf.Rad2Deg);
			}
			playerRigidBody.AddForce(input*swimSpeed,ForceMode2D.Impulse);
		}
	
	}

	void FixedUpdate()
	{

		if(TensionSlider.value<=0 && !hookDetached)
		{
			joint.connectedBody=null;
			gameController.GameOver(GameController.GameOverReason.FishRanAway);
			hookDetached=true;

		}
		// Drains only while a fish is held and the round is running; nextTensionDropTime limits
		// the drop to one step per interval, whatever the physics rate.
		if(isFishCaught && TensionSlider.value>=0 && !gameController.isGameOver && !gameController.isGameWin)
		{
		if(Time.time>nextTensionDropTime)
		{		
		TensionSlider.value-=0.005f;
		nextTensionDropTime=tensionDropInterval+Time.time;
		}
		}
	}
	void OnTriggerEnter2D(Collider2D collider2D)
	{
		if (collider2D.transform.tag == "water") {
			Instantiate(WaterPrefab, player.transform.position, Quaternion.identity);
			SoundManager.instance.playPointSound(SoundManager.SoundType.Sound_waterSplash, player.transform.position);
			playerRigidBody.drag = 10f;
			playerRigidBody.gravityScale = 0f;
			playerAnimator.SetBool("swim", true);
			playerAnimator.SetBool("fly", false);
			inWater = true;

			} else if (collider2D.transform.tag == "Fish") {
						collider2D.gameObject.GetComponent<Animator>().SetBool("caught",true);
						collider2D.transform.GetChild(0).GetComponent<FishScript>().enabled=false;
						// The fish becomes a child of the player, the player sprite is hidden and
						// a hinge ties the fish body to the player rigidbody so it is dragged
						// along; then the camera offset changes and the exit, bucket and slider
						// are shown.
						collider2D.transform.parent = this.transform;
						this.GetComponent<SpriteRenderer>().enabled=false;
						joint = collider2D.gameObject.AddComponent<HingeJoint2D>();
						collider2D.rigidbody2D.mass=0;
						collider2D.rigidbody2D.gravityScale=0;
						collider2D.rigidbody2D.isKinematic=false;
						joint.connectedBody = playerRigidBody;
						joint.connectedAnchor=new Vector2(+0.33f,-0.26f);
						followCameraScript.xOffset=-2.86f;
						exit.SetActive (true);
						Bucket.SetActive (true);
						TensionSliderObject.SetActive (true);
						fish=collider2D.gameObject;
						isFishCaught=true;
			
				} else if (collider2D.transform.tag == "coin") {
						Destroy (collider2D.gameObject);
						gameController.AddScore (1);
				} else if (collider2D.transform.tag == "hurdle") {
						isDead = true;
						Hook.SetActive(true);
						gameController.GameOver (GameController.GameOverReason.Hurdle);
						this.GetComponent<SpriteRenderer>().enabled=false;
				}
				else if (collider2D.transform.tag == "bucket") {
		
						player.SetActive(false);
						gameController.GameWin ();

					}
	// A separate if, not part of the chain above. It restores normal drag and gravity, clears
	// velocity and applies the impulse from findInitialVelocity toward target.
	if (collider2D.transform.tag == "exit") {
			hitTrigger = true;
			playerRigidBody.drag = 1f;
			playerRigidBody.gravityScale = 1f;
			playerRigidBody.velocity = Vector2.zero;
			playerRigidBody.AddForce (findInitialVelocity(this.transform.position,target.transform.position,0, -5.5f), ForceMode2D.Impulse);
			playerRigidBody.isKinematic = false;
			playerRigidBody.WakeUp ();
			Debug.Log ("Exit hit");
			inWater = false;
		}
	}
	void OnTriggerExit2D(Collider2D collider2D)
	{
		// Leaving water without having hit the exit makes the player fall back with gravity 3 and
		// high drag.
		if (collider2D.transform.tag == "water" && !hitTrigger) {

			playerRigidBody.drag = 10f;
			playerRigidBody.gravityScale = 3f;
			inWater = false;
			}
		else if (collider2D.transform.tag == "exit") {


				}

	}
	void OnCollisionEnter2D(Collision2D collision2D)
	{
		
	}
	void throwObject(GameObject target)
	{
		
	}
	public void jump() {
		
		Debug.Log ("jumping");
		playerAnimator.SetBool ("fly", true);
		playerAnimator.SetBool ("run", true);
	}
	/// <summary>
	/// Apex height is the target height plus maxHeightOffset, raised to half the distance if lower.
	/// Vertical speed reaches that apex, and horizontal speed covers the distance in rise plus fall
	/// time, then is tripled. Example from (0,0) to (4,2) with the default gravity of -9.81: apex
	/// 2.24, vy 6.62, time 0.68 + 0.22 = 0.89 s, x = 5.0 × 0.894 × 3 ≈ 13.4.
	/// </summary>
	Vector2 findInitialVelocity (Vector3 startPosition, Vector3 finalPosition, 
	                             float maxHeightOffset = 0, float rangeOffset = -5.5f) {
		Vector3 initVelocity = new Vector3 ();
		
		Vector3 displacementH = finalPosition - startPosition;
		float displacementMagnitude = displacementH.magnitude;
		Vector3 displacementDirection = displacementH.normalized;
		

		float maxHeight = finalPosition.y + maxHeightOffset;
		if (displacementMagnitude / 2f > maxHeight)
			maxHeight = displacementMagnitude / 2f;
		
		initVelocity.y = Mathf.Sqrt (-2 * Physics.gravity.y * (maxHeight - startPosition.y));
		float tUp = Mathf.Sqrt (-2f * (maxHeight - startPosition.y) / Physics.gravity.y);
		float tDown = Mathf.Sqrt (-2f * (maxHeight - finalPosition.y) / Physics.gravity.y);
		float time = tUp + tDown;
		float tH = displacementMagnitude / time;
		initVelocity.x = tH * displacementDirection.x *3;
		return initVelocity;
	}
	public void jumpStart(){
		player.transform.position = new Vector2 (-10.29f, -2.80926f);
		playerRigidBody.AddForce(new Vector2(100f,2f), ForceMode2D.Impulse);

	}
}
