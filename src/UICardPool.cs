/*
 * A plain class, not a MonoBehaviour, that pools UICard instances made from one prefab.
 * RequestCard takes the first free card, reparents it if asked, calls SetCard and activates it.
 * ReleaseCard returns a card to the free list under the pool transform. With AutoResize on, an
 * empty free list grows by one instance per request; with it off, RequestCard returns null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class UICardPool
{
	public bool AutoResize
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return this._autoResize;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this._autoResize = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Initialise(GameObject prefab, Transform poolTransform, int poolSize = 5)
	{
		this._poolSize = poolSize;
		this._prefab = prefab;
		this._poolTransform = poolTransform;
		this._instances = new List<UICard>();
		this._availableInstances = new List<UICard>();
		for (int i = 0; i < this._poolSize; i++)
		{
			UICard component = UnityEngine.Object.Instantiate<GameObject>(this._prefab, poolTransform).GetComponent<UICard>();
			component.gameObject.name = "UICard #" + i;
			this._instances.Add(component);
			this._availableInstances.Add(component);
		}
		// Auto-resize is turned on after every Initialise.
		this.AutoResize = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public UICard RequestCard(PlayerCard cardData, Transform parentTransform = null)
	{
		if (this._availableInstances.Count <= 0)
		{
			if (!this.AutoResize)
			{
				return null;
			}
			// The new card is created under parentTransform (null puts it at the scene root) and
			// named by the total count, so the sixth card of a pool of five becomes UICard #5.
			UICard component = UnityEngine.Object.Instantiate<GameObject>(this._prefab, parentTransform).GetComponent<UICard>();
			component.gameObject.name = "UICard #" + (this._availableInstances.Count + this._instances.Count);
			this._instances.Add(component);
			this._availableInstances.Add(component);
			this._poolSize++;
		}
		UICard card = this._availableInstances[0];
		this._availableInstances.Remove(card);
		if (parentTransform != null)
		{
			card.transform.SetParent(parentTransform);
		}
		card.SetCard(cardData, false, false);
		card.gameObject.SetActive(true);
		return card;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ReleaseCard(UICard card, bool shouldDeactivate = true)
	{
		// Cards that are already free, or that this pool never made, are rejected with an error,
		// so releasing twice cannot add a duplicate.
		if (!this._availableInstances.Contains(card) && this._instances.Contains(card))
		{
			if (shouldDeactivate)
			{
				card.gameObject.SetActive(false);
			}
			if (card.transform.parent != this._poolTransform)
			{
				card.transform.SetParent(this._poolTransform);
			}
			this._availableInstances.Add(card);
			return;
		}
		Debug.LogError("Card " + card.gameObject.name + " does not belong to this pool!");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DestroyAll()
	{
		// Both lists are emptied at once, while Unity's Destroy removes the objects at the end of
		// the frame.
		this._availableInstances.Clear();
		for (int i = 0; i < this._instances.Count; i++)
		{
			UnityEngine.Object.Destroy(this._instances[i].gameObject);
		}
		this._instances.Clear();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy()
	{
		this.DestroyAll();
	}

	public bool _autoResize;

	public int _poolSize = 5;

	public GameObject _prefab;

	public List<UICard> _instances;

	public List<UICard> _availableInstances;

	private Transform _poolTransform;
}
