/*
 * A stage gate: it shows how many enemies are left before it opens, and a text.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
    public TextMesh gateTextMesh;
    public int remainingEnemies;
    public string gateText = "";

    public void DisplayRemainingEnemies(int count)
    {
        remainingEnemies = count;
    }

    public void SetGateText(string text)
    {
        gateText = text;
        if (gateTextMesh != null)
        {
            gateTextMesh.text = text;
        }
    }
}
