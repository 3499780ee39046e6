using UnityEngine;

public class Sphere : MonoBehaviour
{
	public GameObject owner;
	public GameObject inputPlayer;
	public float fHorizontal;
	public float fVertical;
	public bool isGoalKeeperHoldingBall = false;
	public bool pressiPhoneShootButton = false;
	public bool pressiPhoneShootButtonEnded = false;

	public InGameState_Script inGame;
	public float distanceFromOwner = 0.8f;

	private GameObject[] players;

	void Start ()
	{
		players = GameObject.FindGameObjectsWithTag ("PlayerTeam1");
	}

	void Update ()
	{
		fHorizontal = Input.GetAxis ("Horizontal");
		fVertical = Input.GetAxis ("Vertical");

		// a touch that ends on the shoot button kicks, as the kick button does
		if (pressiPhoneShootButtonEnded) {
			ControllerScript.playerKickEnabled = true;
			pressiPhoneShootButtonEnded = false;
		}

		if (inGame.state == InGameState_Script.InGameState.NONE) {
			giveControl ();
		}
	}

	// the player's team keeps its owner in control, else the selectable player nearest the ball takes it
	void giveControl ()
	{
		GameObject controlled = owner;
		if (!owner || owner.tag != "PlayerTeam1") {
			controlled = inGame.nearestPlayer (players, transform.position, true);
		}
		if (!controlled) {
			return;
		}
		inputPlayer = controlled;
		Player_Script player = controlled.GetComponent<Player_Script> ();
		if (InGameState_Script.isFree (player.state)) {
			player.state = Player_Script.Player_State.CONTROLLING;
		}
	}

	// an owned ball stays at its owner's feet
	void LateUpdate ()
	{
		if (owner) {
			Vector3 feet = owner.transform.position + owner.transform.forward * distanceFromOwner;
			transform.position = new Vector3 (feet.x, GetComponent<SphereCollider> ().radius, feet.z);
			GetComponent<Rigidbody> ().velocity = Vector3.zero;
		}
	}
}
