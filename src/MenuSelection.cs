using UnityEngine;

public class MenuSelection : MonoBehaviour {

	/// <summary>
	/// Starts the level whose scene name is option ("001", "002"...) when it is no higher than
	/// MaxLevel. A locked level does nothing.
	/// </summary>
	public void Clicked (string option) {

		// A fresh save opens level 1, and saving it lets GameState unlock the next one.
		if (!PlayerPrefs.HasKey ("MaxLevel")) {
			PlayerPrefs.SetString ("MaxLevel", "001");
		}

		int maxLvl, lvl;
		int.TryParse (PlayerPrefs.GetString ("MaxLevel"), out maxLvl);
		if (int.TryParse (option, out lvl) && lvl <= maxLvl) {
			PlayerPrefs.SetString ("CurrentLvl", option);
			PlayerPrefs.Save ();
			Application.LoadLevel (option);
		}
	}
}
