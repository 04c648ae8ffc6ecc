/*
 * Groups conditions under And or Or with the action state they target.
 */
using System;

[Serializable]
public class HubActionConditions
{
	public enum Operation
	{
		And = 0,
		Or = 0xA
	}

	public HubAction.ActionState goalState;

	public HubActionCondition[] conditions;

	public Operation operation;
}
