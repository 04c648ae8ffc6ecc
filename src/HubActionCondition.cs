using System;

[Serializable]
public class HubActionCondition
{
	public string variableID;

	public int value;

	// The hub variable that, while the condition holds, hides the action's actor.
	public string _invisibilityVar;
}
