using System;

[Serializable]
public struct HubActionCondition
{
	public string variableID;

	public int value;
}
