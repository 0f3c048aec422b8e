/*
 * Gates the asylum scene behind the "full_game" in-app product. Awake subscribes the connect and
 * purchase handlers, Start connects with the product list, and the connect handler then loads
 * inventory. A click loads the scene at once when GetPurchase returns a record; otherwise it
 * starts a purchase if the store is connected, inventory is loaded and no purchase is running. A
 * purchase result not marked failed loads the scene the same way.
 */
using System.Collections.Generic;
using UnityEngine;

using IAPC.Android.Core;
using IAPC.Android.Util;

public class FullGameButton : MonoBehaviour
{	
	public GameObject sceneParent;
	public GameObject loadingLabel;
	
	public List<GameObject> gui = new List<GameObject>();
	
	/// <summary>
	/// Product IDs handed to Connect; the rest of the class repeats the "full_game" literal.
	/// </summary>
	string[] skus = {"full_game"};
	
	/* modify toyour own base64EncodedPublicKey string here: */
	string base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
	
	/// <summary>
	/// Subscribing in Awake attaches both handlers before Start calls Connect.
	/// </summary>
	void Awake()
	{
		IAPCross.Instance.OnConnectCompleteEvent 	+= HandleOnConnectCompleteEvent;
		IAPCross.Instance.OnPurchaseCompleteEvent 	+= HandleOnPurchaseCompleteEvent;
	}

	void Start()
	{
		IAPCross.Instance.Connect(skus, base64EncodedPublicKey);
	}

    void OnClick()
    {
		if(IAPCross.Instance.GetPurchase("full_game") != null)
		{
			foreach(GameObject g in gui)
			{
				g.SetActive(false);	
			}
			
			sceneParent.SetActive(false);
			loadingLabel.SetActive(true);
      		Application.LoadLevel("Asylum Scene");
		}
		
		else
		{
			// Without a loaded inventory, or with a purchase already running, this branch does
			// nothing.
			if (IAPCross.Instance.IsConnected && IAPCross.Instance.IsInventoryLoaded && !IAPCross.Instance.IsPuchaseInProgress)
			{
				IAPCross.Instance.Purchase("full_game");
			}
			
			// this is a fail safe in case above connecting fails
			if (!IAPCross.Instance.IsConnected && !IAPCross.Instance.IsConnectInProgress)
			{
				// The readiness checks below run straight after Connect, within the same click.
				IAPCross.Instance.Connect(skus, base64EncodedPublicKey);
				
				if (IAPCross.Instance.IsConnected && !IAPCross.Instance.IsInventoryLoaded && !IAPCross.Instance.IsInventoryLoadInProgress)
				{
					IAPCross.Instance.LoadInventory();
				}
				
				if (IAPCross.Instance.IsConnected && IAPCross.Instance.IsInventoryLoaded && !IAPCross.Instance.IsPuchaseInProgress)
				{
					IAPCross.Instance.Purchase("full_game");
				}
			}	
		}
    }
	
	/// <summary>
	/// Chains inventory loading after a connect, skipped when inventory is already loaded or
	/// loading.
	/// </summary>
	void HandleOnConnectCompleteEvent (IAPCrossResult result)
	{
        if (IAPCross.Instance.IsConnected && !IAPCross.Instance.IsInventoryLoaded && !IAPCross.Instance.IsInventoryLoadInProgress)
        {
            IAPCross.Instance.LoadInventory();
        }
    }

	void HandleOnPurchaseCompleteEvent (IAPCrossResult result, Purchase purchase)
	{
		if(!result.IsFailed)
		{
			foreach(GameObject g in gui)
			{
				g.SetActive(false);	
			}
			
			sceneParent.SetActive(false);
			loadingLabel.SetActive(true);
        	Application.LoadLevel("Asylum Scene");
		}
    }
	
	/// <summary>
	/// The store outlives the menu, so the handlers leave with this button; a menu loaded again
	/// attaches its own.
	/// </summary>
	void OnDestroy()
	{
		IAPCross.Instance.OnConnectCompleteEvent 	-= HandleOnConnectCompleteEvent;
		IAPCross.Instance.OnPurchaseCompleteEvent 	-= HandleOnPurchaseCompleteEvent;
	}
	
	void OnApplicationQuit()
    {
		// must call IAPCross.Instance.Dispose when app gets done using IAP or on app quit
		IAPCross.Instance.Dispose();
	}
}
