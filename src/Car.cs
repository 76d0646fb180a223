using UnityEngine;

/// <summary>
/// The player's car. The level controller calls it when time is up and when the level is complete;
/// either way the car comes to a standstill where it is.
/// </summary>
public class Car : MonoBehaviour {

	// time is up - stop the car
	public virtual void OutOfTime (){
		Rigidbody body = GetComponent<Rigidbody>();
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
	}

	// the level is complete - stop the car
	public virtual void Clear (){
		Rigidbody body = GetComponent<Rigidbody>();
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
	}
}
