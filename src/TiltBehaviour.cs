/*
 * Polls the accelerometer each frame. It calls OnTiltLeft when x is within infelicity of -1, and
 * OnTiltRight when x is within infelicity of +1.
 */
using UnityEngine;

public class TiltBehaviour : MonoBehaviour {

	public float infelicity = 0.2f;

	private Vector3 inputData;
	
	public virtual void OnTiltLeft(){
	}
	
	public virtual void OnTiltRight(){
	}

	public virtual void OnTiltUpdown(){

	}

	public virtual void Update () {	
		inputData = Input.acceleration;
		if(Mathf.Abs(-1 - inputData.x) <= infelicity){
			OnTiltLeft ();
		}
		
		if(Mathf.Abs(1 - inputData.x) <= infelicity){
			OnTiltRight ();
		}
	}
}
