using System.Collections;
using UnityEngine;

public class BreakableGreen : Breakable
{
    public const string barkOnDie = "BARK_GREEN_AGAIN_SHEOL";
    public const string soundOnDie = "GREEN_VANISH";
    public ParticleSystem teleportParticles;
    public SkinnedMeshRenderer greenMesh;
    public GameObject hideBeforeTeleport;
    public float m_killTimer;
    public bool m_killedByTouch;
    public Coroutine _spawnRoutine;

    public override void OnHitBomb(Vector3 direction, int damage)
    {
        if (CharacterTracker.Instance?.Leader is CharacterBase character)
        {
            character.Damage.Telefrag(this);
            m_killedByTouch = true;
            m_killTimer = character.CharacterUpdate.actorTeleportTime;
            EndTeleport();
            base.OnHit(transform.position, 40);
        }
    }

    public override void DieFX()
    {
        //Override hard shatter
    }

    public override void DieSFX()
    {
        //Override hard shatter
    }

    public override void Setup()
    {
        base.Setup();
        _spawnRoutine = StartCoroutine(SpawnRoutine());
    }

    public override void OnUpdate(float deltaTime)
    {
        if (m_killTimer > 0f) m_killTimer -= deltaTime;
    }

    public void Spawn()
    {
    }

    // The green teleports in: its parts stay hidden while the teleport particles play for the
    // leader's actor teleport time, then the teleport ends and they show.
    public IEnumerator SpawnRoutine()
    {
        if (hideBeforeTeleport != null) hideBeforeTeleport.SetActive(false);
        if (teleportParticles != null) teleportParticles.Play();
        float teleportTime = CharacterTracker.Instance?.Leader is CharacterBase character ? character.CharacterUpdate.actorTeleportTime : 0f;
        yield return new WaitForSeconds(teleportTime);
        EndTeleport();
    }

    // The teleport that killed this one is over: its particles stop and the hidden parts show.
    public void EndTeleport()
    {
        if (teleportParticles != null) teleportParticles.Stop();
        if (hideBeforeTeleport != null) hideBeforeTeleport.SetActive(true);
    }


    public override void Die(DamageSource damageSource = DamageSource.Unknown)
    {
        _health = 0;
        _isDead = true;
        if (m_killedByTouch == false) ReflectionManager.Instance.NotifyOfDeath(this);
        if (telefragged == false) DieFX();

        DieSFX();
        ManagedColliderEnable(enable: false);
        StartCoroutine(DestructionRoutine());
    }
}
