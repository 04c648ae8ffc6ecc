/*
 * A localizable component holding a container transform, untyped control-mapper references and a
 * delay count, reached through the shared localized-text interface.
 */
using UnityEngine;
using TMPro;

public class TorvaBexLocalizeRebindControls : MonoBehaviour, TorvaBexLocalizedTextObject_Interface
{
	public Transform container;

    public object controlMapper;
    public object controlMapperReference;
    public object keys;

	public int delay = 3;

    public void Start ()
	{
		
	}
	public void Update ()
	{

		
	}

	
	public void ChangeFont ()
	{
	}
	public void Localize ()
	{
	}
	
	public void SetKey (string key)
	{
	}	
}
