using UnityEngine;

public class MenuScreenTitle : MenuScreen
{
	public GameObject levelRushButton;
	public GameObject continueGameButton;
	public GameObject newGameButton;
	public GameObject quitButton;
	public string titleMusic;
	public string jingleID;
	public TorvaBexLocalizedText time;

	public override void OnSetVisible(bool animate)
	{
#if UNITY_WEBGL
			Cursor.visible = false;
#endif
			ItemController.Instance.ShouldSaveData = false;
		
	}
}
