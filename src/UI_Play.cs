/*
 * Holds references to the clear, die and pause panels; it has no behavior.
 */
using UnityEngine;

public class UI_Play : MonoBehaviour 
{
	public GameObject UI_Clear;
	public GameObject UI_Die;
	public GameObject UI_Pause;

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
