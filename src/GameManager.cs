/*
 * Runs one stage: Start fits the camera, counts Star-tagged objects, reads chapter and stage from
 * the scene name and spawns the ball at StartPoint. die and clear show the banner and open their
 * panel after 1.5 seconds. clear also saves progress under SaveChapter and SaveStage, which the
 * stage select screen reads back.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour 
{
	public GameObject UI_Clear;
	public GameObject UI_AllClear;
	public GameObject UI_Die;
	public GameObject UI_Pause;
	public GameObject sn_clear;
	public GameObject sn_die;
	public GameObject Ball;
	public Camera MainCamera;

	public static GameManager manager;
	public bool ready = true;
	public bool end = false;
	public bool door = false;
	public bool keyboard = false;
	public int StarNum;

	GameObject StartPoint;
	int Chapter_Num;
	int Stage_Num;
	public int[] EndStage;
	public int EndChapter;

	/// <summary>
	/// Static input flag: false while paused, true after Start or Resume.
	/// </summary>
	public static bool touch_;

	float ScreenRate;

	void Start () 
	{
		if(AdmobScript.bannerView != null)
		{
			AdmobScript.bannerView.Hide();
		}

		touch_ = true;

		MainCamera = GameObject.Find("Main Camera").camera;
		
		ScreenRate = (float)Screen.height/(float)Screen.width;

		// Above a 1.5 height-to-width ratio the half-height grows so the visible width matches a
		// 1.5 screen; a ratio of 1.78 gives 1.78/1.5*5 ≈ 5.93.
		if(ScreenRate > 1.5)
		{
			MainCamera.orthographicSize = ScreenRate/1.5f*5f;
		}

		manager = this;

		GameObject[] Stars = GameObject.FindGameObjectsWithTag("Star");
		StarNum = Stars.Length;

		// A scene named stage_2-5 gives Chapter_Num 2 and Stage_Num 5; the chapter number is the
		// zero-based index into EndStage.
		string Level = Application.loadedLevelName;
		Level = Level.Replace("stage_", string.Empty);
		string[] word = Level.Split('-');

		Chapter_Num = System.Convert.ToInt32(word[0]);
		Stage_Num = System.Convert.ToInt32(word[1]);

		StartPoint = GameObject.Find("StartPoint");

		Instantiate(Ball,StartPoint.transform.position,Quaternion.identity);

		StartPoint.SetActive(false);
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape pauses only while neither the die nor the clear panel is up; otherwise it
			// leaves the stage.
			if(!UI_Die.activeSelf && !UI_Clear.activeSelf)
			{
				Time.timeScale = 0;
				touch_ = false;
				UI_Pause.SetActive(true);
				if(AdmobScript.bannerView != null)
				{
					AdmobScript.bannerView.Hide();
				}
			}
			else
			{
				Exit();
			}
		}
	}

	void die()
	{
		if(AdmobScript.bannerView != null)
		{
			AdmobScript.bannerView.Show();
		}

		StartCoroutine("DieUICall");
		Instantiate(sn_die);
	}

	void Resume()
	{
		if(AdmobScript.bannerView != null)
		{
			AdmobScript.bannerView.Hide();
		}

		UI_Pause.SetActive(false);

		Time.timeScale = 1f;
		touch_ = true;
	}

	void Exit()
	{
		// timeScale is global and survives scene loads, so it is reset before leaving.
		Time.timeScale = 1f;
		Application.LoadLevel("Stage_Select");
	}

	void clear()
	{
		if(AdmobScript.bannerView != null)
		{
			AdmobScript.bannerView.Show();
		}

		Debug.Log(Chapter_Num);

		Instantiate(sn_clear);

		// The last stage of the last chapter shows the all-clear panel; the last stage of any
		// other chapter unlocks the next chapter and resets SaveStage.
		if(EndStage[Chapter_Num] == Stage_Num && EndChapter == Chapter_Num +1)
		{
			PlayerPrefs.SetInt("SaveStage", 0);
			if(PlayerPrefs.GetInt("SaveChapter") <= Chapter_Num)
			{
				PlayerPrefs.SetInt("SaveChapter",Chapter_Num+1);
			}

			StartCoroutine("AllClearUICall");
		}
		else if(EndStage[Chapter_Num] == Stage_Num)
		{
			PlayerPrefs.SetInt("SaveStage", 0);
			if(PlayerPrefs.GetInt("SaveChapter") <= Chapter_Num)
			{
				PlayerPrefs.SetInt("SaveChapter",Chapter_Num+1);
			}

			StartCoroutine("ClearUICall");
		}
		else
		{
			// Mid-chapter, SaveStage only rises, and only while SaveChapter is this chapter:
			// clearing 0-3 with SaveStage 2 stores 3.
			if(PlayerPrefs.GetInt("SaveChapter") == Chapter_Num)
			{
				if(PlayerPrefs.GetInt("SaveStage") < Stage_Num)
				{
					PlayerPrefs.SetInt("SaveStage", Stage_Num);
				}
			}

			StartCoroutine("ClearUICall");
		}
	}

	IEnumerator ClearUICall()
	{
		yield return new WaitForSeconds(1.5f);
		UI_Clear.SetActive(true);
	}
	
	IEnumerator AllClearUICall()
	{

		yield return new WaitForSeconds(1.5f);
		UI_AllClear.SetActive(true);
	}

	IEnumerator DieUICall()
	{
		yield return new WaitForSeconds(1.5f);
		UI_Die.SetActive(true);
	}

	void Restart()
	{
		Application.LoadLevel(Application.loadedLevelName);
	}

	void NextStage()
	{

		// At a chapter's last stage, e.g. EndStage[0] of 10 on stage_0-10, this loads stage_1-1.
		if(EndStage[Chapter_Num] == Stage_Num)
		{
			Application.LoadLevel("stage_" + (Chapter_Num+1) + "-1");
		}
		else
		{
			Application.LoadLevel("stage_" + Chapter_Num + "-" + (Stage_Num+1).ToString());
		}
	}
}
