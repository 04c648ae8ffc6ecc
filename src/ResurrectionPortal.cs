/*
 * A portal marks where the player stood and turns that spot into the lobby checkpoint. SpawnPortal
 * stores the position and camera rotation, moves the portal there and activates it.
 * ResurrectPlayer writes the stored values into the player's checkpoint fields, after replacing an
 * unsafe position with the lowest safe location. Activation only happens once
 * level3Data.firstArrivalAtPath is set.
 */
using UnityEngine;

public partial class ResurrectionPortal : MonoBehaviour
{
    public Transform portalHolder;
    public Renderer portalRenderer;

    public bool _isActive;
    public Vector3 _playerPosition;
    public Vector3 _cameraRotation;

    public void Start() {
        SetVisible(false, true);
    }

    public void SetActive(bool active) {
        if (_isActive == active)
            return;

        // Until firstArrivalAtPath is set, activation requests are ignored and _isActive keeps its
        // old value.
        if (SettingsVars.instance.level3Data.firstArrivalAtPath == false)
            return;

        _isActive = active;

        // The same close sounds play whether the portal is being opened or closed.
        PlayOneShotSFX(SFX_PORTAL_CLOSE, transform.position);
        PlayOneShotSFX(SFX_PORTAL_CLOSE_VO, transform.position);

        if (_isActive == true) {
            portalHolder.position = _playerPosition;
        }

        SetVisible(_isActive, false);
    }

    public void SetVisible(bool visible, bool force) {
        // A forced call only toggles the holder object and skips the shader flag.
        if (force == true) {
            portalHolder.gameObject.SetActive(visible);
            
            return;
        }

        // Showing the portal turns its holder on and sets _Visible to 1. Hiding it only sets
        // _Visible to 0 and leaves the holder active.
        if (visible == true) {
            portalHolder.gameObject.SetActive(true);
        }

        portalRenderer.material.SetInt("_Visible", visible == true ? 1 : 0);
    }

    public bool GetIsActive() {
        return _isActive;
    }

    public void SpawnPortal(Vector3 playerPosition, Vector3 cameraRotation) {
        if (_isActive == true)
            return;

        if (SettingsVars.instance.level3Data.firstArrivalAtPath == false)
            return;

        _playerPosition = playerPosition;
        _cameraRotation = cameraRotation;

        transform.position = _playerPosition;

        SetActive(true);
    }

    public void ResurrectPlayer() {
        var pc = PlayerInput.instance.player;

        // A position inside the void, or one below the lowest safe height, is replaced before it
        // is stored. This also overwrites _playerPosition for later calls.
        if (GameplayData.IsPositionInsideVoid(_playerPosition) == true || GameplayData.LowestSafePosition > _playerPosition.y) {
            _playerPosition = GameplayData.LowestSafePositionLocation(_playerPosition);
        }

        checkpoints.SetCheckpoint(checkpoints.ConvertToLevel(Level.LOBBY), _playerPosition);
        pc.checkpointPosition = _playerPosition;
        pc.checkpointRotation = _cameraRotation;
        pc.checkPointSerial = pc.serialno;
        pc.checkpointDone = true;
        pc.checkpointLevel = Level.LOBBY;
    }
}
