/*
 * Title screen: a click loads stage select, and Escape hides the UI camera then quits after half a
 * second.
 */
using UnityEngine;
using System.Collections;

public class Main : MonoBehaviour
{
	public GameObject UI_Camera;

	void Start ()
	{
		if(AdmobScript.bannerView != null)
		{
			AdmobScript.bannerView.Hide();
		}
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel("Stage_Select");
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			UI_Camera.SetActive(false);
			StartCoroutine("Quit");
		}
	}

	IEnumerator Quit()
	{
		yield return new WaitForSeconds(0.5f);
		Application.Quit();
	}
}
