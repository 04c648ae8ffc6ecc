/*
 * An effect shown on the HUD where something is struck: its transform is what weapons scale and
 * place while the strike plays, and Spawn leaves a copy at a point.
 */
using UnityEngine;

public class HUDEffect : MonoBehaviour
{
    public Transform _transformEffect;

    public GameObject Spawn(Vector3 position)
    {
        var copy = Instantiate(gameObject, position, Quaternion.identity);
        copy.SetActive(true);
        return copy;
    }
}
