/*
 * Plays a location cutscene's timeline in fixed steps of 1/60 s under the boss time scale, then
 * restores the previous time scale. CutsceneRoutine advances the PlayableDirector by hand from
 * accumulated Time.timeAsDouble, lets a skip jump close to the last frame, and marks the data as
 * played when it finishes. Start hides the contents; other code shows them. The static finders
 * search LocationCutscene-tagged objects and skip any that are background rigs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;

public class LocationCutscene : MonoBehaviour
{
	public LocationCutsceneData cutsceneData;
    public GameObject contents;
    public PlayableDirector director;
    public PlayerCamera[] _cameras;

    /// <summary>
    /// On first read, caches the PlayerCameras under contents, inactive ones included.
    /// </summary>
    public PlayerCamera[] _Cameras
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            if (_cameras == null)
            {
                _cameras = contents.GetComponentsInChildren<PlayerCamera>(true);
            }
            return _cameras;
        }
    }
    
    // events
    
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
        // The contents show only while the cutscene plays.
        ResetCutscene();
    }
    
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetContentsActive()
    {
        contents.gameObject.SetActive(true);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetContentsInctive()
    {
        contents.gameObject.SetActive(false);
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool GetContentIsActive()
    {
        return contents.gameObject.activeSelf;
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public IEnumerator CutsceneRoutine()
    {
        yield return null;

        const double cutscene_framesPerSecond = 60;
        const double cutscene_intervalSeconds = 1 / cutscene_framesPerSecond;

        // Saved so it can be restored near the end and again after the loop.
        float timeScaleOg = Time.timeScale;
        Time.timeScale = LocationCutsceneData.bossTimeScale;
		director.Play(cutsceneData);
        const int steamPatch = 2;
        // A timeline shorter than 2 seconds waits for a full 1/60 s interval before it steps. A
        // longer one steps as soon as time has accumulated, because its threshold is 0.
        var cutscene_simulateDt = (director.duration < steamPatch ? cutscene_intervalSeconds : 0);
        var cutscene_lastDt = Time.timeAsDouble;
        var cutscene_accumulatedDt = 0d;
        var cutscene_hasPlayed = false;
        
        while (director.time < director.duration)
        {
            if (director.state == PlayState.Playing)
            {
                var cutscene_dt = Time.timeAsDouble;
                cutscene_accumulatedDt += cutscene_dt - cutscene_lastDt;
                cutscene_lastDt = cutscene_dt;

                if (cutscene_accumulatedDt < cutscene_simulateDt)
                {
                    yield return null;
                    continue;
                }

                const int maxFrameStep = 25;
                // Each frame runs at most 25 fixed steps to consume the accumulated time. For
                // example, 0.04 s gives 2 steps with about 0.0067 s left over. Any backlog beyond
                // 25 steps carries over to later frames.
                for (var frame = 0; frame < maxFrameStep; ++frame)
                {
                    if (cutscene_accumulatedDt < cutscene_intervalSeconds)
                    {
                        break;
                    }
                    
                    cutscene_accumulatedDt -= cutscene_intervalSeconds;
                    var cutscene_frameTime = (director.time + cutscene_intervalSeconds);
                    director.time = cutscene_frameTime;
                    director.Evaluate();

                    if (cutscene_frameTime >= director.duration)
                    {
                        break;
                    }
                }

                // The time scale returns to its previous value once the timeline is within 5/60 s
                // of its end.
                if (director.time >= director.duration - (5f / 60f))
                {
                    Time.timeScale = timeScaleOg;
                }
            }
            
            bool skip = cutsceneData.IsSkipValid();

            if (skip)
            {
                // A skip jumps one step short of the end and evaluates there, so the next step
                // finishes the timeline. It also resets local hasPlayed tracking so the threshold
                // below is recomputed.
                if (!Mathf.Approximately((float)director.time, (float)director.duration))
                {
                    director.time = director.duration - cutscene_intervalSeconds;
                }

                director.Evaluate();
                cutscene_hasPlayed = false;
            }
            
            // Follows cutsceneData.hasPlayed. Once it is true, steps wait for a full 1/60 s
            // interval; while it is false, they run as soon as any time accumulates.
            if (cutsceneData.hasPlayed != cutscene_hasPlayed)
            {
                cutscene_hasPlayed = cutsceneData.hasPlayed;
                cutscene_simulateDt = (cutscene_hasPlayed ? cutscene_intervalSeconds : 0);
            }

            yield return null;
        }

        Time.timeScale = timeScaleOg;
        cutsceneData.hasPlayed = true;
    }
    
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ResetCutscene()
    {
        SetContentsInctive();
    }

    //
    // Static Methods
    
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LocationCutscene[] GetAllCutscenes()
    {
        var cutsceneObjs = GameObject.FindGameObjectsWithTag("LocationCutscene");
        // The array keeps one slot per tagged object. Background rigs and objects without a
        // LocationCutscene leave null slots, which FindCutscene skips.
        LocationCutscene[] cutscenes = new LocationCutscene[cutsceneObjs.Length];
        for (int j = 0; j < cutsceneObjs.Length; j++)
        {
            var locationBgRig = cutsceneObjs[j].GetComponent<LocationBGRig>();
            if (locationBgRig != null)
            {
                cutscenes[j] = null;
            }
            else
            {
                cutscenes[j] = cutsceneObjs[j].GetComponent<LocationCutscene>();
            }
        }
        
        return cutscenes;
    }
    
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static LocationCutscene FindCutscene(LocationCutsceneData data)
    {
        if(data == null)
        {
            return null;
        }
        var cutscenes = GetAllCutscenes();
        
		LocationCutscene locationCutscene;

        for(int x = 0; x < cutscenes.Length; x++)
        {
            locationCutscene = cutscenes[x];
            if(locationCutscene == null)
            {
                continue;
            }
            
            // Matches the data asset by reference, and the first match wins.
            if(locationCutscene.cutsceneData == data)
            {
                return locationCutscene;
            }
        }

        return null;
    }
}
