// Stand-in for the Ultimate Mobile billing plug-in: no store here. Connect succeeds; every purchase
// is answered not paid at the end of the frame, unless a test has set answerPaid. The product list
// is the game's settings, filled by the GameEssential scene as the plug-in's settings asset would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppProduct
{
	public string id;
}

public class UltimateMobileSettings
{
	public static readonly UltimateMobileSettings Instance = new UltimateMobileSettings();
	public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();
}

public class UM_BaseResult
{
	public bool isSuccess;
}

public class UM_BillingConnectionResult : UM_BaseResult { }

public class UM_PurchaseResult : UM_BaseResult
{
	public UM_InAppProduct product;
}

public class UM_InAppClient
{
	/// <summary>Only a test's own call sets it: purchases are then answered paid.</summary>
	internal static bool answerPaid;

	public bool IsConnected { get; private set; }
	public event Action<UM_PurchaseResult> OnPurchaseFinished = delegate { };
	public event Action<UM_BillingConnectionResult> OnServiceConnected = delegate { };
	public event Action<UM_BaseResult> OnRestoreFinished = delegate { };

	public void Connect()
	{
		IsConnected = true;
		Debug.Log("UM_InAppClient: connected");
		OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
	}

	public void Purchase(string id)
	{
		UM_InAppProduct product = UltimateMobileSettings.Instance.InAppProducts.Find(p => p.id == id);
		bool paid = answerPaid && IsConnected && product != null;
		Host.After(0, () => {
			Debug.Log("UM_InAppClient: purchase " + id + (paid ? " paid" : " not paid"));
			OnPurchaseFinished(new UM_PurchaseResult { isSuccess = paid, product = product });
		});
	}
}

public class UM_InAppPurchaseManager
{
	public static readonly UM_InAppPurchaseManager instance = new UM_InAppPurchaseManager();
	static UM_InAppClient client;

	public static UM_InAppClient Client { get { return client ?? (client = new UM_InAppClient()); } }
	public static UM_InAppClient _Client { get { return client; } }

	public void Purchase(string id) { Client.Purchase(id); }

	internal static void Reset()
	{
		client = null;
		UM_InAppClient.answerPaid = false;
		UltimateMobileSettings.Instance.InAppProducts.Clear();
	}
}
