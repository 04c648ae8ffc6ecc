/*
 * Reports the purchase-history metric once, when the store screen starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScreenStore : MenuScreen
{
	public void Start () 
	{
		Metrics.CallEvent_PurchaseHistory();
	}

	public void Update()
	{
	}
}
