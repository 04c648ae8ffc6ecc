/*
 * Keeps a 150-slot trail of positions and drives follower objects along it through FollowSpring
 * components. FixedUpdate first rewrites the trail, then places each follower's spring anchor at
 * that follower's trail slot and steps that spring directly. AddFollower builds the spring for a
 * new object and decides whether the coaster is in boss mode, which disables the distance reset
 * and limits updates to one follower. A slot whose x is exactly zero counts as empty, both for the
 * trail and for gizmo drawing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

public class ObjectCoaster : MonoBehaviour {
  [System.Serializable]
  public struct Follower {
    public GameObject followerObject;
    public FollowSpring followSpring;
    public Transform followAnchorTransform;
    public BreakableCrystal crystal;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Follower(GameObject newFollowerObject, FollowSpring newFollowSpring, Transform newFollowAnchorTransform) {
      followerObject = newFollowerObject;
      followSpring = newFollowSpring;
      followAnchorTransform = newFollowAnchorTransform;
      crystal = followerObject.GetComponent<BreakableCrystal>();
    }
  }

  public const int PATH_POSITION_COUNT = 150;
  public Vector3[] _pathPositions = new Vector3[PATH_POSITION_COUNT];
  public const float PATH_POSITION_DIST_INTERVAL = 0.01f;
  public const float PATH_POSITION_RESET_INTERVAL = 20f;

  public List<Follower> _followers = new List<Follower>();
  public bool followBoss = false;
  public int maxFollowers = -1;

  public Vector3[] PathPositions { [MethodImpl(MethodImplOptions.NoInlining)] get { return _pathPositions; } }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Start() {
    Vector3 startingPos = transform.position;
    for (int pathPosIndex = 0; pathPosIndex < PATH_POSITION_COUNT; pathPosIndex++) {
      _pathPositions[pathPosIndex] = new Vector3(startingPos.x, startingPos.y, startingPos.z);
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void FixedUpdate() {
    Vector3 lastPos = _pathPositions[0];
    // Outside boss mode, once this object is 20 units or more from slot 0, every slot is zeroed,
    // emptying the trail.
    bool shouldResetAllPositions = !followBoss && Vector3.Distance(transform.position, lastPos) >= PATH_POSITION_RESET_INTERVAL;
    for (int pathPosIndex = 0; pathPosIndex < PATH_POSITION_COUNT; pathPosIndex++) {
      Vector3 p2Pos = _pathPositions[pathPosIndex];

      if (shouldResetAllPositions) {
        p2Pos = new Vector3(0f, 0f, 0f);
      } else {
        // Only the final slot, or the last one before an empty slot, is rewritten: it copies the
        // previous slot's value once the two differ by 0.01 or more in the XZ plane, and y is
        // ignored in that test.
        bool isLastValidPos = (pathPosIndex == PATH_POSITION_COUNT - 1) || (_pathPositions[pathPosIndex + 1].x == 0f);
        if (isLastValidPos) {
          Vector2 pos2d = new Vector2(p2Pos.x, p2Pos.z);
          Vector2 lastPos2d = new Vector2(lastPos.x, lastPos.z);
          float distBetweenPos2d = Vector2.Distance(lastPos2d, pos2d);
          if (distBetweenPos2d >= PATH_POSITION_DIST_INTERVAL) {
            p2Pos = new Vector3(lastPos.x, lastPos.y, lastPos.z);
          }
      }
    }

      _pathPositions[pathPosIndex] = p2Pos;
      lastPos = p2Pos;
    }

    int validFollowers = 0;
    for (int followerIndex = 0; followerIndex < _followers.Count; followerIndex++) {
      Follower follower = _followers[followerIndex];
      bool isPlayerParty = Scene.IsPlayerParty(follower.followerObject);
      if (!isPlayerParty && follower.crystal != null && !follower.crystal.CanMove()) {
        // An immobile crystal outside the player party pins its slot to this object's position,
        // but only when it is the first follower or the previous follower's slot is filled.
        if (followerIndex == 0 || _pathPositions[((followerIndex - 1) * 3) + 1].x != 0f) {
          _pathPositions[(followerIndex * 3) + 1] = transform.position;
        }
      }

      // Follower i reads slot i * 3 + 1, so follower 0 uses slot 1 and follower 2 uses slot 7; an
      // empty slot skips the follower this step.
      Vector3 parentPos = _pathPositions[(followerIndex * 3) + 1];
      if (parentPos.x != 0f) {
        follower.followAnchorTransform.position = parentPos;
        follower.followSpring.FixedUpdate();
        ++validFollowers;
      }
      // maxFollowers of -1 means no limit; otherwise at most maxFollowers + 1 followers with a
      // filled slot are moved, so 0 allows one.
      if (maxFollowers >= 0 && validFollowers >= (maxFollowers + 1)) break;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void AddFollower(GameObject obj) {
    FollowSpring spring = new GameObject("FollowSpring").AddComponent<FollowSpring>();
    spring.transform.position = obj.transform.localPosition;
    // followBoss reflects only the most recently added object, and maxFollowers is not restored
    // when a later object is not a boss.
    followBoss = Enemy.IsBoss(obj);
    if (followBoss) maxFollowers = 0;

    spring.followSharpness = 1;
    spring.floatY = true;

    spring.followRotation = false;

    spring.transformToFollow = followBoss ? obj.transform : BreakableCrystal.GetTailTransformForObject(obj);
    spring.revertRotationOnEnable = false;

    Follower newFollower = new Follower(obj, spring, spring.transform);
    _followers.Add(newFollower);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public Vector3 GetPosition(float t) {
    return transform.position;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnDrawGizmos() {
    for (int i = 0; i < _pathPositions.Length; i++) {
      Vector3 position = _pathPositions[i];
      if (position.x != 0f) {

        Gizmos.color = Color.ivory;
        Gizmos.DrawSphere(position, 0.1f);
      }
    }
  }
}
