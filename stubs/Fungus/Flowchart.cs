// Stand-in for Fungus.Flowchart (Fungus library): the game only broadcasts messages; no flowchart blocks are loaded, so none answers.
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        /// <summary>Sends a message to every flowchart's "Message Received" blocks; the stand-in has no blocks to run.</summary>
        public static void BroadcastFungusMessage(string messageName)
        {
        }
    }
}
