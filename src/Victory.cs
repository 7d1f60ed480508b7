/*
 * Runs the end-of-level results screen. startVictory records the delivery, saves progress, hides
 * the in-game UI and starts pointage. The coroutine shows collectables saved on earlier runs, then
 * saves this run's collectables and adds them to the player's equipment lists. It counts up mood,
 * turns and the final score with rising-pitch sounds. It stores the best score and a completion
 * flag in PlayerPrefs and persists the equipment through SaveCollectable. Finally it loads the
 * Main scene after delays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
public class Victory : MonoBehaviour {

	[SerializeField] Text timeScoreText;
	[SerializeField] Text moodScoreText;
	[SerializeField] Text finalScoreText;
	[SerializeField] GameObject nullCollect;
	[SerializeField] GameObject LabelFinalTips;
	[SerializeField] GameObject Loading;
	GameplayManager accesGameplay;
	int cpt_turn;
	int cpt_mood;
	float cpt_score;
	float finalscore;
	AsyncOperation asyncScene;


	/// <summary>
	/// accesGameplay is set before StartCoroutine because pointage reads it before its first yield.
	/// </summary>
	public void startVictory()
	{
		AchivementManager.DeliverPizza();
		accesGameplay = Camera.main.GetComponent<GameplayManager>();
		accesGameplay.UI_Ingame.SetActive(false);
		StartCoroutine(pointage());
		SoundManager.Play("Door Bell",Camera.main.gameObject);
		AchivementManager.SaveProgress();



	}

	IEnumerator pointage()
	{
		moodScoreText.text = string.Empty;
		timeScoreText.text = string.Empty;
		finalScoreText.text = string.Empty;
		LabelFinalTips.SetActive(false);

		finalScoreText.transform.localScale = new Vector3(1,1,1);
		for(int i=0;i<3;i++)
		{
			// Slots 0 to 2 already earned are shown blue with their animation off. Keys take the
			// form Town<n>_Level<m>_Collect_<i>.
			if(PlayerPrefs.GetInt("Town"+accesGameplay.accesMapGrid.Town_+"_Level"+accesGameplay.accesMapGrid.Level_+"_Collect_"+i)==1)
			{
				GameObject check = nullCollect.transform.GetChild(i).GetChild(0).gameObject;
				check.GetComponent<Animator>().enabled = false;
				check.GetComponent<Image>().color = Color.blue;
				check.gameObject.SetActive(true);
			}
		}

		yield return new WaitForSeconds(1f);

		foreach(GameObject collect in accesGameplay.accesPlayer.ListCollectable)
		{
			// The collectable's ID selects both its saved key and its child slot under
			// nullCollect, so each ID must be a valid child index there.
			PlayerPrefs.SetInt("Town"+accesGameplay.accesMapGrid.Town_+"_Level"+accesGameplay.accesMapGrid.Level_+"_Collect_"+collect.GetComponent<Collectable>().ID,1);
			nullCollect.transform.GetChild(collect.GetComponent<Collectable>().ID).GetChild(0).gameObject.SetActive(true);
			SoundManager.Play("Pop",Camera.main.gameObject);
			#region FixThis
			// The equipment type decides which player list receives the collectable's object name.
			// Any other type adds nothing.
			if(collect.GetComponent<Collectable>().typeEquip == Collectable.EnumTypeEquip.Skin)
			{
				accesGameplay.accesPlayer.Skin.Add(collect.GetComponent<Collectable>().name);
			}
			else if(collect.GetComponent<Collectable>().typeEquip == Collectable.EnumTypeEquip.Hair)
			{
				accesGameplay.accesPlayer.Hair.Add(collect.GetComponent<Collectable>().name);
			}
			else if(collect.GetComponent<Collectable>().typeEquip == Collectable.EnumTypeEquip.Shirt)
			{
				accesGameplay.accesPlayer.Shirt.Add(collect.GetComponent<Collectable>().name);
			}
			else if(collect.GetComponent<Collectable>().typeEquip == Collectable.EnumTypeEquip.Pant)
			{
				accesGameplay.accesPlayer.Pant.Add(collect.GetComponent<Collectable>().name);
			}
			else if(collect.GetComponent<Collectable>().typeEquip == Collectable.EnumTypeEquip.Hat)
			{
				accesGameplay.accesPlayer.Hat.Add(collect.GetComponent<Collectable>().name);
			}
			else if(collect.GetComponent<Collectable>().typeEquip == Collectable.EnumTypeEquip.Glass)
			{
				accesGameplay.accesPlayer.Glass.Add(collect.GetComponent<Collectable>().name);
			}
			#endregion
			yield return new WaitForSeconds(.5f);
		}

		// Pitch rises 0.01 before each tick. For example, Mood 40 shows 0, 2, … 40 over 21 ticks
		// of 0.02 s each. A negative Mood skips the loop.
		float cptPitch = 1;
		// Counts up by 2, so the exact Mood is written afterwards.
		while(cpt_mood<=accesGameplay.accesPlayer.Mood)
		{
			moodScoreText.text = cpt_mood.ToString();
			yield return new WaitForSeconds(0.02f);
			cptPitch += .01f;
			SoundManager.Play("Draw",Camera.main.gameObject,cptPitch);
			cpt_mood+=2;
		}
		moodScoreText.text = accesGameplay.accesPlayer.Mood.ToString();
		yield return new WaitForSeconds(0.5f);

		cptPitch = 1;
		// Turns count up the same way in steps of 2, and the exact Turn is written after the loop.
		while(cpt_turn<=accesGameplay.Turn)
		{
			timeScoreText.text = cpt_turn.ToString();
			yield return new WaitForSeconds(0.02f);
			cptPitch += .01f;
			SoundManager.Play("Draw",Camera.main.gameObject,cptPitch);
			cpt_turn+=2;
		}
		timeScoreText.text = accesGameplay.Turn.ToString();
		yield return new WaitForSeconds(0.5f);

		LabelFinalTips.SetActive(true);


		//Final Score:
		finalscore = 1 +((accesGameplay.accesPlayer.Mood - accesGameplay.Turn) * 0.01f);
		if(finalscore<0)
			finalscore = 0;
		
		cptPitch = 1;
		while(cpt_score <= finalscore)
		{
			finalScoreText.text = cpt_score.ToString("F2")+"$";
			yield return new WaitForSeconds(0.02f);
			cptPitch += .01f;
			SoundManager.Play("Draw",Camera.main.gameObject,cptPitch);
			cpt_score+=.02f;
			// Rounding to two decimals stops float error from building up over the 0.02 steps, so
			// the displayed value stays on the intended hundredths.
			cpt_score = Mathf.Round(cpt_score * 100.0f) / 100.0f;

		}
		finalScoreText.text = finalscore.ToString("F2")+"$";
		// A true result from MathE.ScoreColor enlarges the score text to 1.2, enables its Animator
		// and plays the medal sound.
		bool GetMedal = MathE.ScoreColor(finalscore,finalScoreText.gameObject);
		if(GetMedal)
		{
			finalScoreText.GetComponent<Animator>().enabled = true;
			finalScoreText.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
			SoundManager.Play("Got Medal",Camera.main.gameObject);
		}

		//SousOuLesScores
		//Sauvegarder meilleur score:
		float oldscore = PlayerPrefs.GetFloat("Town"+accesGameplay.accesMapGrid.Town_+"_Level"+accesGameplay.accesMapGrid.Level_+"_Score");
		if(finalscore > oldscore)
			oldscore = finalscore;
		PlayerPrefs.SetFloat("Town"+accesGameplay.accesMapGrid.Town_+"_Level"+accesGameplay.accesMapGrid.Level_+"_Score",oldscore);
		//Sauvegarde l'état final !
		if(finalscore>0)
		{
			PlayerPrefs.SetInt("Town"+accesGameplay.accesMapGrid.Town_+"_Level"+accesGameplay.accesMapGrid.Level_+"_Complete",1);
			Debug.Log("won");
		}
		else
		{
			Debug.Log("failed");

		}

		SaveCollectable();

		PlayerPrefs.Save();

		yield return new WaitForSeconds(2f);
		Loading.SetActive(true);
		// The scene loads in the background with activation held back, so the loading panel shows
		// for 2 seconds before the switch.
		asyncScene = Application.LoadLevelAsync("Main");
		asyncScene.allowSceneActivation = false;

		yield return new WaitForSeconds(2f);
		asyncScene.allowSceneActivation = true;

	}

	/// <summary>
	/// Writes each equipment list as a _Count key plus one indexed key per entry. For example, two
	/// skins give Equip_Skin_Count = 2, Equip_Skin_0 and Equip_Skin_1.
	/// </summary>
	void SaveCollectable()
	{
		PlayerPrefs.SetInt("Equip_Skin_Count",accesGameplay.accesPlayer.Skin.Count);
		for(int i=0;i<accesGameplay.accesPlayer.Skin.Count;i++)
		{
			PlayerPrefs.SetString("Equip_Skin_"+i.ToString(),accesGameplay.accesPlayer.Skin[i]);
		}

		PlayerPrefs.SetInt("Equip_Hair_Count",accesGameplay.accesPlayer.Hair.Count);
		for(int i=0;i<accesGameplay.accesPlayer.Hair.Count;i++)
		{
			PlayerPrefs.SetString("Equip_Hair_"+i.ToString(),accesGameplay.accesPlayer.Hair[i]);
		}

		PlayerPrefs.SetInt("Equip_Shirt_Count",accesGameplay.accesPlayer.Shirt.Count);
		for(int i=0;i<accesGameplay.accesPlayer.Shirt.Count;i++)
		{
			PlayerPrefs.SetString("Equip_Shirt_"+i.ToString(),accesGameplay.accesPlayer.Shirt[i]);
		}

		PlayerPrefs.SetInt("Equip_Pant_Count",accesGameplay.accesPlayer.Pant.Count);
		for(int i=0;i<accesGameplay.accesPlayer.Pant.Count;i++)
		{
			PlayerPrefs.SetString("Equip_Pant_"+i.ToString(),accesGameplay.accesPlayer.Pant[i]);
		}

		PlayerPrefs.SetInt("Equip_Hat_Count",accesGameplay.accesPlayer.Hat.Count);
		for(int i=0;i<accesGameplay.accesPlayer.Hat.Count;i++)
		{
			PlayerPrefs.SetString("Equip_Hat_"+i.ToString(),accesGameplay.accesPlayer.Hat[i]);
		}

		PlayerPrefs.SetInt("Equip_Glass_Count",accesGameplay.accesPlayer.Glass.Count);
		for(int i=0;i<accesGameplay.accesPlayer.Glass.Count;i++)
		{
			PlayerPrefs.SetString("Equip_Glass_"+i.ToString(),accesGameplay.accesPlayer.Glass[i]);
		}
		PlayerPrefs.Save();
	}


}
