/*
 * The player in the level: its one live instance, its body renderer and collider, health, the
 * curses it carries and the card pickups it has collected.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Player : MonoBehaviour
{
    public enum CurseType { Ant, Reaper }
    public enum BodyPartAlt { None, TargetPoint }

    public static Player _instance;
    public static Player instance { get { if (_instance == null) _instance = FindObjectOfType<Player>(); return _instance; } }

    public Renderer _renderer;
    public Collider collider;
    public float health = 100f;
    public Vector3 moveDirection;
    public List<CurseType> curses = new List<CurseType>();
    public List<string> collectedCards = new List<string>();

    public void Awake()
    {
        _instance = this;
        if (collider == null) collider = GetComponent<Collider>();
    }

    // The mission in progress in the campaign being played, 0 before any.
    public int CurrentMissionId
    {
        get
        {
            int c = PlayerPrefs.GetInt("CAMPAIGN", -1);
            PlayerSaveData save = GameDataManager.saveData;
            return save != null && c >= 0 && c < save.mission.Length ? save.mission[c] : 0;
        }
    }

    public bool IsDead() => health <= 0f;
    public Vector3 GetPosition() => transform.position;
    public Vector3 GetMoveDirection() => moveDirection;
    public void AddCurse(CurseType curse) { if (!curses.Contains(curse)) curses.Add(curse); }
    public bool HasCurse(CurseType curse) => curses.Contains(curse);
    public bool HasCollectedCard(string spawnID) => collectedCards.Contains(spawnID);
    // The heading the player faces, in degrees about the up axis.
    public float GetAimAngle() => Mathf.Atan2(transform.forward.x, transform.forward.z) * Mathf.Rad2Deg;

    public Animator anim;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        LocalPlayer.player = gameObject;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        
    }
}
