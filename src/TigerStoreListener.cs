using UnityEngine;
using System.Collections;

public class TigerStoreListener : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		gameObject.name = GetType().ToString();
		GameObject.DontDestroyOnLoad(this);		
	}

	#region android  
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		IABAndroidManager.billingSupportedEvent				+= billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent	+= purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent			+= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent			+= purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent				+= purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent				+= purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent			+= transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent		+= transactionRestoreFailedEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		IABAndroidManager.billingSupportedEvent				-= billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent	-= purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent			-= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent			-= purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent				-= purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent				-= purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent			-= transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent		-= transactionRestoreFailedEvent;
	}

	void OnGUI()
	{

	}

	// fired when checking the billing support status. 
	void billingSupportedEvent( bool isSupported )
	{
		if(isSupported){
			TGameManager.instance.buyMsg = string.Empty;
			TGameManager.inAppMenu = true;
			TGameManager.instance.waitingProducts = false;
		}else{
			TGameManager.instance.buyMsg = "Billing is not supported.";
		}
	}

	// fired after all purchase signatures are verified upon startup
	void purchaseSignatureVerifiedEvent( Hashtable payload )
	{
	}

	// fired after a new purchase happens
	void purchaseSucceededEvent( string productId, string developerPayload )
	{		
		TGameManager.instance.waitingProducts = false;
		if(productId == TGameManager.TIGERPACK){

			PlayerPrefs.SetInt(TGameManager.TIGERPACK,1);
			TGameManager.instance.tigerpackbuy = true;
			TGameManager.msgBooster = "Xp Booster enabled";

		}else if(productId == TGameManager.COINSPACK){

			int  grana  = 50;
			if(PlayerPrefs.HasKey("grana")){
				grana =PlayerPrefs.GetInt("grana");
			}
			grana+= 5000;
			PlayerPrefs.SetInt("grana",grana);
		}
		TGameManager.instance.buyMsg = "Purchase Succeeded: " + productId;
	}

	// fired after a purchast cancellation
	void purchaseCancelledEvent( string productId, string developerPayload )
	{
		TGameManager.instance.waitingProducts = false;
		TGameManager.instance.buyMsg = "Purchase cancelled: " + productId;
	}

	// fired after an item is refunded
	void purchaseRefundedEvent( string productId, string developerPayload )
	{
		TGameManager.instance.waitingProducts = false;
		if(productId == TGameManager.TIGERPACK){
			PlayerPrefs.DeleteKey(TGameManager.TIGERPACK);
			TGameManager.instance.tigerpackbuy = false;
		}
    
	}

	// fired after a failed purchase
	void purchaseFailedEvent( string productId, string developerPayload )
	{
		TGameManager.instance.waitingProducts = false;
		TGameManager.instance.buyMsg = "Purchase Failed: " +  productId;
	}

	// fired when the restore transactions call completes
	void transactionsRestoredEvent()
	{
	    TGameManager.instance.buyMsg = " Transactions Restored";
		PlayerPrefs.SetInt("restoreinapp",1);
		TGameManager.instance.isCallRestore=false;
		TGameManager.instance.waitingProducts = false;
	}

	// fired when the restore transactions call fails
	void transactionRestoreFailedEvent(string error)
	{
		TGameManager.instance.buyMsg = "Transaction Restore Failed " + error;
		TGameManager.instance.isCallRestore=false;
		TGameManager.instance.waitingProducts = false;
	}
	#endregion


	void OnApplicationQuit() {
		#if UNITY_ANDROID
		IABAndroid.stopBillingService();
		#endif
	}

}
