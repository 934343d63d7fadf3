/*
 * Stage select screen: Start clones StageBtn into 30 slot dummies. SelChapter resets visibility
 * and locks when a chapter button is pressed, and SelStage loads an unlocked stage. Locks come
 * from the SaveChapter and SaveStage values the stage scene writes, and StageAllOpen bypasses
 * them.
 */
using UnityEngine;
using System.Collections;

public class SelectStage : MonoBehaviour 
{

	public GameObject[] Chapters;
	public int[] StageVal;
	public GameObject Stages;
	public GameObject StageBtn;
	public Camera UICamera;
	public bool StageAllOpen;

	GameObject SelStageDummy;
	ArrayList StageBtnArr;

	int SelectedChapter;
	int StageSlots;
	int MaxStage;
	int SaveStage;
	int SaveChapter;

	float ScreenRate;

	void Start () 
	{
		if(AdmobScript.bannerView != null)
		{
			AdmobScript.bannerView.Hide();
		}
		
		ScreenRate = (float)Screen.height/(float)Screen.width;
		Debug.Log(ScreenRate);
		
		// Above a 1.8 height-to-width ratio the UI camera is squeezed horizontally, e.g. a ratio
		// of 2.0 gives an x scale of 0.9.
		if(ScreenRate > 1.8)
		{
			UICamera.transform.localScale = new Vector3(1.8f/ScreenRate,1,1);
		}
		else
		{
			UICamera.transform.localScale = new Vector3(1,1,1);
		}
		StageBtnArr = new ArrayList();
		StageSlots = 30;
		SelectedChapter = 1;
		// StageVal holds the stage count per chapter; slots at or past this count are hidden.
		MaxStage = StageVal[SelectedChapter - 1];
		SaveStage = PlayerPrefs.GetInt("SaveStage");
		SaveChapter = PlayerPrefs.GetInt("SaveChapter");
		SelStageDummy = Stages.transform.FindChild("SelStageDummy").gameObject;
		for(int i=0; i < StageSlots; i++)
		{
			GameObject Dummy = SelStageDummy.transform.GetChild(i).gameObject;

			GameObject Stage = Instantiate(StageBtn) as GameObject;
			Stage.transform.parent = Dummy.transform;

			// A dummy named Dummy7 yields button Stage_7 with label 7; the number comes from the
			// name, not the loop index.
			int stageNum = System.Convert.ToInt32(Dummy.name.Replace("Dummy",string.Empty));
			Stage.name = "Stage_"+stageNum;
			Stage.transform.localPosition = new Vector3(0,0,0);
			Stage.transform.localScale = new Vector3(0.7f,0.7f,1);
			Stage.transform.localRotation = Quaternion.identity;

			GameObject Label = Stage.transform.FindChild("Label").gameObject;
			Label.GetComponent<UILabel>().text = stageNum.ToString();

			GameObject Lock = Stage.transform.FindChild("Lock").gameObject;

			if(i >= MaxStage)
			{
				Stage.SetActive(false);
			}
			else
			{
				Stage.SetActive(true);
			}

			if(StageAllOpen)
			{
				Lock.SetActive(false);
			}
			else
			{
				// Chapters before SaveChapter+1 are fully open and later ones fully locked; on
				// that chapter, slot index i opens while i <= SaveStage. With SaveChapter 1 and
				// SaveStage 4, chapter 1 is open, chapter 2 opens slots 0 to 4, and chapter 3 is
				// locked.
				if(SaveChapter + 1 > SelectedChapter)
				{
					Lock.SetActive(false);
				}
				else if(SaveChapter + 1 < SelectedChapter)
				{
					Lock.SetActive(true);
				}
				else
				{
					if(i <= SaveStage)
					{
						Lock.SetActive(false);
					}
					else
					{
						Lock.SetActive(true);
					}
				}
			}
			
			StageBtnArr.Add(Stage);
		}
		// The template is hidden only after cloning, so the clones start active.
		StageBtn.SetActive(false);
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Main");
		}
	}

	void SelChapter(GameObject Btn)
	{
		// Only the last character of the button name is parsed, so chapter numbers are single
		// digits.
		int Num = int.Parse(Btn.name[Btn.name.Length-1].ToString());
		GameObject Back = Btn.transform.FindChild("Back").gameObject;

		Back.SetActive(true);

		if(SelectedChapter != Num)
		{
			GameObject SelectedBack = Chapters[SelectedChapter-1].transform.FindChild("Back").gameObject;
			SelectedBack.SetActive(false);
		}

		SelectedChapter = Num;
		SelStageDummy.SetActive(false);

		MaxStage = StageVal[SelectedChapter - 1];

		for(int i=0; i < StageSlots; i++)
		{
			GameObject Stage = (GameObject)StageBtnArr[i]; 
			GameObject Lock = Stage.transform.FindChild("Lock").gameObject;

			Lock.SetActive(false);

			if(i >= MaxStage)
			{
				Stage.SetActive(false);
			}
			else
			{
				Stage.SetActive(true);
			}

			if(StageAllOpen)
			{
				Lock.SetActive(false);
			}
			else
			{
				if(SaveChapter + 1 > SelectedChapter)
				{
					Lock.SetActive(false);
				}
				else if(SaveChapter + 1 < SelectedChapter)
				{
					Lock.SetActive(true);
				}
				else
				{
					if(i <= SaveStage)
					{
						Lock.SetActive(false);
					}
					else
					{
						Lock.SetActive(true);
					}
				}
			}
		}
		SelStageDummy.SetActive(true);
	}

	void SelStage(GameObject Btn)
	{
		GameObject Lock = Btn.transform.FindChild("Lock").gameObject;
		if(!Lock.activeSelf)
		{
			int num = System.Convert.ToInt32(Btn.name.Replace("Stage_",string.Empty));
			// Scene chapter numbers are zero-based, so chapter button 1 with Stage_4 loads
			// stage_0-4.
			Application.LoadLevel("stage_" + (SelectedChapter-1).ToString() + "-" + num.ToString());
		}
	}
}
