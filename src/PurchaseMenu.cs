/*
 * Runs a store screen where circus peanuts are bought through Android in-app billing or offered
 * free through Tapjoy, with a balance line read from DataAdapter. Start hooks the billing events,
 * asks whether billing works and starts a polling loop. The billing callbacks set the static flag
 * that enables the buy buttons, and they credit bought peanuts. OnGUI draws a fixed 1024x768
 * layout, and OnDestroy stops the billing service.
 */
using UnityEngine;
using System.Collections;

public class PurchaseMenu : MonoBehaviour {
	
	private const string googlePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	public AudioClip buttonClick;
	public GUISkin skin;
	public Texture2D bg;
	public Texture2D downloadFullButton;
	public Texture2D unlockLevelsButton, buy100PeanutsButton, buy250PeanutsButton;
	public Texture2D freePeanutsButton;
	public Texture2D circusPeanut;
	
	private string currentQtyString = string.Empty;
	private const string topText = "GET 100 CIRCUS PEANUTS TO UNLOCK 8 EXCITING NEW LEVELS!";
	/// <summary>
	/// Static, so it survives reloading this scene; both buy buttons send nothing until
	/// billingSupportedEvent sets it true.
	/// </summary>
	static bool billingSupported = false;
	static bool IABInitialized = false;
	
	bool bannerAdVisible = false;
	
	// Use this for initialization
	void Start () {
		updateString ();
		
		createBannerAd ();
		
		// The static guard means the handlers are added and init runs only on the first Start in a
		// process.
		if (!IABInitialized) {
			IABInitialized = true;
			IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
			IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
			
			
			// IN PRODUCTION, THESE IDS SHOULD MATCH THE ONE PUBLISHED TO ANDROID MARKET
			IABAndroid.init( googlePublicKey );
		}
		
		IABAndroid.startCheckBillingAvailableRequest();
		
		// Tapjoy
		StartCoroutine("pollTapjoyLoop");
	}
	
	
	void createBannerAd() {
		if (!bannerAdVisible) {
			bannerAdVisible = true;
		}
	}
	void destroyBannerAd() {
		if (bannerAdVisible) {
			bannerAdVisible = false;
		}
	}
	
	// <Tapjoy>
	public IEnumerator pollTapjoyLoop()
	{
		// Each pass takes five seconds: points are requested after three, and the balance text is
		// rebuilt two seconds later.
		while (true) {
			yield return new WaitForSeconds(3.0f);
			AndroidTapjoyHelper.getTapPoints(this);
			
			yield return new WaitForSeconds(2.0f);
			updateString ();
		}
	}
	// </Tapjoy>
	
	
	void OnDestroy()
	{
		// stop the billing service before we are done
		IABAndroid.stopBillingService();
		
		destroyBannerAd ();
	}
	
	void OnEnable () {
	}
	
	void OnDisable () {
	}
	
	public void updateString() {
		currentQtyString = "You have " + DataAdapter.getCircusPeanuts() + " CIRCUS PEANUTS";
	}
	
	void OnGUI () {
		// On a 2048x1536 screen the scale is 2, so every rectangle below is drawn at twice its
		// layout size and position.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3 (Screen.width/1024f, Screen.height/768f, 1f));
		// background
		GUI.DrawTexture (new Rect(0, 0, 1024, 768), bg);
		
		// Red copies 3 units right and down are drawn first, so the white text on top shows a red
		// shadow.
		GUI.color = Color.red;
		GUI.Label (new Rect(63, 63, 1000, 300), topText, skin.customStyles[3]);
		GUI.Label (new Rect(323, 153, 800, 300), currentQtyString, skin.customStyles[3]);
		
		GUI.color = Color.white;
		GUI.Label (new Rect(60, 60, 1000, 300), topText, skin.customStyles[3]);
		GUI.Label (new Rect(320, 150, 800, 300), currentQtyString, skin.customStyles[3]);
		
		GUI.DrawTexture (new Rect(760, 140, 42, 64), circusPeanut);
		
		if (GUI.Button (new Rect(270, 260, 512, 180), buy100PeanutsButton, GUIStyle.none)) {
			AudioSource.PlayClipAtPoint (buttonClick, camera.transform.position);
			if (billingSupported) {
				IABAndroid.purchaseProduct("100_circus_peanuts");
			}
		}
		
		if (GUI.Button (new Rect(270, 390, 512, 180), buy250PeanutsButton, GUIStyle.none)) {
			AudioSource.PlayClipAtPoint (buttonClick, camera.transform.position);
			if (billingSupported) {
				IABAndroid.purchaseProduct("250_circus_peanuts");
			}
		}
		
		if (GUI.Button (new Rect(270, 520, 512, 180), freePeanutsButton, GUIStyle.none)) {
			AudioSource.PlayClipAtPoint (buttonClick, camera.transform.position);
			
			AndroidTapjoyHelper.showOffers();
			destroyBannerAd();
		}
		
		if (GUI.Button (new Rect(10, 600, 184, 72), string.Empty, skin.customStyles[1])) {
			AudioSource.PlayClipAtPoint (buttonClick, camera.transform.position);
			Application.LoadLevel ("MainMenu");
		}
	}
	
	void billingSupportedEvent( bool isSupported ) {
		Debug.Log ("billingSupportedEvent: " + isSupported);
		billingSupported = isSupported;
	}
	
	void purchaseSucceededEvent(string productId) {
		Debug.Log ("PurchaseMenu purchased product: " + productId);
		// Other ids are only logged; a known id credits its amount and refreshes the text at once
		// instead of waiting for the poll loop.
		if (productId.Equals ("100_circus_peanuts")) {
			DataAdapter.addPeanuts (100);
			updateString ();
		} else if (productId.Equals ("250_circus_peanuts")) {
			DataAdapter.addPeanuts (250);
			updateString ();
		}
	}
}
