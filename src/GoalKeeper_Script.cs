/*
 * Drives a goalkeeper as a small state machine run each frame. At rest he tracks the ball along
 * his goal line and grabs a loose ball in reach, then holds it for holdTime seconds and kicks it
 * out. InGameState_Script switches him to GOAL_KICK to walk to a placed ball and calls restartPlay
 * when that kick is due. One timer both times the hold and, after a kick, keeps him from catching
 * until it runs out.
 */
using UnityEngine;

public class GoalKeeper_Script : MonoBehaviour
{
	public enum GoalKeeper_State
	{
		RESTING,
		GO_ORIGIN,
		HOLDING_BALL,
		GOAL_KICK
	};

	public GoalKeeper_State state = GoalKeeper_State.RESTING;
	public Sphere sphere;
	public Vector3 initialPosition;

	public float speed = 3;
	public float reach = 1.2f;
	public float goalHalfWidth = 3;
	public float holdTime = 1;
	private float timer = 0;

	void Start ()
	{
		initialPosition = transform.position;
	}

	void Update ()
	{
		// The timer counts down in every state and goes below zero while idle; the checks only
		// compare it with zero.
		timer -= Time.deltaTime;
		switch (state) {
		case GoalKeeper_State.RESTING:
			standOnLine ();
			catchBall ();
			break;
		case GoalKeeper_State.GO_ORIGIN:
			walkTo (initialPosition);
			// Within 0.3 units of his start he counts as home and goes back to tracking the ball.
			if ((transform.position - initialPosition).magnitude < 0.3f) {
				state = GoalKeeper_State.RESTING;
			}
			break;
		case GoalKeeper_State.HOLDING_BALL:
			if (timer <= 0) {
				restartPlay ();
			}
			break;
		case GoalKeeper_State.GOAL_KICK:
			walkTo (new Vector3 (sphere.transform.position.x, transform.position.y, sphere.transform.position.z));
			break;
		}
	}

	// on its line, level with the ball as far as the posts, facing it
	void standOnLine ()
	{
		Vector3 ball = sphere.transform.position;
		// Example: start at x 0 with goalHalfWidth 3, a ball at x 10 gives a target x of 3 and a
		// ball at x -1 a target of -1; y and z stay at the start, so he only slides along the
		// line.
		walkTo (new Vector3 (Mathf.Clamp (ball.x, initialPosition.x - goalHalfWidth, initialPosition.x + goalHalfWidth), initialPosition.y, initialPosition.z));
		transform.LookAt (new Vector3 (ball.x, transform.position.y, ball.z));
	}

	void walkTo (Vector3 target)
	{
		Vector3 way = target - transform.position;
		// The step is capped at the distance left, so he stops on the target instead of
		// overshooting; at the target the zero vector normalizes to zero and nothing moves.
		transform.position += way.normalized * Mathf.Min (way.magnitude, speed * Time.deltaTime);
	}

	void catchBall ()
	{
		Vector3 ball = sphere.transform.position - transform.position;
		// A catch needs the timer run out, no owner, the ball less than 2.2 units above his
		// position, and within reach on the ground plane; e.g. a ball one unit ahead at height 2
		// is caught, at height 2.5 it is not.
		if (timer <= 0 && !sphere.owner && ball.y < 2.2f && new Vector3 (ball.x, 0, ball.z).magnitude < reach) {
			sphere.owner = gameObject;
			sphere.isGoalKeeperHoldingBall = true;
			state = GoalKeeper_State.HOLDING_BALL;
			timer = holdTime;
		}
	}

	// kicks the ball back into play towards the halfway line; its own kick is not caught again
	public void restartPlay ()
	{
		transform.LookAt (new Vector3 (initialPosition.x, transform.position.y, 0));
		sphere.owner = null;
		sphere.isGoalKeeperHoldingBall = false;
		// The owner is released before the velocity is set; 18 forward and 6 up send the ball long
		// towards the halfway line.
		sphere.GetComponent<Rigidbody> ().velocity = transform.forward * 18 + Vector3.up * 6;
		state = GoalKeeper_State.RESTING;
		// A timer of 1 keeps catchBall shut for one second.
		timer = 1;
	}
}
