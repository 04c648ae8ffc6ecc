/*
 * Forcefield weapon whose danger level is a spring between 0 and 1. SetVisible, called on player
 * enter and exit, sets the spring's target. WeaponUpdate steps the spring, shows or hides the
 * forcefield renderers, and opens the eyes and colours the outer mesh once the spring reaches 0.6.
 * GetIsPlayerInRange reports true only once the spring is above 0.99.
 */
using UnityEngine;

public class ForcefieldWeapon : EnemyWeapon
{
    public const string SFX_ALERT = "ENEMY_FORCEFIELD_ALERT";
    public float shockDistance = 3f;
    public Renderer[] forcefieldRenderers;
    public MaterialPropertyBlock _forcefieldMatBlock;

    public SpringFloat _shockAreaDangerSpring = new()
    {
        damping = 0.5f,
        frequency = 0.25f,
    };

	public Enemy forcefieldEnemy;
    public Forcefield forcefield;
    public EnemyEyeAnimator[] forcefieldEyeObjects;
    public Renderer forcefieldOuterMeshRenderer;

    public bool _startedAttack = false;
    public bool StartedAttack => _startedAttack;

	public override void WeaponStart()
	{
		if (forcefieldRenderers.Length > 0 && forcefieldRenderers[0] != null)
		{
			_forcefieldMatBlock = new MaterialPropertyBlock();

			if (!forcefieldRenderers[0].sharedMaterial.IsKeywordEnabled("_USE_MATPROP")) Debug.LogError( "YOU NEED TO SET THIS MAT TO USE MATPROP!" );

			forcefieldRenderers[0].GetPropertyBlock(_forcefieldMatBlock);
			// The circle size is shockDistance divided by 30, so the default of 3 gives 0.1. It is
			// written into the shared property block that WeaponUpdate reapplies.
			_forcefieldMatBlock.SetFloat( "_CircleSize", shockDistance / 30f );
			forcefieldRenderers[0].SetPropertyBlock( _forcefieldMatBlock );
		}
	}

    public void OnPlayerEnter()
    {
        SetVisible(true);
    }

    public override void Idle()
    {
        SetVisible(false);
    }

    public void OnPlayerExit()
    {
        SetVisible(false);
    }

    public bool GetIsPlayerInRange()
    {
        return _shockAreaDangerSpring.current > 0.99f;
    }

    public override void SetVisible( bool visible )
    {
        // Unlike the base, this touches neither the materials nor the fixed-update subscription.
        // WeaponUpdate therefore keeps running while hidden, and the spring can fade out.
        // Renderers stay on until the spring drops to 0.01.
        _isAttacking = visible;
        _shockAreaDangerSpring.target = visible ? 1f : 0f;

        foreach (var rend in forcefieldRenderers)
        {
            rend.gameObject.SetActive( visible == true || _shockAreaDangerSpring.current > 0.01f );
        }
    }

	public override void WeaponUpdate()
    {
        _shockAreaDangerSpring.Update( Time.deltaTime );

		if ( _shockAreaDangerSpring.current > 0.001f)
        {
            foreach (var rend in forcefieldRenderers)
                rend.gameObject.SetActive( true );
        }

		foreach (var rend in forcefieldRenderers)
		{
			var sb = _forcefieldMatBlock != null ? _forcefieldMatBlock : null;
            // Each renderer's active state is saved before SetPropertyBlock and restored after it.
            var wasActive = rend.gameObject.activeSelf;

			if (sb == null)
			{
				sb = new MaterialPropertyBlock();
				rend.GetPropertyBlock( sb );
			}

            rend.SetPropertyBlock( sb );
            rend.gameObject.SetActive( wasActive );
		}

		// Renderers turn on above 0.001 but turn off only when not attacking and below 0.01.
		if ( !_isAttacking && _shockAreaDangerSpring.current < 0.01f)
			foreach (var rend in forcefieldRenderers)
				rend.gameObject.SetActive( false );

        for (var i = 0; i < forcefieldEyeObjects.Length; i++)
        {
            var eyeObj = forcefieldEyeObjects[i];
            eyeObj.enabled = _shockAreaDangerSpring.current >= 0.6f;
            eyeObj.Active = _shockAreaDangerSpring.current >= 0.6f;
        }

        if (forcefieldOuterMeshRenderer != null)
        {
			var sb = _forcefieldMatBlock != null ? _forcefieldMatBlock : null;

			if (sb == null)
			{
				sb = new MaterialPropertyBlock();
				forcefieldOuterMeshRenderer.GetPropertyBlock( sb );
			}

			// When the shared block exists, this flag is written into it as well, so the
			// forcefield renderers receive it on the next reapply.
			sb.SetFloat( "_COLORON_EYESOPEN", _shockAreaDangerSpring.current >= 0.6f ? 1f : 0 );
            forcefieldOuterMeshRenderer.SetPropertyBlock( sb );
		}
	}

    public override void OnDrawGizmosSelected()
    {
        DebugExtension.DrawCircle( transform.position, Color.cyan, shockDistance );
        // Cyan marks shockDistance, and green marks 80 percent of it.
        DebugExtension.DrawCircle( transform.position, Color.green, shockDistance * 0.8f );
    }
}
