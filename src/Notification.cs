/*
 * Drives one modal popup and one loading progress bar on a shared canvas. OpenPopUp sets the
 * buttons, their localized labels and the one visible icon for a TYPE, records CURRENT_ACTION,
 * fades the backdrop in and zooms the popup in. Submit then acts on CURRENT_ACTION and closes
 * through _ClosingPopUp, which waits out any running fade, zooms out, hides the canvas and invokes
 * a callback. The static flags isOpened, isNotificationZoomBusy and isNotificationFadeBusy link
 * these coroutines, and isClicked blocks repeat submits until a close callback clears it. The
 * progress bar path animates through the Actions helpers instead, so it leaves the busy flags
 * alone.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Analytics = com.ralvetro.services.Analytics;

public class Notification : TimeScaleIndependentUpdate {

	/// <summary>
	/// The first Awake sets this and later instances leave it unchanged.
	/// </summary>
	public static Notification Instance;

	/// <summary>
	/// OpenPopUp sets this, and it is cleared only at the end of _ClosingPopUp; while it is false,
	/// _ClosingPopUp skips its enlarge step.
	/// </summary>
	public static bool isOpened;
	/// <summary>
	/// True while any _ZoomTo runs; because the flag is shared, a zoom still running from another
	/// open or close makes _ShowingPopUp return without animating.
	/// </summary>
	public static bool isNotificationZoomBusy;
	/// <summary>
	/// Shared by every _FadeTo run; while it is true, _ClosingPopUp waits before closing.
	/// </summary>
	public static bool isNotificationFadeBusy;
	/// <summary>
	/// Set by OneTimeWowPopUps and reset in Awake.
	/// </summary>
	public static bool timeToShowWow;

	public GameObject canvas;
	public Canvas _canvas;
	public Image characterImage;
	public Text rubyCount;

	public enum TYPE
	{
		ERROR,
		SUCCESS,
		RATE,
		REVIVAL,
		COIN_REVIVAL,
		ERROR_REVIVAL,
		PAUSE,
		WOW,
		EXIT,
		CHARACTER_UNLOCK,
		RUBY
	};

	/// <summary>
	/// Chooses Submit's branch and whether ClosePopUp adds to the stored rate count.
	/// </summary>
	public  TYPE CURRENT_ACTION;

	//UI PopUps Particles

	public Image NotificationPanel;
	public Text UIPopUpTitle;
	public Text UIPopUpDescription;
	public GameObject UIParentPopUp;
	public GameObject UIRateImage;
	public GameObject UIRevivalImage;
	public GameObject UICoinRevivalImage;
	public GameObject UISuccessImage;
	public GameObject UIErrorImage;
	public GameObject UIPAUSEImage;
	public GameObject UIWowImage;
	public GameObject UICharacterImage;
	public GameObject UIRuby;
	public ParticleSystem rubyParticle;

	/// <summary>
	/// Index 2 is the single OK button, 0 and 1 form a two-button pair, and 3 is shown only for
	/// WOW; the code indexes buttons up to 3 and buttonTexts up to 2.
	/// </summary>
	public GameObject[] buttons;
	public Text[] buttonTexts;

	public GameObject UIParentProgressBar;
	public GameObject UIProgressBarLoading;
	public Image UIProgressBarPanel;

	/// <summary>
	/// Guards Submit against repeat presses; the callbacks passed to ClosePopUp clear it.
	/// </summary>
	bool isClicked;

	/// <summary>
	/// One-shot: ClosePopUp reloads level 0 and then clears it.
	/// </summary>
	public bool isToReload;

	protected override void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}

		pauseWhenGameIsPaused = false;

		// Static fields survive scene loads, so Awake resets them; a fade or zoom cut off mid-way
		// by a destroyed instance would otherwise keep _ClosingPopUp waiting or stop _ShowingPopUp
		// from animating.
		isNotificationZoomBusy=false;
		isNotificationFadeBusy=false;
		timeToShowWow = false;
	}
	protected override void Update () 
	{
		base.Update();
	}

	//ProgressBar
	public void ShowProgressBar(System.Action<bool> isShowing)
	{
		StartCoroutine( _ShowingProgressBar(isShowing));
	}
	
	public void HideProgressBar()
	{
		StartCoroutine(_HidingProgressBar());
	}


	//PopUps
	public void OpenPopUp(string title,string description,TYPE T,bool isToReload=false){

		if (Navigation.Instance.isInLoading) {
			return;
		}

		this.isToReload = isToReload;
		// Reassigned on each open so the canvas renders with whichever camera is main at that
		// moment.
		_canvas.worldCamera = Camera.main;
		isOpened = true;
		canvas.SetActive (true);
		// Fades to 0.9 alpha; this sets isNotificationFadeBusy, so a close requested within 0.2 s
		// waits for it.
		StartCoroutine(_FadeTo(NotificationPanel,0.9f,0.2f));
		UIPopUpTitle.text=title;
		UIPopUpDescription.text=description;
		// Each case sets which buttons show, their labels, CURRENT_ACTION and exactly one active
		// icon; every case but PAUSE starts the zoom-in coroutine.
		switch(T)
		{
		case TYPE.SUCCESS:
			buttons[0].SetActive(false);
			buttons[1].SetActive(false);
			buttons[2].SetActive(true);
			buttons[3].SetActive(false);
			buttonTexts[2].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
			CURRENT_ACTION = TYPE.SUCCESS;

			UISuccessImage.SetActive(true);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(false);
			UIPAUSEImage.SetActive(false);
			UIRateImage.SetActive(false);
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(false);

			StartCoroutine (_ShowingPopUp());
			break;

		case TYPE.ERROR:
			buttons[0].SetActive(false);
			buttons[1].SetActive(false);
			buttons[2].SetActive(true);
			buttons[3].SetActive(false);
			buttonTexts[2].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
			CURRENT_ACTION = TYPE.ERROR;

			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(true);
			UIRateImage.SetActive(false);
			UIPAUSEImage.SetActive(false);
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(false);

			StartCoroutine (_ShowingPopUp());
			break;
			
		// Stores ERROR rather than CHARACTER_UNLOCK, so Submit closes this popup exactly as it
		// closes an error; only the icon differs.
		case TYPE.CHARACTER_UNLOCK:
			buttons[0].SetActive(false);
			buttons[1].SetActive(false);
			buttons[2].SetActive(true);
			buttons[3].SetActive(false);
			buttonTexts[2].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
			CURRENT_ACTION = TYPE.ERROR;
			
			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(false);
			UIRateImage.SetActive(false);
			UIPAUSEImage.SetActive(false);
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(true);
			UIRuby.SetActive(false);
			
			StartCoroutine (_ShowingPopUp());
			break;

		case TYPE.RUBY:
			buttons[0].SetActive(false);
			buttons[1].SetActive(false);
			buttons[2].SetActive(true);
			buttons[3].SetActive(false);
			buttonTexts[2].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
			CURRENT_ACTION = TYPE.RUBY;
			
			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(false);
			UIRateImage.SetActive(false);
			UIPAUSEImage.SetActive(false);
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(true);
			
			StartCoroutine (_ShowingPopUp());
			// RUBY is the only type that also plays a particle effect.
			rubyParticle.Play();
			break;		

		case TYPE.ERROR_REVIVAL:
			buttons[0].SetActive(false);
			buttons[1].SetActive(false);
			buttons[2].SetActive(true);
			buttons[3].SetActive(false);
			buttonTexts[2].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
			CURRENT_ACTION = TYPE.ERROR_REVIVAL;
			
			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(true);
			UIRateImage.SetActive(false);
			UIPAUSEImage.SetActive(false);
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(false);

			StartCoroutine (_ShowingPopUp());
			break;


		case TYPE.REVIVAL:
			buttons[0].SetActive(true);
			buttons[1].SetActive(true);
			buttons[2].SetActive(false);
			buttons[3].SetActive(false);
			buttonTexts[0].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume));
			buttonTexts[1].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
			
			CURRENT_ACTION = TYPE.REVIVAL;

			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(true);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(false);
			UIRateImage.SetActive(false);
			UIPAUSEImage.SetActive(false);
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(false);

			StartCoroutine (_ShowingPopUp());
			break;

		case TYPE.COIN_REVIVAL:
			buttons[0].SetActive(true);
			buttons[1].SetActive(true);
			buttons[2].SetActive(false);
			buttons[3].SetActive(false);
			buttonTexts[0].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume));
			buttonTexts[1].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
			
			CURRENT_ACTION = TYPE.COIN_REVIVAL;
			
			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(true);
			UIErrorImage.SetActive(false);
			UIRateImage.SetActive(false);
			UIPAUSEImage.SetActive(false);
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(false);
			
			StartCoroutine (_ShowingPopUp());
			break;
		
		case TYPE.RATE:
			buttons[0].SetActive(true);
			buttons[1].SetActive(true);
			buttons[2].SetActive(false);
			buttons[3].SetActive(false);
			buttonTexts[0].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.yes));
			buttonTexts[1].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.later));
			CURRENT_ACTION = TYPE.RATE;

			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(false);
			UIRateImage.SetActive(true);
			UIPAUSEImage.SetActive(false);
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(false);

			StartCoroutine (_ShowingPopUp());
			break;

		// PAUSE skips the animation: ShowingPopUP sets full scale and the backdrop alpha at once,
		// after the coroutine fade above has started.
		case TYPE.PAUSE:
			buttons[0].SetActive(false);
			buttons[1].SetActive(false);
			buttons[2].SetActive(true);
			buttons[3].SetActive(false);
			buttonTexts[2].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.ok));
			CURRENT_ACTION = TYPE.PAUSE;

			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(false);
			UIRateImage.SetActive(false);
			UIPAUSEImage.SetActive(true);
			UIPAUSEImage.transform.localScale=PV.V_1_1_1;
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(false);
			ShowingPopUP ();
			break;
		// WOW shows buttons 1 and 3 together with the WOW icon.
		case TYPE.WOW:
			buttons[0].SetActive(false);
			buttons[1].SetActive(true);
			buttons[2].SetActive(false);
			buttons[3].SetActive(true);
			buttonTexts[0].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.share));
			buttonTexts[1].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
			CURRENT_ACTION = TYPE.WOW;
			
			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(false);
			UIRateImage.SetActive(false);
			UIPAUSEImage.SetActive(false);
			UIWowImage.SetActive(true);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(false);
			
			StartCoroutine (_ShowingPopUp());
			break;
			
		// EXIT shows the error icon with a yes and no pair.
		case TYPE.EXIT:
			buttons[0].SetActive(true);
			buttons[1].SetActive(true);
			buttons[2].SetActive(false);
			buttons[3].SetActive(false);
			buttonTexts[0].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.yes));
			buttonTexts[1].text=Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.no));
			
			CURRENT_ACTION = TYPE.EXIT;
			
			UISuccessImage.SetActive(false);
			UIRevivalImage.SetActive(false);
			UICoinRevivalImage.SetActive(false);
			UIErrorImage.SetActive(true);
			UIRateImage.SetActive(false);
			UIPAUSEImage.SetActive(false);
			UIWowImage.SetActive(false);
			UICharacterImage.SetActive(false);
			UIRuby.SetActive(false);
			
			StartCoroutine (_ShowingPopUp());
			break;
		}
	}

	/// <summary>
	/// Resuming and clearing the gameplay flags happen only when the time scale is 0, so
	/// loadGameModes has no effect on an unpaused game.
	/// </summary>
	public void ClosePopUp(bool loadGameModes=false) {
		if(Time.timeScale==0) {
			GameManager.Instance.DoResume();
			if(loadGameModes){
				GlobalData.isInGamePlay=false;
				GlobalData.isGameOver=false;
				GlobalData.isInTutorial=false;
			}

			

		}

		if (isToReload) {
			isToReload=false;
			// The level load starts before the close animation runs.
			Navigation.Instance.LoadLevel(0,true);
		}

		if (CURRENT_ACTION==TYPE.RATE) {
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first RATE close stores
			// exactly CONSTRAIN.RATE_GAME_PLAY_COUNT, and each later one adds that amount again.
			int count = PlayerPrefs.GetInt("rate_at_gameplay_key");
			count +=CONSTRAIN.RATE_GAME_PLAY_COUNT;
			PlayerPrefs.SetInt("rate_at_gameplay_key", count);
		}
		
		StartCoroutine(_ClosingPopUp((isClosed)=> {GlobalData.isInPause=false;isClicked=false;}));
	}

	/// <summary>
	/// Only animates the close and calls done: unlike the bool overload, it does no resume, reload
	/// or rate counting.
	/// </summary>
	public void ClosePopUp(System.Action<bool> done) {
		StartCoroutine(_ClosingPopUp(done));
	}

	public void Submit(bool loadMainMenu=false)
	{
		if (!isClicked) {
			isClicked=true;

			switch (CURRENT_ACTION)
			{
			case TYPE.SUCCESS:
				ClosePopUp((isClosed)=> {isClicked=false;});
				break;
			case TYPE.ERROR:ClosePopUp((isClosed)=> {isClicked=false;});
				break;
			case TYPE.ERROR_REVIVAL:ClosePopUp((isClosed)=> {isClicked=false;});
				break;
			// Opens the rating only after the popup has finished closing, then stops further rate
			// offers.
			case TYPE.RATE:
				ClosePopUp((isClosed)=> {
					RateApp.Rate ();
					isClicked=false;
					RateApp.DoNotShowRateOffer ();
				});
				break;
			case TYPE.REVIVAL:
				ClosePopUp((isClosed)=> {
					// Watch ad
					Analytics.AnalyticsService.Report("Expert_Revival_Took_By_Video");
					// Revives only when the ad service reports the video finished; otherwise the
					// player stays dead.
					AdService.ShowVideoAd((isVideoFinished)=>{if (isVideoFinished) GameManager.Instance.DoRevive();});
					isClicked=false;
				});
				break;

			case TYPE.COIN_REVIVAL:
				ClosePopUp((isClosed)=> {
					Store.Take("vc",25);
					GameManager.Instance.DoRevive();
					isClicked=false;
				});
				break;

			case TYPE.PAUSE:
				// Resumes right away and clears the gameplay flags before the close animation
				// ends.
				GameManager.Instance.DoResume();
				ClosePopUp((isClosed)=> {
					GlobalData.isInPause=false;
					isClicked=false;
				});
				if(loadMainMenu){
					GlobalData.isInGamePlay=false;
					GlobalData.isGameOver=false;
					GlobalData.isInTutorial=false;
				}


				break;
			case TYPE.WOW:
				break;
			case TYPE.EXIT:
				ClosePopUp((isClosed)=> {GlobalData.isInPause=false;isClicked=false;});
				// Quit is called right after the close starts, without waiting for the animation.
				Application.Quit();
				break;
			}

		}
	}

	/// <summary>
	/// Instant variant used by PAUSE: no coroutine, so the zoom busy flag is never set.
	/// </summary>
	void ShowingPopUP ()
	{

		canvas.SetActive(true);
		NotificationPanel.color=Colors.Alpha(NotificationPanel.color,220);
		UIParentPopUp.transform.localScale=PV.V_1_1_1;//UI FIX
	}

	/// <summary>
	/// Uses the Actions helpers, so the popup busy flags never change here; the bar overshoots to
	/// PV.V_1P3_1P3_1P3 and then settles to PV.V_1_1_1.
	/// </summary>
	IEnumerator _ShowingProgressBar(System.Action<bool> isShown)
	{
		canvas.SetActive(true);
		_canvas.worldCamera = Camera.main;
		StartCoroutine(Actions.FadeTo(NotificationPanel,0.9f,0.2f));
		UIParentProgressBar.SetActive(true);
		StartCoroutine( Actions.ZoomTo (UIProgressBarLoading, PV.V_1P3_1P3_1P3,0.2f));
		yield return PV.W_P2;
		StartCoroutine( Actions.ZoomTo (UIProgressBarLoading, PV.V_1_1_1,0.2f));
		yield return PV.W_P2;

		isShown (true);
	}

	/// <summary>
	/// Mirrors the show sequence: overshoot, then shrink to zero while fading, and only after the
	/// second wait disable the bar and the canvas.
	/// </summary>
	IEnumerator _HidingProgressBar()
	{
		StartCoroutine( Actions.ZoomTo (UIProgressBarLoading, PV.V_1P3_1P3_1P3,0.2f));
		yield return PV.W_P2;
		StartCoroutine( Actions.ZoomTo (UIProgressBarLoading, PV.V_0_0_0,0.2f));
		StartCoroutine(Actions.FadeTo(NotificationPanel,-0.1f,0.2f));
		yield return PV.W_P2;

		UIParentProgressBar.SetActive(false);
		canvas.SetActive(false);
	}

	//UI_COROUTINE
	IEnumerator _ShowingPopUp ()
	{
		// If a zoom is running, the popup keeps its current scale instead of animating in.
		if (isNotificationZoomBusy) {
			yield break;
		}

		StartCoroutine( _ZoomTo (UIParentPopUp,PV.V_1P3_1P3_1P3,0.2f));
		yield return PV.W_P2;
		StartCoroutine( _ZoomTo (UIParentPopUp,PV.V_1_1_1,0.2f));
	}
	
	//UI_COROUTINE
	IEnumerator _ClosingPopUp (System.Action<bool> isClosed) 
	{
		// Lets the 0.2 s opening fade finish first, so the closing fade does not run against it.
		while (isNotificationFadeBusy) {
			yield return null;
		}
		//Rate up
		RateApp.isNeedToShowRate = false;

		// The wait below runs even when the enlarge step is skipped, so closing always takes two
		// PV.W_P2 waits.
		if (isOpened) {
			StartCoroutine( _ZoomTo (UIParentPopUp,PV.V_1P3_1P3_1P3,0.2f));
		}
		yield return PV.W_P2;
		StartCoroutine( _ZoomTo (UIParentPopUp,PV.V_0_0_0,0.2f));
		// Aiming below zero lets the backdrop reach transparency even though _FadeTo stops before
		// t = 1: from 0.9, the lerp to -0.1 gives 0.0 at t = 0.9.
		StartCoroutine(_FadeTo(NotificationPanel,-0.1f,0.2f));
		yield return PV.W_P2;
		//lock notification icon animation upto closing popup completion
		isOpened =false;

		canvas.SetActive(false);			//UI FIX
		// Invoked only after the canvas is hidden, so callbacks such as the revive or rate actions
		// run once the popup is gone.
		isClosed (true);
		yield return null;
	}

	/// <summary>
	/// Plays SoundManager's button clip.
	/// </summary>
	public void ButtonSound() {
		SoundManager.Instance.PlaySound(SoundManager.Instance.button);
	}

	public void ToggleSound() {
	}


	#region Coroutines

	/// <summary>
	/// Steps with the inherited deltaTime rather than Time.deltaTime; t starts at 0 and the body
	/// runs only while t &lt; 1, so with duration 0.2 and 0.05 s frames it writes t = 0, 0.25, 0.5,
	/// 0.75.
	/// </summary>
	IEnumerator _FadeTo (Image image,float aValue, float duration)
	{
		isNotificationFadeBusy = true;

		float alpha = image.color.a;
		for (float t = 0f; t < 1; t += deltaTime/duration)
		{
			image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(alpha, aValue, t));
			yield return null;
		}

		isNotificationFadeBusy = false;
	}
	/// <summary>
	/// Adds to t before lerping and uses Time.deltaTime, which Unity scales by Time.timeScale;
	/// Vector3.Lerp clamps t, so the last frame lands exactly on the target scale, e.g. duration
	/// 0.2 and 0.05 s frames give t = 0.25, 0.5, 0.75, 1.0.
	/// </summary>
	IEnumerator _ZoomTo (GameObject gameObject,Vector3 scale,float duration)
	{
		isNotificationZoomBusy = true;

		Vector3 startScale = gameObject.transform.localScale;
		
		var t = 0f;
		while (t < 1)
		{
			t += Time.deltaTime/duration;
			gameObject.transform.localScale = Vector3.Lerp(startScale, scale, t);
			yield return null;
		}

		isNotificationZoomBusy = false;
	}
	#endregion

	/// <summary>
	/// Fires once per PlayerPrefs store: the key reads 0 until the first score at or above
	/// CONSTRAIN.SCORE_TO_SHOW_WOW sets timeToShowWow and stores 1, and after that later calls
	/// change nothing.
	/// </summary>
	public void OneTimeWowPopUps() {
		string wow_pop_up_show_id = "wow_pop_up_show_";

		if(PlayerPrefs.GetInt(wow_pop_up_show_id)!=1){
			if(ScoreManager.score>= CONSTRAIN.SCORE_TO_SHOW_WOW) {
				timeToShowWow = true;
				PlayerPrefs.SetInt(wow_pop_up_show_id, 1);

			}
		}
	}

	/// <summary>
	/// Opens the WOW popup with the share text as its title and no reload on close.
	/// </summary>
	public void ShowWowPanda() {
		OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.share)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.wow_panda)), TYPE.WOW, false);
	}
}
