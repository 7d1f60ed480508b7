using UnityEngine;

/// <summary>
/// Counts deliveries and busts in PlayerPrefs and reports the achievements' progress.
/// </summary>
public static class AchivementManager {

	static string[] Achievements = { "Deliveries_10", "Deliveries_50", "Busted_1" };
	static int[] Goals = { 10, 50, 1 };

	public static void DeliverPizza()
	{
		PlayerPrefs.SetInt("Achievement_Deliveries", PlayerPrefs.GetInt("Achievement_Deliveries") + 1);
	}

	public static void Busted()
	{
		PlayerPrefs.SetInt("Achievement_Busted", PlayerPrefs.GetInt("Achievement_Busted") + 1);
		SaveProgress();
	}

	/// <summary>
	/// Saves the counts, then reports each achievement as a percentage; a refused report leaves
	/// the counts as they are, to be reported again next time.
	/// </summary>
	public static void SaveProgress()
	{
		PlayerPrefs.Save();
		int[] counts = { PlayerPrefs.GetInt("Achievement_Deliveries"), PlayerPrefs.GetInt("Achievement_Deliveries"), PlayerPrefs.GetInt("Achievement_Busted") };
		for (int i = 0; i < Achievements.Length; i++)
		{
			string id = Achievements[i];
			Social.ReportProgress(id, Mathf.Clamp(counts[i] * 100f / Goals[i], 0, 100), success => {
				if (!success)
					Debug.Log("Achievement " + id + " not reported");
			});
		}
	}
}
