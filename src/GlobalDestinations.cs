/*
 * The named destinations of the world the party can be sent to.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalDestinations : MonoBehaviour
{
    public static GlobalDestinations instance;
    public List<GlobalDestination> destinations = new List<GlobalDestination>();

    public void Awake() { instance = this; }

    public GlobalDestination GetDestinationByID(string id) => destinations.Find(d => d != null && d.id == id);
}
