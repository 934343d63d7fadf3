/*
 * Moves StartObj at constant speed to where TargetObj was at Start, then rewinds and repeats,
 * beginning after the given delay.
 */
using UnityEngine;

public class ObjMoveLoop : MonoBehaviour 
{
	public GameObject StartObj;
	public GameObject TargetObj;
	public float speed;
	public float delay;

	void Start () 
	{
		 iTween.MoveTo(StartObj, iTween.Hash("position", TargetObj.transform.position, "speed", speed, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "delay", delay));
	}
	
	void Update () 
	{
	
	}
}
