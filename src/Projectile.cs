/*
 * Moves a shot in a straight line each frame and removes it on a ray hit or when its lifetime runs
 * out. Hits on a breakable damageable not tagged Player deal 2 damage using the player's aim
 * angle.
 */
using System.Runtime.CompilerServices;
using Unity.Mathematics;
using UnityEngine;
using static UnityEngine.ParticleSystem;

public class Projectile : MonoBehaviour {
  public Vector3 _velocity;
  public float _lifetime;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Start() {

  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnSpawn(Vector3 velocity, float _lifetime) {
    _velocity = velocity;
    this._lifetime = _lifetime;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnDespawn() {
    _lifetime = Scene.GetObjectPoolOrSpawn<Transform>(Scene._instance._explosionSmallPrefab).GetComponentInChildren<ParticleSystem>().main.duration;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Update() {
    if (_lifetime >= 0f) {

      transform.position += _velocity * TimeManager.NormalDeltaTime();
      // The shot still moves once more on the frame its lifetime is found at zero, before it is
      // removed.
      if (_lifetime == 0f) {
        Scene.RemoveTemporaryGameObject(gameObject, true);
        return;
      }

      RaycastHit hit = new RaycastHit();
      // The ray starts one unit behind along the velocity and reaches the frame's travel plus one
      // unit; for example, a speed of 20 at a 0.05 step gives a 1.05-unit ray.
      bool didHit = Physics.Raycast(transform.position - _velocity.normalized, _velocity.normalized, out hit, maxDistance: TimeManager.NormalDeltaTime() * (_velocity.magnitude + 1));
      if (didHit && math.dot(_velocity, hit.transform.position - transform.position) > -1) {
        Scene.RemoveTemporaryGameObject(gameObject, true);
        Player player = Player.instance;
        if (!hit.transform.gameObject.CompareTag("Player")) {
          BaseDamageable damageable = hit.transform.GetComponentInChildren<BaseDamageable>();
          if (damageable && damageable.damageableType == BaseDamageable.DamageableType.BREAKABLE) {
            if (player) {
              damageable.TakeDamage(2f, player.GetAimAngle());
            }
          }
        }
      }
      // Lifetime counts down with Time.deltaTime, while movement uses TimeManager.NormalDeltaTime.
      _lifetime = Mathf.Max(0f, _lifetime - Time.deltaTime);
    }
  }
}
