using UnityEngine;

/// <summary>
/// On the main camera of every scene. In the "dummy" loading scene it goes on to
/// MApplication.instance.nextScene.
/// </summary>
public class Game : MonoBehaviour {
	public static Game instance;
	public GameObject back;
	public int iScene;

	void Awake () {
		instance = this;
	}

	void Start () {
		if (Application.loadedLevelName.Equals("dummy")) {
			Application.LoadLevel(MApplication.instance.nextScene);
		}
	}

	/// <summary>
	/// Opens the match-three screen through the "dummy" scene.
	/// </summary>
	public void showMacth3 () {
		MApplication.instance.nextScene = "Match3";
		Application.LoadLevel("dummy");
	}
}
