/*
 * Tutorial progress: each step the story completes (mission, the three colour disks, boss, finale)
 * is marked done in the player prefs, and the boss tutorial can be armed to show next time.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public static Tutorial Instance;

    public void Awake()
    {
        Instance = this;
    }

    static void Mark(string step)
    {
        PlayerPrefs.SetInt("Tutorial_" + step, 1);
        PlayerPrefs.Save();
    }

    public void Done_Story_Tutorial_Mission() => Mark("Story_Mission");
    public void Red_Mission_Complete_Tutorial_Disk() => Mark("Red_Disk");
    public void Yellow_Mission_Complete_Tutorial_Disk() => Mark("Yellow_Disk");
    public void Purple_Mission_Complete_Tutorial_Disk() => Mark("Purple_Disk");
    public void Done_Story_Tutorial_Boss() => Mark("Story_Boss");
    public void Arm_Tutorial_Boss() => Mark("Boss_Armed");
    public void Done_Story_Tutorial_Finale() => Mark("Story_Finale");
}
