using System;

[Serializable]
public struct HubActionPlaylist
{
	public HubAction[] actionPlaylist;

	public Action onComplete;

	// The action camera path shown and the pause after it, the dialogue pushed with it, and the
	// cutscene checkpoint it resumes from.
	public Global.Hub.ActionCamera actionCamera;

	public string actionCameraPathID;

	public float actionWait;

	public DialoguePush dialoguePlaylist;

	public int cutsceneCheckpoint;
}
