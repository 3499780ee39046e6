/*
 * Runs one footballer as a state machine that advances once per frame in Update, moving the
 * player, choosing animation clips and changing state by timers, distances and clip progress.
 * Players tagged PlayerTeam1 steer from the joystick and button values kept on sphere and
 * ControllerScript, while OponentTeam players run, pass and shoot by themselves. Possession is
 * shared through sphere.owner, which collisions, passes, shots and tackles write.
 * sphere.inputPlayer marks which player the input drives. A stamina value that refills over time
 * and drains while holding the ball scales most running speeds. Pass, shot and attack counts go to
 * GameStatsScript, and the replay is started and stopped near the goal.
 */
using UnityEngine;

public class Player_Script : MonoBehaviour {
	
	public enum Player_State {
		PREPARE_TO_KICK_OFF,
		KICK_OFFER,
		RESTING,
		GO_ORIGIN,
		CONTROLLING,
		PASSING,
		SHOOTING,
		MOVE_AUTOMATIC,
		ONE_STEP_BACK,
		STOLE_BALL,
		WAITING_TO_STOLE_BALL,
		OPONENT_ATTACK,
		PICK_BALL,
		CHANGE_DIRECTION,
		THROW_IN,
		CORNER_KICK,
		TACKLE,
		FORCE_SNATCH,
		GET_BALL,
		WALK_OUT_GROUND,
		RECIEVING_PASS,
		GOAL_CELEBRATION
	};
	
	public enum TypePlayer {DEFENDER, MIDDLER, ATTACKER};
	
	public GameObject ownGoalKeeper;
	public GameObject opponentGoalKeeper;
		
	
	public string Name;
	public TypePlayer type;
	
	public GameObject playerRig;
	
    /// <summary>
    /// Stamina is divided by this and clamped to [STAMINA_MIN, STAMINA_MAX] to get a speed factor.
    /// For example, 64 gives 1.0, 48 gives 0.75, and anything below 32 is held at 0.5, so a tired
    /// player never drops below half speed.
    /// </summary>
    const float STAMINA_DIVIDER = 64f;
	const float STAMINA_MIN = 0.5f;
	const float STAMINA_MAX = 1.0f;

	/// <summary>
	/// Speed is a multiplier on every stamina-scaled move. Case_Controlling resets it to 1 whenever
	/// the controlled player does not hold the ball.
	/// </summary>
	public float Speed=1, Strong=1, Control=1; 
	private float playerRunningSpeed=5; 
	public Vector3 actualVelocityPlayer;
	
	public Sphere sphere;
	
	private GameObject [] players, oponents;
	
	/// <summary>
	/// resetPosition is the exact spawn spot, which movePlayerToInitialPosition restores.
	/// initialPosition is the home spot that GO_ORIGIN and MOVE_AUTOMATIC steer around.
	/// </summary>
	public Vector3 resetPosition;
	public Vector3 initialPosition;
	[HideInInspector]
	public bool temporallyUnselectable=true;
	[HideInInspector]
	public float timeToBeSelectable=1;
	
	private float inputSteer;
	
	const float initialDisplacement=1;
	
	/// <summary>
	/// Radius around initialPosition. A player in MOVE_AUTOMATIC runs home when farther away than
	/// this and otherwise holds a point on this circle toward the ball.
	/// </summary>
	public float maxDistanceFromPosition=20;
	
	/// <summary>
	/// timeToRemove counts time in MOVE_AUTOMATIC since the player last stood still. timeToPass
	/// counts down to the next automatic pass by an opponent.
	/// </summary>
	private float timeToRemove=3;
	private float timeToPass=1;
	
	public Transform goalPosition;
	public Transform goalTargetKickPosition;
	
	public Transform headTransform;
	
	[HideInInspector]
	public bool unSelectableWhilePassing;
	
	public GameObject groundEntryGatePosition;
	
	public Player_State state;
	
	public Transform hand_bone;
	
	public InGameState_Script inGame;
	
	/// <summary>
	/// Starts at the maximum of 64. Update clamps it to [1, 64] every frame.
	/// </summary>
	public float stamina=64;
	
	public Texture barTexture,barStaminaTexture;
	private int barPosition;
	
	
	private Quaternion initialRotation;
	
	private GameObject replayCameraManagerScript;
	
	/// <summary>
	/// Stops any clip that plays automatically and puts every player into the kick-off waiting
	/// state before the first Update.
	/// </summary>
	void Awake() {
		GetComponent<Animation>().Stop();
		state=Player_State.PREPARE_TO_KICK_OFF;
	}
	
	void  Start () {
		
		// The team lists are read once here, so PASSING and AnyoneInFront only know objects that
		// carried these tags when Start ran.
		players = GameObject.FindGameObjectsWithTag("PlayerTeam1");
		oponents = GameObject.FindGameObjectsWithTag("OponentTeam");
		
		
		resetPosition=new Vector3(transform.position.x,
		                          transform.position.y,
		                          transform.position.z);
		
		// The home spot is moved 1 unit along z from the spawn point, +z for the player team and
		// -z for the opponents. This keeps it apart from resetPosition.
		if (gameObject.tag=="PlayerTeam1") {
			initialPosition=new Vector3(transform.position.x, 
			                            transform.position.y, 
			                            transform.position.z+initialDisplacement);
		}
		if (gameObject.tag=="OponentTeam") {
			initialPosition=new Vector3(transform.position.x, 
			                            transform.position.y, 
			                            transform.position.z-initialDisplacement);
		}
		
		
		
		
		// Clip speeds are tuned per clip. Several state exits depend on a clip finishing or on its
		// normalizedTime, so changing a speed changes how long those states last.
		GetComponent<Animation>()["jump_backwards_bucle"].speed=1.5f;
		GetComponent<Animation>()["starting"].speed=1.0f;
		GetComponent<Animation>()["starting_ball"].speed=2.6f;
		GetComponent<Animation>()["running"].speed=1.2f;
		GetComponent<Animation>()["running_ball"].speed=1.0f;		
		GetComponent<Animation>()["pass"].speed=1.8f;
		GetComponent<Animation>()["rest"].speed=1.0f;
		GetComponent<Animation>()["turn"].speed=1.3f;
		GetComponent<Animation>()["tackle"].speed=3.0f;
		GetComponent<Animation>()["fight"].speed=1.2f;
		playRestAnimation();
		
		initialRotation=transform.rotation*headTransform.rotation;
		
		replayCameraManagerScript = GameObject.FindGameObjectWithTag("ReplayCameraManager");
		
	}
	
	
	/// <summary>
	/// Handles one frame for the human-driven team. If the ball's input does not target this
	/// player, the player drops to MOVE_AUTOMATIC. Otherwise the player either switches to chasing
	/// a loose ball or moves by the joystick, then reads the pass, shoot and tackle buttons.
	/// </summary>
	void Case_Controlling() {

		
		if (sphere.inputPlayer==gameObject) { // the same player


			//---> GET BALL

			float distanceFromBall = (gameObject.transform.position - sphere.transform.position).magnitude;
			// A loose ball within reach is only chased while both keepers are resting. The
			// GET_BALL switch also needs GameDifficultyParameters.OwnPlayGetBall, and without it
			// nothing changes this frame.
			if (distanceFromBall <= GameDifficultyParameters.minDistanceFromBall && 
				sphere.owner==null && 
			    ownGoalKeeper.GetComponent<GoalKeeper_Script>().state==GoalKeeper_Script.GoalKeeper_State.RESTING &&
			    opponentGoalKeeper.GetComponent<GoalKeeper_Script>().state==GoalKeeper_Script.GoalKeeper_State.RESTING) {
				if(sphere.owner==null && GameDifficultyParameters.OwnPlayGetBall) {
					Debug.Log("No Other player in the same state");
					state=Player_State.GET_BALL;
				} else {
					Debug.Log("Enter Here");
				}

			}
			//<--- 
			
			else if (sphere.fVertical!=0 || sphere.fHorizontal !=0) { //

				sphere.isGoalKeeperHoldingBall=false;
				
				// Speed is cut to 1 while the start-up clip takes over from a rest clip. Once
				// starting_ball is no longer playing, the block below restores 5, or 7.5 when
				// sprinting.
				float actualPlayerRunningSpeed=playerRunningSpeed;
				if (sphere.owner==gameObject) {
					if (GetComponent<Animation>().IsPlaying("rest") || GetComponent<Animation>().IsPlaying("rest_offensive")) {
						GetComponent<Animation>().Play("starting_ball");
						actualPlayerRunningSpeed=1;
					}
					if (GetComponent<Animation>()["starting_ball"].normalizedTime>0.5f || !GetComponent<Animation>().IsPlaying("starting_ball")) {
						if (ControllerScript.sprintEnabled) {
							GetComponent<Animation>().Play("sprint_running_ball");
						} else {
							GetComponent<Animation>().CrossFade("running_ball");
						}
					}


				} else {
					Speed = 1;
					if (GetComponent<Animation>().IsPlaying("rest") || GetComponent<Animation>().IsPlaying("rest_offensive")) {
						GetComponent<Animation>().Play("starting");
						actualPlayerRunningSpeed=1;
					}
					
					if (!GetComponent<Animation>().IsPlaying("starting")) {
						if (ControllerScript.sprintEnabled) {
							GetComponent<Animation>().Play("sprint_running");
						} else {
							playRunningAnimation();
						}
					}
				}
				
				
				
				if (!GetComponent<Animation>().IsPlaying("starting_ball")) {
					if (ControllerScript.sprintEnabled) {
						actualPlayerRunningSpeed=playerRunningSpeed*1.5f;
					} else {
						actualPlayerRunningSpeed=playerRunningSpeed;
					}
				}
				
				
				//-----  roll mouvement

				
				Vector3 right = inGame.transform.right;
				Vector3 forward = inGame.transform.forward;
				
				// Joystick values are scaled by 1/150 along the game-state object's axes. Only
				// their direction matters here, because LookAt faces the point and the actual step
				// comes from transform.forward.
				right *= sphere.fHorizontal/150.0f;
				forward  *=  sphere.fVertical/150.0f;
				
				Vector3 moveTo = transform.position + right + forward;
				moveTo.y = transform.position.y;
				transform.LookAt(moveTo);
				
				float STAMINA_FACTOR = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
				// Step per frame is forward × run speed × deltaTime × stamina factor × Speed. For
				// example, 5 × 0.016 × 0.75 × 1 gives 0.06 units.
				actualVelocityPlayer=transform.forward*actualPlayerRunningSpeed*Time.deltaTime*STAMINA_FACTOR*Speed;
				transform.position+=actualVelocityPlayer;
				

			} else { // Rest Animation
				playRestAnimation();
			}

			
			//------------->>>>>>>> BUTTON CLICKED
			if (ControllerScript.playerPassEnabled || Input.GetKey (KeyCode.Space)) {
				if (sphere.owner==gameObject) {
					GetComponent<Animation>().Play("pass");
					timeToBeSelectable=2f;
					state=Player_State.PASSING;
					ControllerScript.playerPassEnabled=false;

					// track attacks
					if (gameObject.tag=="PlayerTeam1") {
						float distance = (goalPosition.position - transform.position).magnitude;
						Vector3 relativeGoalPosition=transform.InverseTransformPoint(goalPosition.position);
						// An attack is counted when the goal is less than 30 units away and lies
						// in front of the player, that is, at a positive local z.
						if (distance < 30 && relativeGoalPosition.z > 0) {
							GameStatsScript.ownTeamAttacks++;
							Debug.Log("------>>> OWN ATTACK");
						}
					}
				} 
			}
			
			// When pass and shoot are pressed in the same frame, this block runs second, so the
			// player ends up in SHOOTING with the shoot clip.
			if (ControllerScript.playerKickEnabled || Input.GetKey (KeyCode.LeftAlt)) {
				if (sphere.owner==gameObject) {
					GetComponent<Animation>().Play("shoot");
					timeToBeSelectable=1f;
					state=Player_State.SHOOTING;
					ControllerScript.playerKickEnabled=false;


					// track attacks
					if (gameObject.tag=="PlayerTeam1") {
						float distance = (goalPosition.position - transform.position).magnitude;
						Vector3 relativeGoalPosition=transform.InverseTransformPoint(goalPosition.position);
						if (distance < 30 && relativeGoalPosition.z > 0) {
							GameStatsScript.ownTeamAttacks++;
							Debug.Log("------>>> OWN ATTACK");
						}
					}
				}
			}
			
			if (ControllerScript.playerPassEnabled || Input.GetKey (KeyCode.Space)) {
				if (sphere.owner!=gameObject) {
					GetComponent<Animation>().Play("tackle");
					SoundEffectManager.instance.playTackleSound();
					state=Player_State.TACKLE;
					ControllerScript.playerPassEnabled=false;
				}
			}
		} else {
			state=Player_State.MOVE_AUTOMATIC;
		}
	}

	
	/// <summary>
	/// Returns true as soon as any listed player is at a positive local z, which means ahead of
	/// this player's facing. An empty list gives false.
	/// </summary>
	bool AnyoneInFront(GameObject[] team_players) {
		foreach (GameObject player in team_players) {
			Vector3 relativePlayerPos = transform.InverseTransformPoint(player.transform.position);
			if (relativePlayerPos.z > 0f) {
				return true; 
			}
		}
		return false;
	}
	
	/// <summary>
	/// Automatic dribble for an opponent holding the ball. Each frame it turns toward goalPosition,
	/// runs forward, may pass when its timer runs out and someone is ahead, and shoots from close
	/// in front of the goal.
	/// </summary>
	void Case_Oponent_Attack() {

		actualVelocityPlayer=transform.forward*playerRunningSpeed*Time.deltaTime;
		
		if (!GetComponent<Animation>().IsPlaying("running_ball")) {
			GetComponent<Animation>().Play("running_ball");
		}
		
		Vector3 relativeGoalPosition=transform.InverseTransformPoint(goalPosition.position);
		// The steer value is the local x divided by the distance, which is the sine of the angle
		// to the goal and lies in [-1, 1]. For example, a goal at local (5, 0, 5) gives 0.707, so
		// the player turns about 7 degrees this frame.
		inputSteer=relativeGoalPosition.x/relativeGoalPosition.magnitude;
		transform.Rotate(0,inputSteer*10,0);
		
		float STAMINA_FACTOR = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
		transform.position += transform.forward*playerRunningSpeed*Time.deltaTime*STAMINA_FACTOR*Speed;
		
		timeToPass-=Time.deltaTime;
		if (timeToPass < 0 && AnyoneInFront(oponents)) {
			// The next automatic pass comes after a random delay of 1 to 5 seconds.
			timeToPass=Random.Range(1,5f);
			state=Player_State.PASSING;
			GetComponent<Animation>().Play("pass");
			timeToBeSelectable=1f;
			temporallyUnselectable=true;
		} 
		
		float distance = (goalPosition.position - transform.position).magnitude;
		Vector3 relativeGoalPosition1=transform.InverseTransformPoint(goalPosition.position);
		
		
		// A shot is taken when the goal is less than 13 units away and in front. This runs after
		// the pass check, so in the same frame a shot overrides a pass.
		if (distance < 13 && relativeGoalPosition1.z > 0f) {
			GameStatsScript.otherTeamAttacks++;
			state=Player_State.SHOOTING;
			GetComponent<Animation>().Play("shoot");
			timeToBeSelectable=1f;
			temporallyUnselectable=true;
						
			transform.LookAt(goalTargetKickPosition.transform);
		}

		// The replay runs while an attacking opponent is within 15 units of the goal and in front
		// of it, and stops otherwise.
		if ( distance < 15f && relativeGoalPosition1.z > 0f ) {
			ReplayManagerScript.start();
			if (replayCameraManagerScript!=null) {
			}
		} else {
			ReplayManagerScript.stop();
		}
	}
	
	void LateUpdate() {
		
		if (transform.InverseTransformPoint(sphere.gameObject.transform.position).z>0) {
			Quaternion targetRotation = Quaternion.LookRotation (sphere.transform.position+new Vector3(0,1,0) - headTransform.position);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Before the state switch, the controlled ball carrier of the player team drives the
		// replay with the same 30-unit rule. The force-snatch input switches the player to
		// FORCE_SNATCH when the ball is loose or held by another team.
		if (state==Player_State.CONTROLLING) {
			//----->> REPLAY

			if (sphere.owner==gameObject && gameObject.tag!="OponentTeam") {
				float distance = (goalPosition.position - transform.position).magnitude;
				Vector3 relativeGoalPosition=transform.InverseTransformPoint(goalPosition.position);
				
				
				if (distance < 30f && relativeGoalPosition.z > 0f) {
							ReplayManagerScript.start();
				} else {
					ReplayManagerScript.stop();
				}
			}
			
			if (ControllerScript.playerForceSnatchEnabled ) {
				
				if (sphere.owner==null || sphere.owner.gameObject.tag!="PlayerTeam1") {
					state=Player_State.FORCE_SNATCH;
				}
			}
		}
		
		
		//------------stamina
		stamina+=2f*Time.deltaTime;
		stamina = Mathf.Clamp(stamina, 1,64);
		//------------ stamina
		
		switch (state) {

			case Player_State.WALK_OUT_GROUND:

				GetComponent<Animation>().Play("walking");
				gameObject.transform.LookAt(groundEntryGatePosition.transform);
		
				
				// Walking uses 1.5 × Speed per second and ignores stamina.
				transform.position += transform.forward*Time.deltaTime*Speed*1.5f;
				break;
				
				
			// Sprints at 14 units per second, scaled by stamina and Speed, and turns up to 20
			// degrees per frame toward the ball. When the ball is less than 0.5 units ahead, the
			// player tackles, takes ownership directly and clears the snatch input.
			case Player_State.FORCE_SNATCH:
				
				Vector3 relativeBallPosition = transform.InverseTransformPoint(sphere.transform.position);
				inputSteer=relativeBallPosition.x/relativeBallPosition.magnitude;
				transform.Rotate(0,inputSteer*20,0);
				
				GetComponent<Animation>().Play("sprint_running");

				float snatchStaminaFactor = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
				Debug.Log("Stamina "+snatchStaminaFactor);
				transform.position += transform.forward*14*Time.deltaTime*snatchStaminaFactor*Speed;
				
				Debug.Log("--->>> Player_State.FORCE_SNATCH");
				
				if (relativeBallPosition.z < 0.5f && relativeBallPosition.z>=0) {
					
					Debug.Log("--->>> Player_State.FORCE_SNATCH --> "+relativeBallPosition.z);
					
					GetComponent<Animation>().Play("tackle");
					state=Player_State.TACKLE;


					SoundEffectManager.instance.playTackleSound();
					
					sphere.owner=gameObject;
					ControllerScript.playerForceSnatchEnabled=false;
				}
				break;
				
				
			case Player_State.GOAL_CELEBRATION:
				// The celebration lasts one frame: the next frame already runs GO_ORIGIN.
				state=Player_State.GO_ORIGIN;

				break;
				
				
				
			case Player_State.GET_BALL:
				// Runs at 1.3 × Speed toward a loose ball and takes control when it is less than
				// 0.7 units ahead. If someone else already owns the ball, control returns at once,
				// and Case_Controlling then decides what to do.
				if (sphere.owner==null) {

					
					Vector3 relativePos = transform.InverseTransformPoint(sphere.transform.position);
					inputSteer=relativePos.x/relativePos.magnitude;
					transform.Rotate(0,inputSteer*20,0);
					
					GetComponent<Animation>().Play("sprint_running");

					float getBallStaminaFactor = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
					transform.position += transform.forward*playerRunningSpeed*Time.deltaTime*getBallStaminaFactor* (Speed*1.3f);
					
					if (relativePos.z < 0.7f && relativePos.z>=0) {

						state=Player_State.CONTROLLING;
					}
				} else {
					state=Player_State.CONTROLLING;					
				}
				break;

			case Player_State.PREPARE_TO_KICK_OFF:
				playRestAnimation();
				transform.LookAt(new Vector3(sphere.transform.position.x, transform.position.y, sphere.transform.position.z));

				break;

			case Player_State.KICK_OFFER:
				playRestAnimation();
				
				//------------->>>>>>>> BUTTON CLICKED
				if (ControllerScript.playerPassEnabled || ControllerScript.playerKickEnabled|| 
				    (this.gameObject.tag=="OponentTeam") || 
				    Input.GetKey (KeyCode.Space)
				    ) {
					GetComponent<Animation>().Play("pass");
					timeToBeSelectable=2f;
					state=Player_State.PASSING; 

					
					inGame.state=InGameState_Script.InGameState.KICK_OFF;

					ControllerScript.playerPassEnabled=false;
					ControllerScript.playerKickEnabled=false;
					
					inGame.scoredbylocal=false;
					inGame.scoredbyvisiting=false;
				}
				
				break;

			case Player_State.THROW_IN:
				break;

			case Player_State.CORNER_KICK:
				break;

			case Player_State.CHANGE_DIRECTION:
				// The collider stays as it was until the turn clip ends. Then it is enabled again
				// and the facing is flipped 180 degrees.
				if (!GetComponent<Animation>().IsPlaying("turn")) {
					GetComponent<CapsuleCollider>().enabled=true;
					transform.forward=-transform.forward;
					playRestAnimation();
					state=Player_State.CONTROLLING;
				}
				break;

			case Player_State.CONTROLLING:

				if (gameObject.tag=="PlayerTeam1") {
					Case_Controlling();
				}
				// An opponent only switches state here, so its attack logic starts on the next
				// frame.
				if (gameObject.tag=="OponentTeam") {// Check if i can change to another player
					state=Player_State.OPONENT_ATTACK;
				}
				
				break;
				
			case Player_State.OPONENT_ATTACK:

				Case_Oponent_Attack();
				break;

			case Player_State.PICK_BALL:
				// Keeps moving forward while the fight clip plays, then returns to the team's
				// default state.
				transform.position += transform.forward*Time.deltaTime*playerRunningSpeed;
				if (!GetComponent<Animation>().IsPlaying("fight")) {
					if (gameObject.tag=="OponentTeam") {// Check if i can change to another player
						state=Player_State.OPONENT_ATTACK;
					} else {
						state=Player_State.MOVE_AUTOMATIC;
					}
				}
				break;

			case Player_State.SHOOTING:
				// The condition comes down to this: the player owns the ball, the shoot clip is
				// past 30%, and the tag is one of the two teams. Clearing sphere.owner below makes
				// the ball release happen only once per shot.
				if (sphere.owner==gameObject && gameObject.tag=="PlayerTeam1" && GetComponent<Animation>()["shoot"].normalizedTime>0.3f ||
				    GetComponent<Animation>()["shoot"].normalizedTime>0.3f && sphere.owner==gameObject && gameObject.tag=="OponentTeam") {
					
					if (GetComponent<Animation>()["shoot"].normalizedTime>0.9f) {
						state=Player_State.MOVE_AUTOMATIC;
					}
					sphere.owner=null;
					if (gameObject.tag=="PlayerTeam1") {
						(sphere.gameObject.GetComponent<Rigidbody>()).velocity = new Vector3(transform.forward.x*25, 2, transform.forward.z*25);
						barPosition=0;

					
						SoundEffectManager.instance.playKickSound();
					} else {
						
						float kickVelocityY = Random.Range (4.0f, 7.0f);
						
						if (!(sphere.gameObject.GetComponent<Rigidbody>()).isKinematic) {
							(sphere.gameObject.GetComponent<Rigidbody>()).velocity =  new Vector3(transform.forward.x*25, kickVelocityY, transform.forward.z*25);
							
						} else {
							(sphere.gameObject.GetComponent<Rigidbody>()).isKinematic = false;
							
							(sphere.gameObject.GetComponent<Rigidbody>()).velocity = new Vector3(transform.forward.x*25, kickVelocityY, transform.forward.z*25);
						}
						SoundEffectManager.instance.playKickSound();
					}
				}
				// The state leaves SHOOTING once the shoot clip stops playing.
				if (!GetComponent<Animation>().IsPlaying("shoot")) {
					state=Player_State.MOVE_AUTOMATIC;
				}
				break;

			case Player_State.PASSING:
				
				// The ball leaves at 30% of the pass clip, and only if this player still owns it,
				// so a pass releases the ball once.
				if (GetComponent<Animation>()["pass"].normalizedTime>0.3f && sphere.owner==gameObject) {

					if (gameObject.tag=="PlayerTeam1") {
						GameStatsScript.ownTeamPasses++;
					} else {
						GameStatsScript.otherTeamPasses++;
					}
					sphere.owner=null;
					
					GameObject nearestPlayer=null;
					// 1000 works as "no receiver found". Each candidate's score is its distance
					// plus its sideways offset, and the lowest score wins.
					float minPathToTarget=1000;
					if (gameObject.tag=="PlayerTeam1") {
						foreach (GameObject someplayer in players) {
							if (someplayer!=gameObject) {
								
								
								Vector3 playerPosition = transform.InverseTransformPoint(new Vector3(someplayer.transform.position.x, 
								                                                                     someplayer.transform.position.y, 
								                                                                     someplayer.transform.position.z));
								
								
								float playerModule=playerPosition.magnitude;
								float deltaLateral= Mathf.Abs(playerPosition.x);


								// The player team accepts mates ahead within 45 units sideways,
								// and opponents only within 15. For example, a mate at local (3,
								// 0, 10) scores 10.44 + 3 = 13.44 and beats one at (0, 0, 15),
								// which scores 15.
								if (playerPosition.z>0 && deltaLateral < 45 && playerModule+deltaLateral < minPathToTarget) {
									minPathToTarget=playerModule+deltaLateral;
									nearestPlayer=someplayer;
								}
							}
						}	

					} else {
						foreach (GameObject someplayer in oponents) {
							if (someplayer!=gameObject) {
								Vector3 playerPosition = transform.InverseTransformPoint(new Vector3(someplayer.transform.position.x, 
								                                                                     someplayer.transform.position.y, 
								                                                                     someplayer.transform.position.z));
								
								
								float playerModule=playerPosition.magnitude;
								float deltaLateral= Mathf.Abs(playerPosition.x);

								
								if (playerPosition.z>0 && deltaLateral < 15 &&
								    playerModule+deltaLateral < minPathToTarget) {
									minPathToTarget=playerModule+deltaLateral;
									nearestPlayer=someplayer;
								}
							}
						}	
					}

					if (minPathToTarget!=1000) {
						// Input control moves to the receiver as soon as the ball leaves.
						sphere.inputPlayer=nearestPlayer;
						Vector3 passPosition=(nearestPlayer.transform.position-transform.position).normalized;
						
						float distanceToMate=(nearestPlayer.transform.position-transform.position).magnitude;
						// Pass speed is 1.4 × the distance, clamped to [15, 40], with a lift of
						// one fifth of that. For example, 20 units gives 28 with a lift of 5.6,
						// and 5 units gives 7, which is raised to 15.
						float passingVelocity = distanceToMate*1.4f;
						passingVelocity=Mathf.Clamp(passingVelocity, 15, 40);
						// A kinematic ball is set free before its velocity is written, so that it
						// moves.
						if (!sphere.gameObject.GetComponent<Rigidbody>().isKinematic) {
							sphere.gameObject.GetComponent<Rigidbody>().velocity=new Vector3(passPosition.x*passingVelocity, passingVelocity/5, passPosition.z*passingVelocity);
						} else {
							sphere.gameObject.GetComponent<Rigidbody>().isKinematic=false;
							sphere.gameObject.GetComponent<Rigidbody>().velocity=new Vector3(passPosition.x*passingVelocity, passingVelocity/5, passPosition.z*passingVelocity);
						}
						SoundEffectManager.instance.playPassSound();
					} else {
						// With no receiver, the ball is sent straight ahead at 20.
						if (!sphere.gameObject.GetComponent<Rigidbody>().isKinematic) {							
							sphere.gameObject.GetComponent<Rigidbody>().velocity=transform.forward*20;
						} else {
							sphere.gameObject.GetComponent<Rigidbody>().isKinematic=false;
							sphere.gameObject.GetComponent<Rigidbody>().velocity=transform.forward*20;
						}
						SoundEffectManager.instance.playPassSound();
					}
				}
				
				
				if (!GetComponent<Animation>().IsPlaying("pass")) {
					state=Player_State.MOVE_AUTOMATIC;
				}				
				
				break;

			case Player_State.GO_ORIGIN:
				playRunningAnimation();
				
				Vector3 relativePosition = transform.InverseTransformPoint(new Vector3(initialPosition.x, 
				                                                                       initialPosition.y, 
				                                                                       initialPosition.z));

				// When the home spot is exactly behind, the local x is 0 and the sine steer is 0,
				// so the player would never turn. Forcing the steer to 10 turns the player 100
				// degrees that frame instead.
				if (relativePosition.magnitude > 0) {
					inputSteer=relativePosition.x/relativePosition.magnitude;
					if (inputSteer==0 && relativePosition.z < 0) {
						inputSteer=10;
					}
				transform.Rotate(0,inputSteer*10,0);
				}


				float STAMINA_FACTOR = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
				transform.position+= transform.forward*playerRunningSpeed*Time.deltaTime*STAMINA_FACTOR*Speed;
				// The arrival test uses the offset measured before this frame's step. The player
				// switches to MOVE_AUTOMATIC once within 1 unit of home.
				if (relativePosition.magnitude < 1) {
					state=Player_State.MOVE_AUTOMATIC;
				}

				break;

			case Player_State.MOVE_AUTOMATIC:
				timeToRemove+=Time.deltaTime;
				float distanceToInitialPosition=(transform.position-initialPosition).magnitude;
				float distanceToBall=(transform.position-sphere.transform.position).magnitude;
				
				// Outside the radius, the player runs home at playerRunningSpeed + 0.5, turning up
				// to 20 degrees per frame.
				if (distanceToInitialPosition>maxDistanceFromPosition) {
					Vector3 relativePosition1 = transform.InverseTransformPoint(new Vector3(initialPosition.x, 
					                                                                       initialPosition.y, 
					                                                                       initialPosition.z));
					inputSteer=relativePosition1.x/relativePosition1.magnitude;
					if (inputSteer==0 && relativePosition1.z < 0) {
						inputSteer=10;
					}
					transform.Rotate(0,inputSteer*20,0);
					
					playRunningAnimation();

					float returnStaminaFactor = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
					transform.position+= transform.forward*(playerRunningSpeed+0.5f)*Time.deltaTime*returnStaminaFactor* Speed;

				} else {
					Vector3 ballPosition=sphere.transform.position;
					Vector3 playerToBallDirection = (ballPosition-transform.position).normalized;
					
					// The held point lies on the radius circle around home, in the direction from
					// the player to the ball. For example, home at the origin with the ball due +x
					// gives (20, 0, 0).
					Vector3 pointMustBe=initialPosition+playerToBallDirection*maxDistanceFromPosition;
					
					Vector3 targetRelativePosition;
					
					targetRelativePosition = new Vector3(pointMustBe.x, pointMustBe.y, pointMustBe.z);
					
					if (distanceToBall > 5) { //far from the sphere
						targetRelativePosition = transform.InverseTransformPoint(new Vector3(pointMustBe.x, 
						                                                              pointMustBe.y, 
						                                                              pointMustBe.z));

						
					} else if (distanceToBall < 5 && distanceToBall > 2) {
						targetRelativePosition = transform.InverseTransformPoint(new Vector3(transform.position.x, 
						                                                               transform.position.y, 
						                                                               transform.position.z));
						
					} else if (distanceToBall < 2) { // in sphere range
						GetComponent<Animation>().Play("jump_backwards_bucle");

						state=Player_State.ONE_STEP_BACK;
						
						break;
					}

					
					inputSteer=targetRelativePosition.x/targetRelativePosition.magnitude;
					if (inputSteer==0 && targetRelativePosition.z < 0) {
						inputSteer=10;
					}
					if (inputSteer != 0) {
						transform.Rotate(0,inputSteer*20,0);
					}

					
					// Standing still resets timeToRemove. The player only starts running again
					// after more than 1 second has passed in this state, while its field starts at
					// 3, so the first run starts at once.
					if (targetRelativePosition.magnitude < 1.5f) { // Stop For a while
						transform.LookAt(new Vector3(sphere.GetComponent<Transform>().position.x,
						                             transform.position.y, 
						                             sphere.GetComponent<Transform>().position.z));
						playRestAnimation();
						timeToRemove=0;
					} else {
						if (timeToRemove > 1) {
							playRunningAnimation();

							STAMINA_FACTOR = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
							transform.position+= transform.forward*(playerRunningSpeed+0.5f)*Time.deltaTime*STAMINA_FACTOR*Speed;
						}
						
					}
				}
				break;

			case Player_State.RESTING:
				transform.LookAt(new Vector3(sphere.GetComponent<Transform>().position.x, transform.position.y, sphere.GetComponent<Transform>().position.z));
				playRestAnimation();
				break;


			case Player_State.ONE_STEP_BACK:
				// Slides back at 4 units per second while the jump-back clip plays, then returns
				// to MOVE_AUTOMATIC.
				if (!GetComponent<Animation>().IsPlaying("jump_backwards_bucle")) {
					state=Player_State.MOVE_AUTOMATIC;
				}
				transform.position-=transform.forward*Time.deltaTime*4;
				break;			
				
			case Player_State.WAITING_TO_STOLE_BALL:
				Vector3 relativePositionB = transform.InverseTransformPoint(sphere.transform.position);
				inputSteer=relativePositionB.x/relativePositionB.magnitude;
				transform.Rotate(0,inputSteer*20,0);
				
				if (sphere.owner!=null) {


					// This is a squared distance, so the 5.0 limit means about 2.24 units.
					float distance = (transform.position - sphere.owner.transform.position).sqrMagnitude;
					
					if (distance <= 5.0f ) { 
						GetComponent<Animation>().Play("jump_backwards_bucle");
						transform.position-=transform.forward*Time.deltaTime*4;
					} else {
						GetComponent<Animation>().Play("defending_rest");
					}
				}
				break;

			case Player_State.STOLE_BALL:
				
				Vector3 relativePositionC = transform.InverseTransformPoint(sphere.transform.position);
				inputSteer=relativePositionC.x/relativePositionC.magnitude;
				transform.Rotate(0,inputSteer*20,0);
				
				playRunningAnimation();
				
				// An opponent chasing a player-team carrier runs at Speed / 1.5 and tackles within
				// 0.8 units. Any other chaser runs at full Speed.
				if (gameObject.tag=="OponentTeam" && sphere.owner!=null && sphere.owner.tag=="PlayerTeam1") {
					
					float chaseStaminaFactor = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
					transform.position+= transform.forward*playerRunningSpeed*Time.deltaTime*chaseStaminaFactor*(Speed/1.5f);
					
					float distanceFromSphere = (gameObject.transform.position-sphere.owner.transform.position).magnitude;
					
					if (distanceFromSphere <= 0.8f) { // Tackle
						if (!GetComponent<Animation>().IsPlaying("tackle")) {
							GetComponent<Animation>().Play("tackle");
							state=Player_State.TACKLE;
						}
					}
				} else {
					
					float chaseStaminaFactor = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
					transform.position+= transform.forward*playerRunningSpeed*Time.deltaTime*chaseStaminaFactor* Speed;
				}
				break;
				
			case Player_State.TACKLE:
				
				if (GetComponent<Animation>().IsPlaying("tackle")) {
					// The tackle lunge slows as the clip plays: 6 units per second at its start, 3
					// at the halfway point, and 0 at the end.
					transform.position+= transform.forward*(Time.deltaTime*(1-GetComponent<Animation>()["tackle"].normalizedTime)*6);
				} else {
					Debug.Log("--->>>> Tackle Jugaar, ADD POSITION");
					playRestAnimation();
					temporallyUnselectable=false;
					
					state=Player_State.MOVE_AUTOMATIC;
				}
				break;
				
				
			case Player_State.RECIEVING_PASS:
				
				
				Debug.Log("Player_State.RECIEVING_PASS");
				if (GetComponent<Animation>().IsPlaying("recieving_pass")) {
				} else {
					playRestAnimation();
					state=Player_State.CONTROLLING;
				}
				break;
				
				
			default:
				break;
		}
		
		
		// This runs after the switch for every state. timeToBeSelectable keeps counting down, and
		// the flag is true for as long as it stays non-negative.
		timeToBeSelectable-=Time.deltaTime;
		if (timeToBeSelectable<0) {
			temporallyUnselectable=false;
		} else {
			temporallyUnselectable=true;			
		}
		
		// Heights outside [0.1, 0.23] are snapped to 0.22, so the player stays at pitch level
		// whatever the movement above did.
		if (gameObject.transform.position.y <0.1f || gameObject.transform.position.y >0.23f) {
			gameObject.transform.position=new Vector3(gameObject.transform.position.x,
			                                          0.22f,
			                                          gameObject.transform.position.z);
		}
	}
	
	/// <summary>
	/// Only the player team takes the ball on first contact. It is not taken during a tackle clip
	/// or while receiving a pass. Taking it makes the player the owner, puts it in CONTROLLING and
	/// clears the snatch input.
	/// </summary>
	void OnCollisionEnter(Collision coll) {
		
		if (coll.collider.transform.gameObject.tag=="Ball") {

			
			if (gameObject.tag=="PlayerTeam1") { // Only Pricesseing Player Team 1
				if (GetComponent<Animation>().IsPlaying("tackle")) {
					return;
				}
				
				if (state==Player_State.RECIEVING_PASS) {
					return;
				}
				
				
				sphere.owner=gameObject;
				unSelectableWhilePassing=false;
				state=Player_State.CONTROLLING;
				ControllerScript.playerForceSnatchEnabled=false;
				
			}
		}
		
	}
	
	
	/// <summary>
	/// While selectable, a player touching the ball takes ownership when the ball sits below 0.35
	/// in the player's local height and no keeper holds it. During TACKLE, the ball is also pushed
	/// one unit forward per frame.
	/// </summary>
	void OnCollisionStay(Collision coll) {
		
		if (coll.collider.transform.gameObject.tag=="Ball") {

			if (!(gameObject.GetComponent<Player_Script>().temporallyUnselectable )) {
				if (state==Player_State.TACKLE) {
					sphere.transform.position+=transform.forward;
				}
				if (transform.InverseTransformPoint(sphere.gameObject.transform.position).y<0.35f && !sphere.isGoalKeeperHoldingBall) {
					// coll.rigidbody is the ball's body here, so its rotation is reset when the
					// ball is taken.
					coll.rigidbody.rotation=Quaternion.identity;
					
					GameObject ballObject=coll.collider.transform.gameObject;
					ballObject.GetComponent<Sphere>().owner=gameObject;
					
					if (gameObject.tag=="OponentTeam") {// Check if i can change to another player
						state=Player_State.OPONENT_ATTACK;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns to the spawn point from Start, not to initialPosition, and faces the ball.
	/// </summary>
	public void movePlayerToInitialPosition() {
		transform.position=resetPosition;
		transform.LookAt(sphere.gameObject.transform);
	}
	
	void OnGUI () {

		// OnGUI can run more than once per frame, so the drain applies once for each GUI event
		// while this player owns the ball.
		if (sphere.owner==gameObject) {
			stamina-=1.5f*Time.deltaTime;
		}
	}
	
	
	/// <summary>
	/// Turns toward inGame.center and runs at 3 units per second, scaled by stamina and Speed. It
	/// starts the tackle clip once the center is less than 0.5 units ahead.
	/// </summary>
	void runTowardsCenter() {
		Vector3 relativeCenterPosition = transform.InverseTransformPoint(inGame.center.position);
		inputSteer=relativeCenterPosition.x/relativeCenterPosition.magnitude;
		transform.Rotate(0,inputSteer*20,0);
		playRunningAnimation();

		
		float STAMINA_FACTOR = Mathf.Clamp(stamina/STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
		transform.position+= transform.forward*3*Time.deltaTime*STAMINA_FACTOR* Speed;
		if (relativeCenterPosition.z < 0.5f && relativeCenterPosition.z >=0) {
			GetComponent<Animation>().Play("tackle"); 
		}
	}
	
	
	/// <summary>
	/// Looks up the team by tag on every call and returns false at the first other player in the
	/// given state.
	/// </summary>
	bool noOtherPlayerIntheTeamHasState(Player_State state, GameObject currentGameObject) {
		Debug.Log("noOtherPlayerIntheTeamHasState "+currentGameObject.name+"  "+state);
		GameObject [] players = GameObject.FindGameObjectsWithTag(currentGameObject.tag);
		
		foreach (GameObject player in players) {
			if (player!=null && player!=currentGameObject && 
			    player.GetComponent<Player_Script>().state==state
			    ) {
				return false;
			}
		}
		return true;
	}
	
	
	// ------------- animation
	private void playRestAnimation() {
		// A rest clip that is already playing is left alone, so it is not restarted every frame.
		if (GetComponent<Animation>().IsPlaying("rest_offensive")
		    || (GetComponent<Animation>().IsPlaying("rest"))) {
			return;
		}
		
		
		// By the time this runs, neither rest clip is playing, so the inner checks fail: a roll of
		// 0 plays rest_offensive and a roll of 1 plays rest.
		if (Random.Range(0,2)==0) {
			if (GetComponent<Animation>().IsPlaying("rest")) {
				GetComponent<Animation>().Play("rest");
			} else {
				GetComponent<Animation>().Play("rest_offensive");
			}
		} else {
			if (GetComponent<Animation>().IsPlaying("rest_offensive")) {
				GetComponent<Animation>().Play("rest_offensive");
			} else {
				GetComponent<Animation>().Play("rest");
			}
		}
		
	}
	
	private void playRunningAnimation() {
		// Only starts running when it is not already playing, so the clip is not restarted every
		// frame.
		if (!GetComponent<Animation>().IsPlaying("running")) {
			GetComponent<Animation>().Play("running");
			return;
		} else {
			return;
		}
	}
	// ------------- end animation
}
