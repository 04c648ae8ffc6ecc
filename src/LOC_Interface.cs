/*
 * Names of the input bindings shown in localized button prompts.
 */
public static class LOC_Interface
{
	public const string _BINDING_LTAB = "<LTAB>";
	public const string _BINDING_RTAB = "<RTAB>";
}
