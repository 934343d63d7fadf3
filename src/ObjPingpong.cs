/*
 * Moves StartObj at constant speed to TargetObj's starting position and back again endlessly,
 * beginning after the given delay.
 */
using UnityEngine;

public class ObjPingpong : MonoBehaviour 
{
	public GameObject StartObj;
	public GameObject TargetObj;
	public float speed;
	public float delay;

	void Start ()
	{
		iTween.MoveTo(StartObj, iTween.Hash("position", TargetObj.transform.position, "speed", speed, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "delay", delay));
	}

	void Update () 
	{
	
	}
}
