using UnityEngine;

// No ad network is here: the state the ads would follow is only logged.
public class AdController : MonoBehaviour
{
	public void ChangeState ()
	{
		Debug.Log ("ads: " + AdConstants.currentState);
	}
}
