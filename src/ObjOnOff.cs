/*
 * Blinks this object by toggling its renderer and collider together; each coroutine waits, then
 * starts the other, so the cycle never ends.
 */
using UnityEngine;
using System.Collections;

public class ObjOnOff : MonoBehaviour 
{
	public float OnTime;
	public float OffTime;
	public bool StartOn;

	void Start ()
	{
		if(StartOn)
		{
			gameObject.renderer.enabled = true;
			gameObject.collider.enabled = true;
			StartCoroutine("ObjOff");
		}
		else
		{
			gameObject.renderer.enabled = false;
			gameObject.collider.enabled = false;
			StartCoroutine("ObjOn");
		}
	}

	void Update () 
	{
	
	}

	/// <summary>
	/// Waits OnTime while hidden, so OnTime is the hidden span and OffTime the visible one.
	/// </summary>
	IEnumerator ObjOn()
	{
		yield return new WaitForSeconds(OnTime);
		gameObject.renderer.enabled = true;
		gameObject.collider.enabled = true;
		StartCoroutine("ObjOff");

	}
	
	IEnumerator ObjOff()
	{
		yield return new WaitForSeconds(OffTime);
		gameObject.renderer.enabled = false;
		gameObject.collider.enabled = false;
		StartCoroutine("ObjOn");
	}
}
