/*
 * FMOD event paths the code plays by name.
 */
public static class FMODConstants
{
    public struct EventReference
    {
        public string path;
    }

    public static readonly EventReference SFX_HubCameraSwitch = new EventReference { path = "event:/UI/HubCameraSwitch" };
}
