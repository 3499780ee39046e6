/*
 * Moves the camera each frame according to the match state held by the InGameState_Script on the
 * same object. In open play, break time and kick-off preparation it eases toward the target plus
 * targetOffsetPos. During corners and throw-ins it sits behind candidateToThrowIn, and during goal
 * kicks behind goalKeeper, each time turning to look at the target. The blocks run in order, so a
 * later matching block overwrites an earlier block's position.
 */
using UnityEngine;

public class Camera_Script : MonoBehaviour
{
	public Transform target;
	public Vector3 targetOffsetPos;
	
	private Vector3 oldPos;
	
	// Use this for initialization
	void Start ()
	{	
	}
	
	/// <summary>
	/// Runs after every Update, so the target has already moved this frame when the camera follows
	/// it.
	/// </summary>
	void LateUpdate()
	{
		if(this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.NONE || this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.GOAL_KICK_RUNNING || this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.GOAL_KICK_KICKING || this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.PREPARE_TO_KICK_OFF)
		{
			oldPos = this.transform.position;

			Vector3 targetPos = new Vector3(target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y, target.position.z + targetOffsetPos.z);
			// Each frame closes 7% of the remaining gap on each axis: 10 units away becomes 9.3,
			// then about 8.65, so the camera trails smoothly instead of snapping.
			float lerpedPos_x = Mathf.Lerp(oldPos.x, targetPos.x, 0.07f);
			float lerpedPos_y = Mathf.Lerp(oldPos.y, targetPos.y, 0.07f);
			float lerpedPos_z = Mathf.Lerp(oldPos.z, targetPos.z, 0.07f);
			this.transform.position = new Vector3(lerpedPos_x, lerpedPos_y, lerpedPos_z);
			this.transform.LookAt (target);
		}
		if(this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.BREAK_TIME)
		{
			oldPos = this.transform.position;

			Vector3 targetPos = new Vector3(target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y, target.position.z + targetOffsetPos.z);
			float lerpedPos_x = Mathf.Lerp(oldPos.x, targetPos.x, 0.07f);
			float lerpedPos_y = Mathf.Lerp(oldPos.y, targetPos.y, 0.07f);
			float lerpedPos_z = Mathf.Lerp(oldPos.z, targetPos.z, 0.07f);
			this.transform.position = new Vector3(lerpedPos_x, lerpedPos_y, lerpedPos_z);
			this.transform.LookAt (target);

		}
		
		if(this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.CORNER_CHASING || this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.CORNER_DOING)
		{
		GameObject candidate = this.GetComponent<InGameState_Script>().candidateToThrowIn;
				
			// Unity's object test is false for a null or destroyed candidate, and in that case the
			// camera stays where it was.
			if(candidate)
			{
				// Places the camera 15 units behind and 3 units above the taker, along the taker's
				// own axes. The throw-in block below uses 6 units up.
				this.transform.position = candidate.transform.position - (candidate.transform.forward*15.0f) + (candidate.transform.up*3.0f);
				this.transform.LookAt (target);
			}
		}

		if(this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.THROW_IN_CHASING || this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.THROW_IN_DOING)
		{
			GameObject candidate = this.GetComponent<InGameState_Script>().candidateToThrowIn;
			
			if(candidate)
			{
				this.transform.position = candidate.transform.position - (candidate.transform.forward*15.0f) + (candidate.transform.up*6.0f);
				this.transform.LookAt (target);
			}
		}

		
		// GOAL_KICK_RUNNING and GOAL_KICK_KICKING also matched the first block; this block runs
		// last, so the goalkeeper framing replaces the eased position.
		if(this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.GOAL_KICK_RUNNING || this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.GOAL_KICK || this.GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.GOAL_KICK_KICKING)
		{
			GameObject candidate = this.GetComponent<InGameState_Script>().goalKeeper;
				
			if(candidate)
			{
				this.transform.position = candidate.transform.position - (candidate.transform.forward*15.0f) + (candidate.transform.up*6.0f);
				this.transform.LookAt (target);
			}
		}
	
	}
}
