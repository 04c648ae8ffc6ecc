/*
 * Scene singleton with the HUD's shared colours.
 */
using TMPro;
using UnityEngine;

public class Database_Colors : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this static, so with several copies in a scene the last one to wake is
    /// the one others read.
    /// </summary>
    public static Database_Colors instance;

    public VertexGradient demonCounter = new VertexGradient(Color.white);
    public Color indicatorBright = Color.white;
    public Color exhausted = new Color(0.3f, 0.3f, 0.3f, 1f);
    public Color noRed = Color.white;

    public void Awake()
    {
        instance = this;
    }
}
