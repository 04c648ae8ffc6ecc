/*
 * Springs pull a value toward a target by taking one step of damped harmonic motion per call. Each
 * step updates the velocity first and then moves the position with that new velocity. SpringFloat
 * and SpringVector3 keep their own state and frame time. They pass both to Spring's static step
 * methods and write the results back into their fields. A Spring instance pulls either a Rigidbody
 * or its own stored position and velocity toward springPos. Each update call advances the motion
 * by exactly one frame's time.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

[System.Serializable]
public class SpringFloat
{
   /*In radians - the larger the frequency, the faster the spring will react*/
   public float AngularFrequency = 5f;
   /*1 - Critically damped - no oscillation (default) */
   /*0 - Undamped - oscillates forever*/
   /*<1 - Underdamped - oscillates, but reduces with each oscillation*/
   /*>1 - Overdamped - slowly blends towards the target with no oscillation*/
   public float DampingRatio = 1f;

   public float TargetValue = 0;

   public float CurrentValue = 0;
   public float CurrentVelocity = 0;

   /// <summary>
   /// When true, frame time ignores Time.timeScale, so the spring keeps moving while the game is
   /// paused or slowed.
   /// </summary>
   public bool useUnscaledTime = false;

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void Update()
   {
      float dt = useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
      // Value and velocity are passed in by value and then overwritten through out, so one call
      // advances the spring by exactly one frame.
      Spring.CalcDampedSimpleHarmonicMotion(CurrentValue, CurrentVelocity, TargetValue, dt, AngularFrequency, DampingRatio, out CurrentValue, out CurrentVelocity);
      if (maxSpeed > 0f) CurrentVelocity = Mathf.Clamp(CurrentVelocity, -maxSpeed, maxSpeed);
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ForceFloat(float newValue)
   {
      // Snaps to a new value and leaves TargetValue as it is; zeroing the velocity stops motion
      // carried over from before the jump.
      CurrentValue = newValue;
      CurrentVelocity = 0f;
   }

   // The other names callers use for the same state and steps.
   public SpringFloat() { }
   public SpringFloat(float value, float frequency = 5f, float damping = 1f) { CurrentValue = TargetValue = value; AngularFrequency = frequency; DampingRatio = damping; }
   public float value { get => CurrentValue; set => CurrentValue = value; }
   public float val { get => CurrentValue; set => CurrentValue = value; }
   public float current { get => CurrentValue; set => CurrentValue = value; }
   public float jump { get => CurrentValue; set => CurrentValue = value; }
   public float _value { get => CurrentValue; set => CurrentValue = value; }
   public float _valueV { get => CurrentVelocity; set => CurrentVelocity = value; }
   public float target { get => TargetValue; set => TargetValue = value; }
   public float goal { get => TargetValue; set => TargetValue = value; }
   public float damping { get => DampingRatio; set => DampingRatio = value; }
   public float frequency { get => AngularFrequency; set => AngularFrequency = value; }
   public float strength { get => AngularFrequency; set => AngularFrequency = value; }
   public float springStrength { get => AngularFrequency; set => AngularFrequency = value; }
   /// <summary>Stiffness k = ω².</summary>
   public float springConstant { get => AngularFrequency * AngularFrequency; set => AngularFrequency = Mathf.Sqrt(value); }
   /// <summary>Largest speed the value may move at; zero or less leaves it unbounded.</summary>
   public float maxSpeed;
   public bool TargetIsOn { get => TargetValue > 0.5f; set => TargetValue = value ? 1f : 0f; }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public float Update(float deltaTime)
   {
      Spring.CalcDampedSimpleHarmonicMotion(CurrentValue, CurrentVelocity, TargetValue, deltaTime, AngularFrequency, DampingRatio, out CurrentValue, out CurrentVelocity);
      if (maxSpeed > 0f) CurrentVelocity = Mathf.Clamp(CurrentVelocity, -maxSpeed, maxSpeed);
      return CurrentValue;
   }
   public void Update(bool unscaledTime) => Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
   public void SpringUpdate() => Update();
   public void GoToTargetSolution(float deltaTime) => Update(deltaTime);
   public void SetTarget(float newTarget) => TargetValue = newTarget;
   public void SetTarget(float newTarget, bool wake) => TargetValue = newTarget;
   public void HardSetDestination(float newTarget) => TargetValue = newTarget;
   public float GetTarget() => TargetValue;
   public void SetValue(float newValue) => ForceFloat(newValue);
   /// <summary>x is the value, y the velocity.</summary>
   public void SetValue(Vector2 valueAndVelocity) { CurrentValue = valueAndVelocity.x; CurrentVelocity = valueAndVelocity.y; }
   public void UpdateValue(float newValue) => ForceFloat(newValue);
   public void Force(float newValue) => ForceFloat(newValue);
   public void Reset(float newValue) { TargetValue = newValue; ForceFloat(newValue); }
   public void AddForce(float force) => CurrentVelocity += force;
}

[System.Serializable]
public class SpringVector3
{
   /*In radians - the larger the frequency, the faster the spring will react*/
   public float AngularFrequency = 5f;
   /*1 - Critically damped - no oscillation (default) */
   /*0 - Undamped - oscillates forever*/
   /*<1 - Underdamped - oscillates, but reduces with each oscillation*/
   /*>1 - Overdamped - slowly blends towards the target with no oscillation*/
   public float DampingRatio = 1f;

   /// <summary>
   /// With the defaults, the spring starts at the origin and moves toward (0,0,1) until a target is
   /// set.
   /// </summary>
   public Vector3 TargetValue = Vector3.forward;

   public Vector3 CurrentPos = Vector3.zero;
   public Vector3 CurrentVelocity = Vector3.zero;

   public bool useUnscaledTime = false;

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void Update()
   {
      float dt = useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
      Spring.CalcDampedSimpleHarmonicMotion(CurrentPos, CurrentVelocity, TargetValue, dt, AngularFrequency, DampingRatio, out CurrentPos, out CurrentVelocity);
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void ForcePosition(Vector3 newPos)
   {
      CurrentPos = newPos;
      CurrentVelocity = Vector3.zero;
   }

   // The other names callers use for the same state and steps.
   public SpringVector3() { }
   public SpringVector3(Vector3 value, float frequency = 5f, float damping = 1f) { CurrentPos = TargetValue = value; AngularFrequency = frequency; DampingRatio = damping; }
   /// <summary>Damping given per axis; the spring damps all axes alike, by the x value.</summary>
   public SpringVector3(Vector3 value, Vector3 damping) : this(value, 5f, damping.x) { }
   public Vector3 value { get => CurrentPos; set => CurrentPos = value; }
   public Vector3 val { get => CurrentPos; set => CurrentPos = value; }
   public Vector3 jump { get => CurrentPos; set => CurrentPos = value; }
   public Vector3 target { get => TargetValue; set => TargetValue = value; }
   public Vector3 goal { get => TargetValue; set => TargetValue = value; }
   public float x => CurrentPos.x;
   public float y => CurrentPos.y;
   public float strength { get => AngularFrequency; set => AngularFrequency = value; }
   /// <summary>Stiffness k = ω².</summary>
   public float springConstant { get => AngularFrequency * AngularFrequency; set => AngularFrequency = Mathf.Sqrt(value); }

   /// <summary>
   /// Follow mode: the pose a follower copies; while moving is cleared, SetObjectPos keeps the spring
   /// on the follower. rotation turns toward the target's forward at rotationSpeed.
   /// </summary>
   public bool moving = true;
   public float rotationSpeed;
   public Quaternion rotation = Quaternion.identity;

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void Update(float deltaTime)
   {
      Spring.CalcDampedSimpleHarmonicMotion(CurrentPos, CurrentVelocity, TargetValue, deltaTime, AngularFrequency, DampingRatio, out CurrentPos, out CurrentVelocity);
   }
   public void Update(bool unscaledTime) => Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);

   /// <summary>Pulls toward target; a spring left farther than maxDistance jumps to it. False when there is nothing to step.</summary>
   [MethodImpl(MethodImplOptions.NoInlining)]
   public bool Update(Vector3 newTarget, float maxDistance, Vector3? forward)
   {
      float dt = useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
      if (dt <= 0f) return false;
      TargetValue = newTarget;
      if (Vector3.Distance(CurrentPos, newTarget) > maxDistance) ForcePosition(newTarget);
      else Update(dt);
      if (forward.HasValue && forward.Value != Vector3.zero)
         rotation = Quaternion.Slerp(rotation, Quaternion.LookRotation(forward.Value), Mathf.Clamp01(rotationSpeed * dt));
      return true;
   }
   public void SetObjectPos(Vector3 pos, Vector3 forward)
   {
      ForcePosition(pos);
      TargetValue = pos;
      if (forward != Vector3.zero) rotation = Quaternion.LookRotation(forward);
   }
   public void GoToTargetSolution(float deltaTime) => Update(deltaTime);
   public void SetTarget(Vector3 newTarget) => TargetValue = newTarget;
   public void SetTarget(Vector3 newTarget, bool wake) => TargetValue = newTarget;
   public void SetTargetValue(Vector3 newTarget) => TargetValue = newTarget;
   public Vector3 GetTargetValue() => TargetValue;
   public Vector3 GetValue() => CurrentPos;
   /// <summary>Steps one frame toward newTarget and returns the value.</summary>
   public Vector3 GetValue(Vector3 newTarget) { TargetValue = newTarget; Update(); return CurrentPos; }
   public Vector3 GetNextValue() { Update(); return CurrentPos; }
   public void SetValue(Vector3 newValue) => ForcePosition(newValue);
   public void SetCurrentAmount(Vector3 newValue) => ForcePosition(newValue);
   public void Force(Vector3 newValue) => ForcePosition(newValue);
   public void Reset(Vector3 newValue) { TargetValue = newValue; ForcePosition(newValue); }
   public void AddForce(Vector3 force) => CurrentVelocity += force;

   /// <summary>One axis of the spring: SetValue takes its value (x) and velocity (y).</summary>
   public class Axis
   {
      readonly SpringVector3 _spring;
      readonly int _index;
      public Axis(SpringVector3 spring, int index) { _spring = spring; _index = index; }
      public void SetValue(Vector2 valueAndVelocity) { _spring.CurrentPos[_index] = valueAndVelocity.x; _spring.CurrentVelocity[_index] = valueAndVelocity.y; }
   }
   public Axis _x => new Axis(this, 0);
   public Axis _y => new Axis(this, 1);
}

public class Spring
{
   /*In radians - the larger the frequency, the faster the spring will react*/
   public float AngularFrequency = 5f;
   /*1 - Critically damped - no oscillation (default) */
   /*0 - Undamped - oscillates forever*/
   /*<1 - Underdamped - oscillates, but reduces with each oscillation*/
   /*>1 - Overdamped - slowly blends towards the target with no oscillation*/
   public float DampingRatio = 1f;

   /// <summary>
   /// The target the body, or without one the stored position, is pulled toward.
   /// </summary>
   public Vector3 springPos;
   public Rigidbody body;

   /// <summary>
   /// Read and written only when body is unset; with a body, the Rigidbody's own position is used instead.
   /// </summary>
   public Vector3 currentPos = Vector3.zero;

   /// <summary>
   /// Read only when body is unset; with a body, the Rigidbody's own velocity is used instead.
   /// </summary>
   public Vector3 currentVelocity = Vector3.zero;

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void SetVelocity(Vector3 v)
   {
      // Writing the field as well as the body keeps the value if the body is later cleared.
      currentVelocity = v;
      // Unity's bool conversion is false for both null and destroyed objects, so these branches
      // fall back to the stored fields in either case.
      if (body) {
         body.linearVelocity = v;
      }
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public Vector3 GetVelocity()
   {
      if (body) {
         return body.linearVelocity;
      }
      else {
         return currentVelocity;
      }
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void UpdateSpring(bool applyVelocity = true)
   {
      if (body) {
         // This local hides the field, which is neither read nor written in this branch.
         Vector3 currentVelocity = body.linearVelocity;
         Vector3 newPos;
         Vector3 newVelocity;
         UpdateSpring(body.position, currentVelocity, out newPos, out newVelocity);

         body.linearVelocity = newVelocity;
         // When applyVelocity is false, only the velocity changes, and the physics engine moves
         // the body on its own.
         if (applyVelocity) {
            body.position = newPos;
         }
      }
      else {
         Vector3 newPos;
         Vector3 newVelocity;
         UpdateSpring(currentPos, currentVelocity, out newPos, out newVelocity);

         currentVelocity = newVelocity;
         if (applyVelocity) {
            currentPos = newPos;
         }
      }
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public void UpdateSpring(Vector3 pos, Vector3 velocity, out Vector3 newPos, out Vector3 newVelocity)
   {
      // Always uses scaled frame time and springPos as the equilibrium, whichever state is passed
      // in.
      CalcDampedSimpleHarmonicMotion(pos, velocity, springPos, Time.deltaTime, AngularFrequency, DampingRatio, out newPos, out newVelocity);
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public static void CalcSpring(float currentPos, float targetPos, float currentVel,
                                 float timeToReach90Percent,
                                 float dt,
                                 out float newPos, out float newVel)
   {
      // Critically damped, with the frequency taken from the time given: a time of 0.5 gives
      // angularFrequency 2.3 / 0.5 = 4.6.
      CalcDampedSimpleHarmonicMotion(currentPos, currentVel, targetPos, dt, 2.3f / timeToReach90Percent, 1f, out newPos, out newVel);
   }

   /*newFrequency = how tight the spring is - higher = tighter*/
   /*damping 0 = undamped, spring goes forever*/
   /*damping between 0 and 1 is underdamped, spring slows each iteration with some overshoot*/
   /*damping 1 is critically damped, damping at maximum without any oscillations*/
   /*damping above 1 is overdamped, the spring will never reach it's target*/
   [MethodImpl(MethodImplOptions.NoInlining)]
   public static float CalcSpring(float offsetFromTarget, float currentVelocity, float dt, float springFrequency, float damping)
   {
      //Simple dampened harmonic motion
      return currentVelocity - (2f * damping * springFrequency * currentVelocity + springFrequency * springFrequency * offsetFromTarget) * dt;
   }

   /// <summary>
   /// Velocity-only step of undamped motion with a frequency of 1: offset 2, velocity 0 and dt 0.1
   /// return -0.2, and the caller must move the position itself.
   /// </summary>
   [MethodImpl(MethodImplOptions.NoInlining)]
   public static float CalcSpring(float offsetFromTarget, float currentVelocity, float dt)
   {
      //Simple harmonic motion
      return currentVelocity - offsetFromTarget * dt;
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public static void CalcDampedSimpleHarmonicMotion(float currentPos, float currentVel, float equilibriumPos, float deltaTime, float angularFrequency, float dampingRatio, out float pPos, out float pVel)
   {
      var offsetPos = currentPos - equilibriumPos;
      // Acceleration -2ζωv - ω²x updates the velocity first. Example with pos 1, target 0, vel 0,
      // dt 0.1, ω 5, ζ 1: the velocity becomes 0 + 0.1 × (−25) = −2.5.
      var predictedVel = currentVel + deltaTime * (-2f * dampingRatio * angularFrequency * currentVel - angularFrequency * angularFrequency * offsetPos);
      // Position then moves with the new velocity, 1 + 0.1 × (−2.5) = 0.75; for small steps, using
      // the new velocity rather than the old one keeps undamped motion from growing over time.
      var predictedPos = offsetPos + deltaTime * predictedVel + equilibriumPos;
      pPos = predictedPos;
      pVel = predictedVel;
   }

   [MethodImpl(MethodImplOptions.NoInlining)]
   public static void CalcDampedSimpleHarmonicMotion(Vector3 currentPos, Vector3 currentVel, Vector3 equilibriumPos, float deltaTime, float angularFrequency, float dampingRatio, out Vector3 pPos, out Vector3 pVel)
   {
      var offsetPos = currentPos - equilibriumPos;
      // The same step as the float version, applied to all three axes at once with each axis
      // independent of the others.
      var predictedVel = currentVel + deltaTime * (-2f * dampingRatio * angularFrequency * currentVel - angularFrequency * angularFrequency * offsetPos);
      var predictedPos = offsetPos + deltaTime * predictedVel + equilibriumPos;
      pPos = predictedPos;
      pVel = predictedVel;
   }
}
