/*
 * Each LateUpdate forces a fixed world rotation, overriding earlier per-frame rotation changes.
 */
using UnityEngine;

public class Sombra_Script : MonoBehaviour {

	public Vector3 prueba;

	void Start () {
	
	}

	void LateUpdate () {
		transform.rotation = Quaternion.Euler(-90,0,0);	
	}
        
}
