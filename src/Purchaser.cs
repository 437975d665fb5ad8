/*
 * Sets up Unity IAP once for every consumable product in the shop data and routes purchase results
 * back into the game. The store references are static, so later Purchaser instances reuse a
 * finished initialization and Start skips it. The static waitting flag is set when an
 * initialization or purchase begins and is cleared by every result callback. Update turns that
 * flag into showing or hiding a waiting overlay. Failures show ProcessFailed with ShopClosed as
 * its callback, which removes the overlay and this object.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System;
using System.Linq;

public class Purchaser : MonoBehaviour, IStoreListener
{
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	public static List<SD_Production> pruductList ;

	/// <summary>
	/// True while a store call is pending and polled by Update every frame; being static, it is
	/// shared by all instances.
	/// </summary>
	public static bool waitting;
	/// <summary>
	/// The overlay created for waitting, kept so it is created once and destroyed once.
	/// </summary>
	public static GameObject wt;

	public static List<string> msgs;

	private static System.Action<bool> et;

	void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			waitting = true;
			InitializePurchasing();
		}
	}

	void Update()
	{
		// Both branches depend on whether wt exists, so frames that keep the same flag do nothing.
		if (waitting && wt == null) {
			wt = WaittingUI.Show ();
		} else if(!waitting && wt != null) {
			DestroyImmediate (wt);
			wt = null;
		}
	}

	public void CheckInit()
	{
		// CheckInit is reached through Invoke five seconds after initialization starts. If the
		// store has not answered by then, the failure path runs with -1 cast to the enum, so the
		// overlay closes and the shop shuts.
		if (!IsInitialized())
		{
			OnInitializeFailed ((InitializationFailureReason)(-1));
		}
	}
		
	public void InitializePurchasing()
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}
		// The shop table is the catalogue, and its keys are both the general product ids and what
		// ProcessPurchase matches against.
		pruductList = MainData.Instance.dataManager_Shop.sd_Productions.Values.ToList();
		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Add a product to sell / restore by way of its identifier, associating the general identifier
		// with its store-specific identifiers.
		foreach(SD_Production product in pruductList)
		{
			// Each product is registered as consumable. On Google Play its store id is the key
			// with a fixed package prefix, and on the Mac App Store it is the bare key.
			builder.AddProduct(product.key, ProductType.Consumable, new IDs{
				{"com.torvevik.funnydrillers."+product.key , GooglePlay.Name}, 
				{product.key, MacAppStore.Name}
			});
		}

		// Kick off the remainder of the set-up with an asynchrous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);

		// CheckInit runs once after 5 seconds even when OnInitialized has already come back, and
		// in that case it does nothing.
		Invoke ("CheckInit", 5f);
	}

	public bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public static void AddMsg(string newMsg)
	{
	}

	public void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				// Set before InitiatePurchase so the overlay appears; ProcessPurchase or
				// OnPurchaseFailed clears it.
				waitting = true;
				AddMsg(String.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
				// ... report the product look-up failure situation  
				ProcessFailed.Show(ShopClosed);
				AddMsg("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else
		{
			// ... report the fact Purchasing has not succeeded initializing yet.
			MessageBox.ShowOK ("Shop", "Not initialized.Please try later.", null);
			AddMsg("BuyProductID FAIL. Not initialized.");
		}
	}

	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring.
			AddMsg("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			AddMsg("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				AddMsg("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			AddMsg("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		waitting = false;
		AddMsg("OnInitialized: PASS");
		Debug.Log ("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason.
		AddMsg("OnInitializeFailed InitializationFailureReason:" + error);
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
		waitting = false;
		// Also reached from CheckInit on timeout, so the waiting flag is cleared here as well.
		ProcessFailed.Show(ShopClosed);
	}


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A consumable product has been purchased by this user.
		waitting = false;

		// Matches the store's product id against the shop keys; an id with no entry goes to the
		// failure branch.
		var product = pruductList.FirstOrDefault(p => p.key.Equals(args.purchasedProduct.definition.id));
		if (product != null)
		{
			AddMsg(String.Format("ProcessPurchase: PASS. Product: '{0}'", product.key));
			// The matched record is handed to SD_Production.Recharge before the transaction is
			// reported complete.
			SD_Production.Recharge (product);
		}
		else
			// the purchased product do not match any in our list
		{
			AddMsg(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
			ProcessFailed.Show(ShopClosed);
		}
		// Complete is returned for unrecognized products too, so the store keeps no transaction
		// pending.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		waitting = false;
		// A product purchase attempt did not succeed.
		ProcessFailed.Show(ShopClosed);
	}

	public void ShopClosed()
	{
		// Clears the overlay here rather than waiting for Update, because this object is destroyed
		// on the next line.
		if (wt != null) {
			DestroyImmediate (wt);
			wt = null;
		}
		// The static store references outlive this object, so a new Purchaser does not initialize
		// again.
		DestroyImmediate(gameObject);
	}
}
