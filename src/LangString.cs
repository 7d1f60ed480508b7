/*
 * Sets this object's UI Text to the GetLevelName string for a key taken from StringID, else the
 * object's name, or the parent's name when the key is "Text". This runs on Start and on every
 * enable, and Start also adds the object to MainMenu's ListTraduction when the main camera has a
 * MainMenu.
 */
using UnityEngine;

public class LangString : MonoBehaviour {

    [SerializeField]
    private string StringID;

    void Start()
    {
		if (Camera.main.GetComponent<MainMenu> () != null) {
			Camera.main.GetComponent<MainMenu> ().ListTraduction.Add (this.gameObject);
		}
        Activate();
    }

    public void Activate()
    {
        if (StringID == string.Empty)
            StringID = gameObject.name;

        if(StringID == "Text")
            StringID = gameObject.transform.parent.name;

        string key = StringID;

        // '#' becomes towncpt + 1, so "Town#_Level2" with towncpt 0 reads "Town1_Level2".
        if(StringID.Contains("#"))
            key = StringID.Replace("#", (Camera.main.GetComponent<MainMenu>().towncpt + 1).ToString());

        GetComponent<UnityEngine.UI.Text>().text = Language.GetLevelName(key);
    }

    void OnEnable()
    {
        Activate();
    }
}
