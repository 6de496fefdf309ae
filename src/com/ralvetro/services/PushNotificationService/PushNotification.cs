/*
 * Shows a pending push notification as an animated pop-up and grants its currency reward. Start
 * hides every element, and half a second later CheckToShow asks PushNotificationHandler whether a
 * notification is pending and due. If so, it clears the pending flag, credits the amount through
 * Store, copies the title and message, and plays the open animation. HideNotification plays the
 * reverse and resets the handler's fields. Scale and fade run as separate coroutines whose
 * callbacks chain the next step or deactivate objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace com.ralvetro.services.PushNotificationService{
	public class PushNotification : MonoBehaviour {

		/// <summary>
		/// Only the first instance's Awake sets this.
		/// </summary>
		public static PushNotification Instance = null;
		/// <summary>
		/// Set when opening or closing starts, not when the animation ends.
		/// </summary>
		public static bool isNotificationPopUpOpen;
		
		[SerializeField]
		private Text UITitle;
		[SerializeField]
		private Text UIMessage;
		
		[SerializeField]
		private GameObject components;
		[SerializeField]
		private RectTransform componentRect;
		
		[SerializeField]
		private GameObject giftBox;
		
		[SerializeField]
		private GameObject background;
		[SerializeField]
		private Image blackLayerRend;
		[SerializeField]
		private Image lightRend;
		
		
		private Color invisibleColor = new Color(0f, 0f, 0f, 0f);
		private Color visibleColor = new Color(1f, 1f, 1f, 1f);
		
		private Vector3 zeroScale = PV.V_0_0_0;
		private Vector3 oneScale = PV.V_1_1_1;
		
		
		void Awake(){
			Instance = (Instance == null) ? this : Instance;
		}
		
		void Start () {
			DisableComponent();
			Invoke("CheckToShow", 0.5f);
		}
		
		private void DisableComponent(){
			components.SetActive(false);
			giftBox.SetActive(false);
			componentRect.transform.localScale = PV.V_0_0_0;
			background.SetActive(false);
			blackLayerRend.color = invisibleColor;
			lightRend.color = invisibleColor;
		}
		
		private void CheckToShow(){
			if (PushNotificationHandler.isPushNotificationPending && PushNotificationHandler.IsToShowNow()){
				// Cleared before showing, so a later CheckToShow will not show it again.
				PushNotificationHandler.isPushNotificationPending = false;
				ShowNotification();
			}
		}
		
		public void ShowNotification(){
			components.SetActive(true);
			giftBox.SetActive(false);
			background.SetActive(true);
			
			giftBox.SetActive(true);
			GiveVirtualCurrency();
			
			UITitle.text = PushNotificationHandler.title;
			UIMessage.text = PushNotificationHandler.message;
			
			OpenPopUpBox();
			isNotificationPopUpOpen = true;
		}

		public void HideNotification(){
			ClosePopUpBox();
			PushNotificationHandler.ResetVariables();
			isNotificationPopUpOpen = false;
		}
		
		private void OpenPopUpBox(){
			// Scales 0 to 1.2 in 0.2 s, then the callback settles 1.2 to 1 in 0.1 s, while the
			// overlay fades in over 0.3 s.
			DoPopUp(componentRect, zeroScale, 
			        oneScale * 1.2f, 0.2f, 
			        ()=>
				        {
					DoPopUp(componentRect, oneScale * 1.2f, 
					        oneScale, 0.1f);
				}
			        );
			DoFade(invisibleColor, visibleColor, 0.3f);
		}

		
		private void ClosePopUpBox(){
			// Grows to 1.2 in 0.1 s, shrinks to 0 in 0.2 s, then deactivates the panel and gift
			// box; the background goes off after its 0.3 s fade.
			DoPopUp(componentRect, oneScale, 
			        oneScale * 1.2f, 0.1f, 
			        ()=>
				        {
					DoPopUp(componentRect, oneScale * 1.2f, zeroScale, 
					        0.2f, ()=>
				        {
						components.SetActive(false);
						giftBox.SetActive(false);
					});
				});
			
			DoFade(visibleColor, invisibleColor, 0.3f, ()=>
			       {
				background.SetActive(false);
			});

		}


		private void DoPopUp (RectTransform rect, Vector3 from, Vector3 to, float time, System.Action callback = null){
			StartCoroutine (DoingPopUp (rect, from, to, time, callback));	
		}
		
		private IEnumerator DoingPopUp (RectTransform rect, Vector3 from, Vector3 to, float time, System.Action callback = null){
			rect.transform.localScale = from;
			float t = 0f;
			// t advances after each frame's yield, so the loop may end short of time; the line
			// after it snaps to the end value before the callback, which lets callbacks chain.
			while (t <= time){
				float percentage = t/time;
				rect.transform.localScale = Vector3.Lerp(from, to, percentage);
				
				yield return null;
				t += Time.deltaTime;
			}
			rect.transform.localScale = to;
			if (callback != null){
				callback();
			}
		}
		
		
		private void DoFade (Color startColor, Color endColor, float time, System.Action callback = null){
			StartCoroutine (DoingFade (startColor, endColor, time, callback));
		}
		
		private IEnumerator DoingFade(Color startColor, Color endColor, float time, System.Action callback = null){
			float t = 0f;
			while (t <= time){
				float percentage = t/time;
				
				// Both images share one lerp: halfway from transparent black to opaque white gives
				// (0.5, 0.5, 0.5, 0.5).
				blackLayerRend.color = Color.Lerp(startColor, endColor, percentage);
				lightRend.color = Color.Lerp(startColor, endColor, percentage);
				yield return null;
				t += Time.deltaTime;
			}
			blackLayerRend.color = endColor;
			lightRend.color = endColor;
			
			if (callback != null){
				callback();
			}
		}
		
		private void GiveVirtualCurrency(){
			// Zero or negative amounts grant nothing.
			if(PushNotificationHandler.amount>0)
			{
				Store.Give("vc", PushNotificationHandler.amount);
			}
		}
	}
}
