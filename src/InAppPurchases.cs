using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP listener for the single non-consumable remove-ads product. Instance is whichever copy
/// ran Awake last.
/// </summary>
public class InAppPurchases : MonoBehaviour, IStoreListener
{ 
	public Action AdsRemoved;
	public Action<bool> Restore;

	/// <summary>
	/// Static, so they are shared across instances of this component; IsInitialized requires both
	/// to be set.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	private static string NoAdsInApp = "fmg.maketen.noads";
	
	//Singleton
	static InAppPurchases instance = null;
	public static InAppPurchases Instance
	{
		get {return instance;}
	}
	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Does nothing when purchasing is switched off in the build or is already set up. The result
	/// arrives later in OnInitialized or OnInitializeFailed.
	/// </summary>
	public void InitializePurchasing ()
	{
		if (BuildConfig.INAPP_OFF) {
			return;
		}

		if (IsInitialized ()) {
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(NoAdsInApp, ProductType.NonConsumable);

		UnityPurchasing.Initialize(this, builder);
		FMLogger.vAds("init purchasing");
	}

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyNoAds()
	{
		BuyProductID(NoAdsInApp);
	}

	private void BuyProductID(string productId)
	{

		if (IsInitialized())
		{

			// Product is null if the store does not know the ID, and availableToPurchase is false
			// if the store reported it unavailable.
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				FMLogger.vAds(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				FMLogger.vAds("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}

		else
		{
			FMLogger.vAds("BuyProductID FAIL. Not initialized.");
		}
	}
	
	
	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized ()) {
			FMLogger.vAds ("RestorePurchases FAIL. Not initialized.");
			return;
		}
		
		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer) {
			FMLogger.vAds ("RestorePurchases started ...");
			
			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions ((result) => {
				// Restore only reports whether the restore request succeeded. Restored products
				// arrive separately through ProcessPurchase.
				if(Restore != null) {
					Restore(result);
				}
				FMLogger.vAds ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} else {
			FMLogger.vAds ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}
	
	
	//  
	// --- IStoreListener
	//
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		FMLogger.vAds("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		FMLogger.vAds("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Runs for new and restored purchases alike. Setting AdsDisabled again is harmless because its
	/// setter ignores repeats.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A non-consumable product has been purchased by this user.
		if (string.Equals(args.purchasedProduct.definition.id, NoAdsInApp, StringComparison.Ordinal))
		{
			FMLogger.vAds(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			AnalyticsManager.Log("InAppSucces_" + args.purchasedProduct.definition.id);
			// Unlock the user's NoAds in game.
			GeneralSettings.AdsDisabled = true;
			// Raised on every recognized delivery, including restores.
			if(AdsRemoved != null) {
				AdsRemoved();
			}
		}
		else {
			// Unknown products are still returned as Complete below, so the store will not deliver
			// them again.
			FMLogger.vAds(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		FMLogger.vAds(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
		                            product.definition.storeSpecificId, failureReason));
		// Logged by product id, while the log line above uses the store-specific id.
		AnalyticsManager.Log("InAppFail_" + product.definition.id);
	}
}
