// Stand-in for the Android in-app billing plug-in (IAPC.Android.Core / IAPC.Android.Util), which
// is not rebuilt: the store connects at once and answers every purchase unpaid, so nothing becomes
// owned. Only a test's own call to RecordOwnedForTest or PayNextPurchaseForTest marks an item as
// owned.
using System;
using System.Collections.Generic;
using IAPC.Android.Util;

namespace IAPC.Android.Core
{
	public class IAPCross
	{
		static readonly IAPCross instance = new IAPCross();
		readonly HashSet<string> owned = new HashSet<string>();
		bool payNextForTest;

		public static IAPCross Instance { get { return instance; } }

		public event Action<IAPCrossResult> OnConnectCompleteEvent;
		public event Action<IAPCrossResult, Purchase> OnPurchaseCompleteEvent;

		public bool IsConnected { get; private set; }
		public bool IsConnectInProgress { get; private set; }
		public bool IsInventoryLoaded { get; private set; }
		public bool IsInventoryLoadInProgress { get; private set; }
		public bool IsPuchaseInProgress { get; private set; }

		/// <summary>Connects at once; the key is not checked.</summary>
		public void Connect(string[] skus, string publicKey)
		{
			IsConnectInProgress = true;
			IsConnected = true;
			IsConnectInProgress = false;
			if (OnConnectCompleteEvent != null)
			{
				OnConnectCompleteEvent(new IAPCrossResult(false));
			}
		}

		public void LoadInventory()
		{
			IsInventoryLoadInProgress = true;
			IsInventoryLoaded = IsConnected;
			IsInventoryLoadInProgress = false;
		}

		/// <summary>The owned item's purchase once the inventory is loaded, else null.</summary>
		public Purchase GetPurchase(string sku)
		{
			return IsInventoryLoaded && owned.Contains(sku) ? new Purchase() : null;
		}

		/// <summary>Answers unpaid, a failed result and no purchase, unless a test paid for this one.</summary>
		public void Purchase(string sku)
		{
			IsPuchaseInProgress = true;
			IsPuchaseInProgress = false;
			bool paid = payNextForTest;
			payNextForTest = false;
			if (paid)
			{
				owned.Add(sku);
			}
			if (OnPurchaseCompleteEvent != null)
			{
				OnPurchaseCompleteEvent(new IAPCrossResult(!paid), paid ? new Purchase() : null);
			}
		}

		public void Dispose()
		{
			IsConnected = false;
			IsInventoryLoaded = false;
		}

		/// <summary>For tests only: records the item as owned. No start, setting or scene calls it.</summary>
		public void RecordOwnedForTest(string sku)
		{
			owned.Add(sku);
		}

		/// <summary>For tests only: the next purchase is paid. No start, setting or scene calls it.</summary>
		public void PayNextPurchaseForTest()
		{
			payNextForTest = true;
		}
	}
}

namespace IAPC.Android.Util
{
	public class IAPCrossResult
	{
		public IAPCrossResult(bool failed)
		{
			IsFailed = failed;
		}

		public bool IsFailed { get; private set; }
	}

	public class Purchase
	{
	}
}
