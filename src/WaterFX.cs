/*
 * Switches water particle emission by movement. Each frame it compares the position with the one
 * from the last frame. When the object has moved, the moving emitter is set to 20 and foam to 50;
 * when it has not, the still emitter is set to 2 and foam to 5.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class WaterFX : MonoBehaviour
{
    public ParticleSystem waterParticlesMoving;
    public ParticleSystem waterParticlesStill;
    public ParticleSystem.EmissionModule _waterParticlesMovingEmission;
    public ParticleSystem.EmissionModule _waterParticlesStillEmission;
    
    public ParticleSystem waterParticlesFoam;
    public ParticleSystem.EmissionModule _waterParticlesFoamEmission;
    
    public Vector3 _lastWorldPosition;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
	    _lastWorldPosition = transform.position;
	    
	    // Emission modules are structs that write through to their particle systems, so these
	    // cached copies still control the emitters.
	    _waterParticlesMovingEmission = waterParticlesMoving.emission;
	    _waterParticlesStillEmission = waterParticlesStill.emission;
	    _waterParticlesFoamEmission = waterParticlesFoam.emission;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
	    Vector3 currentPosition = transform.position;

        if (currentPosition != _lastWorldPosition)
        {
            _waterParticlesMovingEmission.rateOverTimeMultiplier = 20;
            // Neither branch turns an emitter off, so once both branches have run, the moving and
            // still emitters both stay enabled at their last rates.
            _waterParticlesMovingEmission.enabled = true;   
            
            _waterParticlesFoamEmission.rateOverTimeMultiplier = 50;
            _waterParticlesFoamEmission.enabled = true;
        }
        else
        {
            _waterParticlesStillEmission.rateOverTimeMultiplier = 2;
            _waterParticlesStillEmission.enabled = true;   
            
            _waterParticlesFoamEmission.rateOverTimeMultiplier = 5;
            _waterParticlesFoamEmission.enabled = true;
        }
        _lastWorldPosition = currentPosition;
    }
}
