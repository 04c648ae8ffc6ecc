/*
 * A rigidbody bomb is launched with a single impulse and counts down its lifetime every frame.
 * When the countdown ends, it waits briefly and then runs ProjectileBase.Explode at its current
 * position, targeting both damageables and the player. OnSpawn must run first, because Update
 * starts an explosion only while _isAlive is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileBomb : MonoBehaviour
{
    public float _startSpeed;
    public float _lifetime;
    public int _explosionDamage;
    public float _explosionRadius;
    public LayerMask _explosionLayerMask;
    public Rigidbody _r;

    public float _lifetimeTimer;  
    public bool _isAlive;
    public Coroutine _explosionCoroutine;
    public RaycastHit[] _sphereCastHits;

    /// <summary>
    /// The rigidbody position and the timer are reset here, and _isAlive is set, so a pooled bomb
    /// counts down again from zero.
    /// </summary>
    public void OnSpawn(Vector3 origin, Vector3 forward) {
        _r.position = origin;
        _lifetimeTimer = 0;
        _isAlive = true;
    }

    public void OnDespawn() {
        if (_explosionCoroutine != null)
            StopCoroutine(_explosionCoroutine);
    }

    /// <summary>
    /// The impulse adds to whatever velocity the rigidbody already has and does not replace it.
    /// </summary>
    public void Fire(Vector3 forward) {
        _r.AddForce(forward * _startSpeed, ForceMode.Impulse);
    }

    public IEnumerator OnExplode() {
        // The explosion happens 0.02 seconds after the countdown ends, not on the same frame.
        yield return new WaitForSeconds(0.02f);
        ProjectileBase.Explode(null, transform.position, _explosionRadius, _explosionDamage, _explosionLayerMask, ProjectileBase.DamageTarget.DamageableAndPlayer, gameObject);

        if (_explosionCoroutine != null)
            StopCoroutine(_explosionCoroutine);
    }

    public void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.layer == Layers.player || collision.gameObject.layer == Layers.playerReceive) {
            PlayerInput.instance.FreefallToGrounded();
            PlayerInput.instance.player.controller.characterController.Move(_r.velocity * Time.fixedDeltaTime);
            // Setting the timer to the full lifetime makes the next Update start the explosion,
            // provided the bomb is still alive.
            _lifetimeTimer = _lifetime;
        }
    }

    public void Update() {
        var dt = Time.deltaTime;

        _lifetimeTimer += dt;
        if (_isAlive && _lifetimeTimer >= _lifetime) {
            // This flag is cleared before the coroutine starts because the timer keeps growing
            // past the lifetime. Without it, every later frame would start another explosion.
            _isAlive = false;
            
            _explosionCoroutine = StartCoroutine(OnExplode());
        }
    }
}
