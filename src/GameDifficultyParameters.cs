using UnityEngine;

public class GameDifficultyParameters
{
	
	public static bool OwnPlayGetBall = true;
	//the distance between the team players and the ball to play a pass 
	public static float minDistanceFromBall = 4.0f;
	
	//at start the opponent stole the ball after 6 seconds
	public static bool oppenentPlayerWaitingToStoleBall = true;
	public static float waitingTimeToStealBall = 6.0f;
}
