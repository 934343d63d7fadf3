/*
 * Keeps the level and game manager objects disabled until the first click, so Start on their
 * scripts runs only after that click.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public GameObject Level;
	public GameObject GameManager;
	public GameObject Tuto;
	public GameObject TutoLabel;

	void Start ()
	{
		GameManager.SetActive(false);
		Level.SetActive(false);
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			GameManager.SetActive(true);
			Level.SetActive(true);
			Tuto.SetActive(false);
		}
	}
}
