/*
 * Accumulates shake progress from the accelerometer. When progress reaches 1, it calls the
 * subclass's OnShakeComplete and starts over.
 */
using UnityEngine;

public abstract class ShakeBehaviour : MonoBehaviour {

	public float angle = 5;
	public float speed = 0.1f;
	public float frequenzy = 0.1f;
	
	private Vector3 orientation;

	private float progress;
	private float accelerometerReadTimer;

	private float angleAcceleration;
	private float angleOrientation;

	void Start(){
		Reset ();		
	}

	public void Reset(){
		progress = 0;
		accelerometerReadTimer = 0;
		orientation = Input.acceleration;
	}

	void Update () {	
		accelerometerReadTimer += Time.deltaTime;
		// Readings are sampled every frequenzy seconds. A sample adds speed × deltaTime only when
		// its tilt angle differs from the last accepted reading by at least angle degrees.
		if (accelerometerReadTimer >= frequenzy) {

			angleOrientation = Mathf.Atan2 (orientation.y, orientation.x) * Mathf.Rad2Deg + 180f;
			angleAcceleration = Mathf.Atan2 (Input.acceleration.y, Input.acceleration.x) * Mathf.Rad2Deg + 180f;

			if(Mathf.Abs(angleOrientation - angleAcceleration) >= angle){
				progress += speed * Time.deltaTime;
				orientation = Input.acceleration;
				if(progress >= 1){
					OnShakeComplete ();
					Reset ();
				}
			} 
			
			accelerometerReadTimer = 0;
		}
	}

	public abstract void OnShakeComplete ();

}
