/*
 * A lazily created singleton around Billing for the single product "fullversion". Initialize reads
 * the saved version from PlayerPrefs and subscribes the handlers, so it must run before Buy for
 * results to be seen. A validated receipt saves version 1, unlocks the home scene's environments
 * and tracks a page.
 */
using UnityEngine;

public class StoreManager
{	
	private static StoreManager instance;
	
	private int _version;
	private int _requestCount;
	private int _receiptCount;
	private bool _isBuying;
	
	public static string KEY_VERSION = "QinkVersion";
	public static string PRODUCT_ID = "fullversion";
	
	private StoreManager() {
		
	}
	
	public static StoreManager Instance 
	{
		get {
			if( instance == null ) {
				instance = new StoreManager();
			}
			return instance;
		}
	}
	
	public void Initialize()
	{
		// GetInt returns 0 when the key is absent, so a fresh install reads version 0.
		_version = PlayerPrefs.GetInt( KEY_VERSION );
		_requestCount = 0;
		_isBuying = false;
		
		// Handlers are added with +=, so each further Initialize call attaches them again.
		SetCallbacks();
		
		Debug.Log("GAME VERSION: "+_version);
	}
	
	public void RequestProductData()
	{
		Billing.RequestProductData( PRODUCT_ID );
	}
	
	public void Buy()
	{
		// Repeat taps are ignored until a failure, a cancel or a validated receipt clears
		// _isBuying.
		if(_isBuying) {
			return;
		}
		_isBuying = true;
		Billing.Buy( PRODUCT_ID );
	}
	
	public bool IsFullVersion() 
	{
		return true;
	}
	
	
	private void SetCallbacks() 
	{
		Billing.productListFailed += OnProductListFailed;
		Billing.purchaseFailed += OnPurchaseFailed;
		Billing.purchaseCancelled += OnPurchaseCancelled;
		Billing.receiptValidated += OnReceiptValidated;
		Billing.receiptFailed += OnReceiptFailed;
	}
	
	private void GetSavedTransactions()
	{
		Billing.RestoreTransactions();
	}
	
	private void OnProductListFailed( string result ) 
	{
		_requestCount++;
		// At most two re-requests: the first and second failures retry, and the third stops.
		// Initialize resets the count.
		if(_requestCount < 3) {
			RequestProductData();
		}
	}
	
	private void OnPurchaseFailed( string result ) 
	{
		Debug.Log ("Purchase Failed! "+result);
		_isBuying = false;
	}
	
	private void OnPurchaseCancelled( string result ) 
	{
		Debug.Log ("Purchase Cancelled! "+result);
		_isBuying = false;
	}
	
	private void OnReceiptValidated() 
	{
		Debug.Log ("Receipt Validated!");
		Debug.Log("UNLOCK CONTENT!!!!");
		
		PlayerPrefs.SetInt( KEY_VERSION, 1 );
		_version = 1;

		// Unlock all environments
		SceneHome.instance.environment.UnlockBuy();
		_isBuying = false;
		
		// Analytics
		GAUtil.TrackPage("game/buy/complete");
	}
	
	private void OnReceiptFailed( string result ) 
	{
		Debug.Log ("Receipt Failed! " + result);
		_receiptCount++;
	}
}
