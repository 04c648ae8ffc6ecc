/*
 * Hub gate that shows a locked or unlocked colour and spins while unlocked. While the player
 * stands in it before any level is beaten, it shows the win view once, after a fade delay.
 */
using Assets.UI;
using UnityEngine;

public class HubGate : MonoBehaviour
{
	public bool _unlocked;
	public Renderer gateRenderer;
	public Material _gateMat;
	public Color lockedColor;
	public Color unlockedColor;
	public float unlockedRotateSpeed;
	public bool _playerWon;

	public void Start()
	{
		if (_gateMat == null)
		{
			// A private copy of the material lets colour changes reach only this gate and not
			// other renderers sharing the original.
			_gateMat = new Material(gateRenderer.sharedMaterial);
			gateRenderer.sharedMaterial = _gateMat;
		}
		SetUnlocked(_unlocked);
		gateRenderer.UpdateVisibilityState();
	}

	public void Refresh()
	{
		int levelIndex = Singleton<GameController>.Instance.FindClosestLevelIndex(base.transform.position);
		// The first level is always open; otherwise a level opens when it or the one before it is
		// beaten, so index 3 opens if level 2 or 3 is beaten. The index-0 test runs first, so
		// levelIndex - 1 is never -1 here.
		SetUnlocked(levelIndex == 0 || StatsManager.instance.levelStats[levelIndex].beaten || StatsManager.instance.levelStats[levelIndex - 1].beaten);
	}

	public void SetUnlocked(bool u)
	{
		UnityEngine.Debug.Log("Set unlocked " + base.gameObject.name);
		if (u)
		{
			_gateMat.SetColor("_InterfaceColor", unlockedColor);
		}
		else
		{
			_gateMat.SetColor("_InterfaceColor", lockedColor);
		}
		this._unlocked = u;
	}

	public void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Player") && StatsManager.instance.NumLevelsBeat() < 1 && !_playerWon)
		{
			// Latching here stops the repeated stay event from scheduling the win more than once.
			_playerWon = true;
			Routine.RunSimple(Singleton<Configuration>.Instance.fadeDuration, OnWin);
		}
	}

	public void OnWin()
	{
		ViewController.instance.PushView(ViewType.Win);
		UnityEngine.Debug.Log("You won!");
	}

	public void Update()
	{
		if (_unlocked)
		{
			// Spins about its local forward axis at the set degrees per second.
			gateRenderer.transform.Rotate(Vector3.forward * unlockedRotateSpeed * Time.deltaTime);
		}
	}
}
