/*
 * The rest of BreakableFractureFX: chunks report their destruction and are dropped from the list
 * on the next update; an enemy that freezes records its chunks' places (SetOriginals), shatters at
 * its own transform (Fracture) and is put back together (Reconstruct).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class BreakableFractureFX
{
    public Vector3[] _originalPositions;
    public Quaternion[] _originalRotations;

    public void NotifyChunkDestroyed(BreakableFractureChunk chunk)
    {
        if (_chunksToRemove == null)
        {
            _chunksToRemove = new HashSet<BreakableFractureChunk>();
        }
        _chunksToRemove.Add(chunk);
    }

    public void ClearDestroyedChunks()
    {
        if (_chunksToRemove == null || _chunksToRemove.Count == 0)
        {
            return;
        }
        _chunks = _chunks.Where(c => !_chunksToRemove.Contains(c)).ToArray();
        _activeChunks?.ExceptWith(_chunksToRemove);
        _chunksToRemove.Clear();
    }

    public void SetOriginals()
    {
        _originalPositions = _chunks.Select(c => c.transform.localPosition).ToArray();
        _originalRotations = _chunks.Select(c => c.transform.localRotation).ToArray();
    }

    public void Fracture(Transform owner)
    {
        gameObject.SetActive(true);
        transform.SetPositionAndRotation(owner.position, owner.rotation);
        ExplodeDefault();
    }

    public void Reconstruct(Transform owner)
    {
        transform.SetPositionAndRotation(owner.position, owner.rotation);
        _broken = false;
        FractureAmount = 0f;
        if (_originalPositions != null)
        {
            for (int i = 0; i < _chunks.Length && i < _originalPositions.Length; i++)
            {
                _chunks[i].transform.localPosition = _originalPositions[i];
                _chunks[i].transform.localRotation = _originalRotations[i];
            }
        }
        SetSingleMeshVisible(true);
    }
}
