/*
 * Holds app-wide state in a lazily created singleton. The constructor loads level data, the
 * profile, sound volumes and localisation, and the first access to instance then calls resize,
 * which derives the usable screen area, a scale factor and that area in world units.
 */
using UnityEngine;
using MLB.IO.Manager;

public class MApplication {
	
	static MApplication _instance;
	public int currentLevel = 0;
	LevelsInfo levelsInfo;
	public BaseProfile profile;
	public Rect viewArea;
	public Rect worldViewArea;
	public float appWidth;
	public float appHeight;
	public float globalTimer;
	public bool hasBanner = false;
    public bool useStars = true;
	public float scaleFactor = 1;
	public string nextScene = "Menu";

	static bool GetBannerFromFile()
	{
		try
		{
			string path = "banner";
			TextAsset txt_lg = Resources.Load(path) as TextAsset;
			return bool.Parse(txt_lg.text);
		}
		catch
		{
			Debug.LogError("Banner file not found");
			return false;
		}
	}

	
	MApplication () 
	{
		hasBanner = AMConfigsParser.AMBuildParamsInside.hasBanner;
		
		levelsInfo = new LevelsInfo("xml/levels");
		profile = new BaseProfile();
		MSound.volume = profile.soundVolume;
		MMusic.volume = profile.musicVolume;
		
		Localization.setDictionary("xml/localisation");
		
		Localization.setLanguage("language");
		                                
		// keep the screen awake
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}	
	
public LevelInfo currentLevelInfo {	
	get {
		// Returns null for any index outside the loaded level list, negatives included.
		if(currentLevel >= 0 && currentLevel < levelsInfo.levels.Count){
			return levelsInfo.levels[currentLevel];
		} else return null;
	}
}
	
public static MApplication instance {
	get {
		if(_instance == null){
			_instance = new MApplication();
			_instance.resize();
		}	
		return _instance;
	}
}

public void resize(){
	
	if(hasBanner) MBanner.resize();
	// viewArea starts at y equal to the banner height, so the banner's strip is cut from the
	// bottom of the screen.
	viewArea.Set(0,hasBanner ? MBanner.height : 0,Screen.width,Screen.height - (hasBanner ? MBanner.height : 0));

	Debug.Log(MBanner.height+"ojojojoj");
	
	if(Screen.width > Screen.height){
		appWidth = 1280;
		appHeight = 720;
	}else{
		appWidth = 720;
		appHeight = 1280;
	}
	
	// The larger ratio wins. For example, a 1920 by 1080 screen with no banner gives max(1.5, 1.5)
	// = 1.5.
	scaleFactor = Mathf.Max( viewArea.width / appWidth , viewArea.height / appHeight );
	
	// Sets the camera's half-height to 0.005 of the reference height, which is 3.6 world units in
	// landscape.
	Camera.main.orthographicSize = 0.005f*instance.appHeight;
	
	var bl = Camera.main.ScreenToWorldPoint(new Vector3(viewArea.x,viewArea.y,0));
	var tr = Camera.main.ScreenToWorldPoint(new Vector3(viewArea.xMax, viewArea.yMax, 0));
	
	worldViewArea.Set(bl.x,bl.y,tr.x-bl.x,tr.y-bl.y);                       
}

public bool pause {
	get {
		return Time.timeScale == 0;
	}
	set {
		Time.timeScale = value ? 0 : 1;
	}
}

public float showInterval { get { return 60; } }
}
