/*
 * Swings Child around this object as a pivot; each click moves the pivot to the click point and
 * reverses the direction.
 */
using UnityEngine;

public class SpinScript : MonoBehaviour
{
	float angle;
	public float RotationSpeed;
	public Camera camera;
	public GameObject Child;
	int TurnVector;
	public float dist;

	void Start ()
	{
		TurnVector = 1;
		dist = Child.transform.localPosition.y;
	}
	
	void Update () 
	{
		if(TurnVector == 1)
        {
		// Dividing by the radius keeps Child's travel speed steady: RotationSpeed 90 at dist 2
		// turns 45 degrees per second.
		angle += Time.deltaTime*(RotationSpeed/dist);
        }
        else
        {
			angle -= Time.deltaTime*(RotationSpeed/dist);
        }
		transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,angle));

		if(Input.GetMouseButtonDown(0))
		{
			Vector3 childPos = Child.transform.position;
			Debug.Log(childPos);

			Vector3 v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f);
			
			v3 = Camera.main.ScreenToWorldPoint(v3);
			transform.position = v3;
			// Restoring Child's world position keeps it in place while the pivot jumps, and dist
			// becomes the new radius.
			Child.transform.position = childPos;
			dist = Vector3.Distance(v3, childPos);
			turn();
		}
	}

	void turn()
	{
		TurnVector = TurnVector*(-1);
	}
}
