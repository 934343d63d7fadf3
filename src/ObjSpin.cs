/*
 * Spins this object about its local Z axis at RotationSpeed degrees per second.
 */
using UnityEngine;

public class ObjSpin : MonoBehaviour {

	float angle;
	public float RotationSpeed;

	void Start ()
	{
	}

	void Update () 
	{
		angle += Time.deltaTime*RotationSpeed;
		transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,angle));
	}
}
