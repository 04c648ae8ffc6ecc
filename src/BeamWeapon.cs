using System.Runtime.CompilerServices;

using UnityEngine;



public class BeamWeapon : EnemyWeapon

{

	public const string AUDIO_TRACKING_NAME = "ENEMY_WEAPON_BEAM_CHARGE";


	public const string AUDIO_BUILDUP_NAME = "ENEMY_WEAPON_BEAM_BUILDUP";


	public Transform _beamOriginPosition;


	public float _trackingTime;


	public float _cancelTime;


	public Vector3 _playerCamTrackingOffset;


	public LayerMask _weaponLayerMask;


	public bool destroysManualBreakables;


	public string audioTrackingSFX;


	public string audioBuildupSFX;


	public BeamAnimator _beamAnimator;


	public Coroutine _trackingCoroutine;


	public Enemy _parentEnemy;


	public ClockStone.AudioObject trackingAudio;


	public ClockStone.AudioObject buildupAudio;


	public const float ENEMY_WEAPON_BEAM_OVERSHOOT = 0.4f;


	public const float ENEMY_WEAPON_BEAM_RAYCAST_PADDING = 5f;


	public float _dangerLevel;

	public enum Status
	{
		INACTIVE,
		TRACKING,
		FIRING,
	}

	public eBeamAIMode AImode;

	public Status status;


	[MethodImpl(MethodImplOptions.NoInlining)]

	public BeamWeapon()
	{
	}
}
