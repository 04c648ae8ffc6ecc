/*
 * Moves the player to a spawn point chosen by its ID string and grants that point's cards after
 * the move. TeleportToID searches the scene's active points and uses the first match; if none
 * matches, it does nothing. A point with an empty ID or START returns before moving the player or
 * granting any cards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerTeleport : MonoBehaviour 
{ 
     [Tooltip("Use ID 'START' to spawn here on start")]
     public string id;

     public const float PRESERVE_VELOCITY_SPEED = 3f;
     public PlayerCardData[] grantCardsOnTeleport = new PlayerCardData[0];

     public void Teleport(bool preservePlayerVelocity = false)
     {
          if (id == "")
               return;
          if (id == "START")
          {
               return;
          }

          Vector3 newVelocity = Vector3.zero;
          // Downward speed is kept only when the player falls faster than 3 units per second. A y
          // velocity of -5 is restored after the move, while -2 leaves whatever velocity Teleport
          // set.
          if (preservePlayerVelocity && RM.drifter.rb.velocity.y < -PRESERVE_VELOCITY_SPEED)
               newVelocity = RM.drifter.rb.velocity;

          RM.drifter.Teleport(transform.position, transform.rotation);
          if (newVelocity != Vector3.zero)
               RM.drifter.rb.velocity = newVelocity;

          for (int i = 0; i < grantCardsOnTeleport.Length; i++)
          {
               PlayerCardData.GrantCard(grantCardsOnTeleport[i]);
          }
     }

     public static void TeleportToID(string newId, bool preservePlayerVelocity = false)
     {
          PlayerTeleport[] teleports = FindObjectsOfType<PlayerTeleport>();
          for (int i  = 0; i < teleports.Length; i++)
          {
               if (teleports[i].id == newId)
               {
                    teleports[i].Teleport(preservePlayerVelocity);
                    break;
               }
          }
     }

     public static string GetCurrentTeleportIDs()
     {
          PlayerTeleport[] teleports = FindObjectsOfType<PlayerTeleport>();
          if (teleports.Length > 0)
          {
               string spawnIDStr = "";
               for (int i = 0; i < teleports.Length; i++)
               {
                    spawnIDStr += "\nSpawn present:" + teleports[i].id;
               }
               return spawnIDStr;
          }
          return "";
     }

     public void OnDrawGizmos()
     {
     }

     /// <summary>
     /// Normalizes IDs so lookups match, for example "boss room" becomes "BOSS_ROOM", but only
     /// while GameDataRuntime.Instance exists.
     /// </summary>
     public void OnValidate()
     {
          if (GameDataRuntime.Instance)
               id = id.ToUpper().Replace(' ', '_');
     }
}
