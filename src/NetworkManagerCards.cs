/*
 * Spawns the shared card-game items of a stage: the extraction item that ends an encounter.
 */
using UnityEngine;

/// <summary>
/// The instance getter builds a bare NetworkManagerCards object whenever _instance is null. That
/// object has no prefab and no extraction point, so SpawnExtractionItem on it makes an empty object
/// at its own position.
/// </summary>
public class NetworkManagerCards : MonoBehaviour
{
    public static NetworkManagerCards _instance;
    public GameObject extractionItemPrefab;
    public Transform extractionPoint;
    public GameObject _extractionItem;

    public static NetworkManagerCards instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("NetworkManagerCards").AddComponent<NetworkManagerCards>();
            }
            return _instance;
        }
    }

    public GameObject SpawnExtractionItem()
    {
        Vector3 at = extractionPoint != null ? extractionPoint.position : transform.position;
        _extractionItem = extractionItemPrefab != null ? Instantiate(extractionItemPrefab, at, Quaternion.identity) : new GameObject("ExtractionItem");
        // The empty-object branch places nothing itself, so the position is set here for both
        // branches.
        _extractionItem.transform.position = at;
        return _extractionItem;
    }
}
