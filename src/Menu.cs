/*
 * Lays out the main menu's GUITexture buttons relative to screen size and sends ended touches to
 * scene loads, store pages, quit or a purchase restore. While a restore alert is up,
 * SetAcceptInput switches input off and only the alert's buttons respond. The restore request goes
 * by SendMessage to the store kit manager on the Locks object. RestoreFinished and RestoreFailed
 * swap the waiting alert for a result alert only if it is still showing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu : MonoBehaviour
{
	public GUITexture background;
	public GUITexture buttonOptions;
	public GUITexture buttonPlay;
	public GUITexture buttonTutorial;
	public GUITexture buttonExit;
	public GUITexture menuLogo;
	public GUITexture buttonMoreGreatGames;
	public GUITexture buttonRate;
	public GUITexture menuPicture;
	public Alert alert;
	/// <summary>
	/// Found in Start through the GameObject named "Locks".
	/// </summary>
	public Locks locks;
	public GUITexture buttonRestorePurchases;
	public bool loadingButtonActive;
	public bool popUpActive;
	/// <summary>
	/// False while a restore alert is showing, which blocks the menu buttons.
	/// </summary>
	public bool acceptInput = true;
	public GUITexture restoreWaitAlertCancel;
	public GUITexture restoreWaitAlertOk;
	
	public virtual void Start()
	{
		Resources.UnloadUnusedAssets();
		SetAcceptInput(true);
		locks = GameObject.Find("Locks").GetComponent<Locks>();
		Game.lastPlaneLocation = false;
		// The base unit is 10% of the mean screen side, so 1920x1080 gives 150 px. Most buttons
		// are then 450x150, and the button row sits at 57% of the height, 615.6 px.
		float width = Screen.height + Screen.width;
		width /= 2;
		width *= .1f;
		float height = Screen.height * .57f;
		buttonRestorePurchases.gameObject.SetActive(true);
		buttonExit.gameObject.SetActive(true);
		background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		buttonOptions.pixelInset = new Rect(Screen.width * .36f, height, width * 3, width);
		buttonPlay.pixelInset = new Rect(Screen.width * .05f, height, width * 3, width);
		buttonTutorial.pixelInset = new Rect(Screen.width * .67f, height, width * 3, width);
		buttonExit.pixelInset = new Rect(Screen.width * .67f, Screen.height * .1f, width * 3, width);
		buttonMoreGreatGames.pixelInset = new Rect(Screen.width * .65f, Screen.height * .3f, width * 4, width * 2);
		menuLogo.pixelInset = new Rect(Screen.width * .1f, Screen.height * .7f, width * 6, width * 1.4f);
		menuPicture.pixelInset = new Rect(Screen.width * 0, Screen.height * .1f, width * 8, width * 4.8f);
		// A y of 1000 screen heights puts the restore button's rect far outside the screen. The
		// button is positioned twice and the later assignment wins, as with buttonMoreGreatGames
		// at 377.
		buttonRestorePurchases.pixelInset = new Rect(Screen.width *.7f, Screen.height * 1000, width * 3, width * 3 / 6);
		buttonRate.pixelInset = new Rect(Screen.width *.7f, Screen.height *.2f, width * 3, width * 3 / 6);
		buttonMoreGreatGames.pixelInset = new Rect(Screen.width * 0.59f, Screen.height * .28f, width * 4f, width * 2f);
		buttonRestorePurchases.pixelInset = new Rect(Screen.width *.67f, Screen.height * 1000, width * 3, width * 3 / 6);
	}
	public virtual void Update()
	{
		Vector2 position = default(Vector2);
			// Only touches in the Ended phase act, so a tap fires on release.
			for(int i = 0, count = Input.touches.Length; i < count; i++){
				position = Input.touches[i].position;
				if(Input.touches[i].phase == TouchPhase.Ended){
					// While input is off, either alert button closes the alert and turns input
					// back on. The return leaves Update, so any other touches this frame are
					// skipped.
					if(acceptInput == false){
						if(restoreWaitAlertCancel.enabled == true && restoreWaitAlertCancel.HitTest(position)){
							SetAcceptInput(true);
							alert.gameObject.SetActive(false);
						}
						else if(restoreWaitAlertOk.enabled == true && restoreWaitAlertOk.HitTest(position)){
							SetAcceptInput(true);
							alert.gameObject.SetActive(false);
						}
						return;
					}
					// The else-if order sets priority when button rects overlap; only the first
					// hit acts.
					if(buttonOptions.HitTest(position) == true){
						Application.LoadLevel("MenuOptions");
					}
					else if(buttonPlay.HitTest(position) == true){
						Application.LoadLevel("MenuEnvironment");
					}
					else if(buttonExit.gameObject.activeInHierarchy == true && buttonExit.HitTest(position) == true){
						Application.Quit();
					}
					else if(buttonTutorial.HitTest(position) == true){
						Application.LoadLevel("Tutorial");
					}
					else if(buttonRestorePurchases.HitTest(position) == true){
						// The alert is deactivated, reset and set up in restoreWait mode before it
						// is shown again. Input stays locked until the alert is dismissed or
						// replaced.
						SetAcceptInput(false);
						alert.gameObject.SetActive(false);
						alert.Reset();
						alert.restoreWait = true;
						alert.Setup();
						alert.gameObject.SetActive(true);
						locks.GetComponent<AirplaneStoreKitManager>().SendMessage("RestorePurchases", gameObject);
					}
					else if(buttonMoreGreatGames.HitTest(position) == true){
						// The page opened depends on Locks.store; any other store value opens
						// nothing.
						if(Locks.store == Store.iOS)
							Application.OpenURL("itms-apps://itunes.apple.com/us/artist/example-studio/idYOUR_ARTIST_ID?uo=4");
						else if(Locks.store == Store.GooglePlay)
							Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio");
						else if(Locks.store == Store.Amazon)
							Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.selrolin.Airplane&showAll=1");
					}
					else if(buttonRate.HitTest(position) == true)
					{
						if(Locks.store == Store.iOS)
							Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
						else if (Locks.store == Store.GooglePlay)
							Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio");
						else if(Locks.store == Store.Amazon)
							Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.selrolin.Airplane&showAll=1");
					}
				}
			}
	}
	/// <summary>
	/// Keeps HighlightButton in step with the menu's own flag on five buttons; buttonRate and
	/// buttonMoreGreatGames are not changed.
	/// </summary>
	public virtual void SetAcceptInput(bool accept)
	{
		acceptInput = accept;
		buttonPlay.GetComponent<HighlightButton>().acceptInput = accept;
		buttonOptions.GetComponent<HighlightButton>().acceptInput = accept;
		buttonTutorial.GetComponent<HighlightButton>().acceptInput = accept;
		buttonExit.GetComponent<HighlightButton>().acceptInput = accept;
		buttonRestorePurchases.GetComponent<HighlightButton>().acceptInput = accept;
	}
	public virtual IEnumerator RestoreFinished()
	{
		// The active check runs once, before the six-second wait. After the wait, the waiting
		// alert is replaced by a success alert and input stays locked.
		if(alert.gameObject.activeInHierarchy == true)
		{
			yield return new WaitForSeconds(6f);
			SetAcceptInput(false);
			alert.gameObject.SetActive(false);
			alert.Reset();
			alert.restoreSuccess = true;
			alert.Setup();
			alert.gameObject.SetActive(true);
		}
	}
	public virtual void RestoreFailed()
	{
		// Does nothing if the alert was already dismissed; otherwise it shows the failure alert at
		// once.
		if(alert.gameObject.activeInHierarchy == true)
		{
			SetAcceptInput(false);
			alert.gameObject.SetActive(false);
			alert.Reset();
			alert.restoreFailed = true;
			alert.Setup();
			alert.gameObject.SetActive(true);
		}
	}
}
