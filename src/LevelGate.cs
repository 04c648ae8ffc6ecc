/*
 * Runs a level exit portal that lets the player through only once it is unlocked, with a counter
 * label shown while it is locked. Start zeroes the counter, applies the starting lock state,
 * publishes itself as Instance and takes its own copies of the portal materials, which Update
 * keeps at full opacity and OnDestroy releases. SetUnlocked switches the collider, renderers,
 * particles, lasers and label together and reports the state to Scene. A player inside the
 * unlocked trigger marks the win and draws the camera toward the gate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Runtime.CompilerServices;

public class LevelGate : MonoBehaviour {
    public bool _unlocked = false;
    public bool startUnlocked = false;
    public TextMeshPro counterText;
    public bool _playerWon = false;

    public ParticleSystem teleportParticles;
    public Renderer portalMeshRenderer;
    public Material _portalMeshMat;
    public float portalActiveAttackAmount = 0.675f;
    public int MAT_ID_ATTACK = Shader.PropertyToID("_Attack");
    public int MAT_ID_OPACITY = Shader.PropertyToID("_Opacity");
    public Renderer portalMagicRenderer;
    public Material _portalMagicMat;
    public Renderer portalCrystalInteriorRenderer;
    public GameObject[] portalLasers;
    public Collider _collider;
    public static LevelGate rn;

    public bool Unlocked {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
            // Outside a playable scene this reports true whatever _unlocked holds, even though
            // Start locks the gate there.
            return Scene.IsPlayable ? _unlocked : true;
        }
    }

    public static LevelGate Instance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start() {
        SetCounter(0);
        SetUnlocked(Scene.IsPlayable ? startUnlocked : false);
        Instance = this;
        // Renderer.material returns a per-renderer instance, so the floats set in Update affect
        // only this gate; OnDestroy destroys both copies.
        _portalMeshMat = portalMeshRenderer.material;
        _portalMagicMat = portalMagicRenderer.material;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy() {
        _portalMeshMat.SetFloat(MAT_ID_OPACITY, 0f);
        Destroy(_portalMeshMat);
        Destroy(_portalMagicMat);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetUnlocked(bool u) {
        _unlocked = u;
        if (_unlocked) {
            _collider.enabled = true;
            portalMeshRenderer.enabled = true;
            portalMagicRenderer.enabled = true;
            portalCrystalInteriorRenderer.enabled = true;
            teleportParticles.Play();
            foreach (GameObject laserObject in portalLasers) laserObject.SetActive(true);
            Hide();
        } else {
            counterText.enabled = true;
            _collider.enabled = false;

            portalMeshRenderer.enabled = false;

            portalMagicRenderer.enabled = false;
            portalCrystalInteriorRenderer.enabled = false;
            teleportParticles.Stop();
            foreach (GameObject laserObject in portalLasers) laserObject.SetActive(false);
        }

        // Save runs only when Scene._SetGateUnlocked returns true; this check runs on both
        // branches, including the call made from Start.
        if (Scene._SetGateUnlocked(u)) {
            Scene.Save();
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetCounter(int count, string postText = "") {
        if (counterText) {
            // For example SetCounter(3, "left") shows 3 with left on the line below; with no
            // postText the second line is empty.
            counterText.text = count.ToString() + "\n" + postText;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnTriggerStay(Collider other) {
        // OnTriggerStay repeats every physics step while the player stays inside, so OnWin and its
        // camera pull run again and again.
        if (Unlocked) {
            Player player = other.GetComponent<Player>();
            if (player != null) {
                OnWin();
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnWin() {
        _playerWon = true;

    float maxPortalDist = 3f;
    float distToPortal = Vector3.Distance(CameraController.Instance.transform.position, transform.position);
    // Within 3 units the camera covers the fraction 1 - dist/3 of the gap per call: at 1.5 units
    // it moves halfway, and at 3 it stays put.
    if (distToPortal <= maxPortalDist) {
      CameraController.Instance.transform.position = Vector3.Lerp(CameraController.Instance.transform.position, transform.position, 1f - (distToPortal / maxPortalDist));
    }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() {
        if (_unlocked && TimeManager.TimeActive) {
            _portalMeshMat.SetFloat(MAT_ID_ATTACK, portalActiveAttackAmount);
            _portalMeshMat.SetFloat(MAT_ID_OPACITY, 1f);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Hide() {
        counterText.enabled = false;
    }
}
