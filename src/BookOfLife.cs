/*
 * Opens the book when the tracked character is within bookOpenDistance and closes it beyond
 * bookCloseDistance. Each frame it also passes the animator the open state and a running factor
 * from the current character. SetBookOpen does nothing while the book is dead or in a telefrag
 * state. Bomb hits kill it outright, and a finished telefrag turns its colliders back on.
 */
using UnityEngine;

public class BookOfLife : BaseDamageable
{
    public Animator bookAnimator;
    public float bookOpenDistance;
    public Collider _collider;
    public bool _bookIsOpen;
    public ParticleSystem _openParticles;
    public ParticleSystem _distanceIndicatorParticles;
    public float lookAtSpeed;
    public const string AUDIO_BOOKOFLIFE_OPEN = "BOOKOFLIFE_OPEN";
    public const string AUDIO_BOOKOFLIFE_CLOSE = "BOOKOFLIFE_CLOSE";
    public const string AUDIO_BOOKOFLIFE_DRONE = "BOOKOFLIFE_DRONE";
    /// <summary>
    /// Closing uses a radius 0.5 larger than opening, so the book does not flip each frame at the
    /// edge; with bookOpenDistance 3 it opens under 3 and closes only beyond 3.5.
    /// </summary>
    public float bookCloseDistance => bookOpenDistance + 0.5f;

    public void Start()
    {
        base.Start();
        _distanceIndicatorParticles.transform.localScale = GetRadiusVector3(bookOpenDistance + 0.5f) + new Vector3(0.2f, 0.2f, 0.2f); // Original + Extra Radius for particles
        _initialOffset = _collider.bounds.center - base.transform.position;
        SetupGainedReflectionLevel();
        m_dictionaryID = ActorManager.ActorDictionaryID.BookOfLife;
        // The book registers in the actor table under the BookOfLife ID only when it has no
        // dictionary entry yet.
        if (m_dictionaryEntry == null)
            ActorManager.ActorID.Add((int)m_dictionaryID, this);
    }

    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        UpdateSpiritArrowTarget();
        float distanceToCharacter = Vector3.Distance(CharacterTracker.Instance.GetTrackedPosition(), base.transform.position);
        CharacterAnimationBookOfLife component = ManagerRefs.Instance.CurrentCharacterObject.GetComponent<CharacterAnimationBookOfLife>();
        float running = component ? component.GetBookOfLifeOpenFactor() : 0f;
        bookAnimator.SetBool("IsOpen", _bookIsOpen);
        bookAnimator.SetFloat("DropSpeed", 1f);
        bookAnimator.SetFloat("AttackSpeed", 1f);
        bookAnimator.SetFloat("Running", running);
        // Between the two radii neither branch runs, so the book keeps its current state.
        if (distanceToCharacter < bookOpenDistance)
        {
            SetBookOpen(true, force: false);
        }
        else if (distanceToCharacter > bookCloseDistance)
        {
            SetBookOpen(false, force: false);
        }
    }

    public void SetBookOpen(bool open, bool force = false)
    {
        if (m_dead || m_knockoutState == KnockoutState.TelefragImpaled || m_knockoutState == KnockoutState.TelefragTap || m_knockoutState == KnockoutState.TelefragImpaling)
        {
            return;
        }

        _bookIsOpen = open;
        // Particles and sound fire only when the state changes, unless force is set. The particles
        // also need the sound player to report a successful play, and a missing sound player
        // counts as a failed play.
        if (open && (!_openParticles.isPlaying || force) && (soundPlayer?.Play(AUDIO_BOOKOFLIFE_OPEN) ?? false))
        {
            _openParticles.Play();
        }
        else if (!open && (_openParticles.isPlaying || force) && (soundPlayer?.Play(AUDIO_BOOKOFLIFE_CLOSE) ?? false))
        {
            _openParticles.Stop();
        }

        if (open)
        {
            soundPlayer?.Play(AUDIO_BOOKOFLIFE_DRONE);
        }
        else
        {
            soundPlayer?.Stop(AUDIO_BOOKOFLIFE_DRONE);
        }
    }

    public override bool OnHit(Vector3 hitPosition, int damage, DamageSource damageSource = DamageSource.Unknown)
    {
        base.OnHit(hitPosition, damage, damageSource);
        return true;
    }

    public override void OnHitBomb(Vector3 hitDirection, int damage)
    {
        Die(DamageSource.Bomb);
    }

    public override void OnTelefragEnd()
    {
        ManagedColliderEnable(enable: true);
    }

    public void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(base.transform.position, bookOpenDistance);
    }
}
