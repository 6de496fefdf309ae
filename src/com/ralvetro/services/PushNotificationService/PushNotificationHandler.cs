namespace com.ralvetro.services.PushNotificationService{
	/// <summary>
	/// Keeps the notification that the player opened until PushNotification shows it.
	/// </summary>
	public static class PushNotificationHandler {

		public static bool isPushNotificationPending;
		public static string title;
		public static string message;
		public static int amount;

		/// <summary>
		/// Registers the handler with the push service.
		/// </summary>
		public static void Init(){
			PushService.Init(HandleNotificationOpened);
		}

		private static void HandleNotificationOpened(string title, string message, int amount){
			PushNotificationHandler.title = title;
			PushNotificationHandler.message = message;
			PushNotificationHandler.amount = amount;
			isPushNotificationPending = true;
		}

		/// <summary>
		/// Not during a run.
		/// </summary>
		public static bool IsToShowNow(){
			return !GlobalData.isInGamePlay;
		}

		public static void ResetVariables(){
			isPushNotificationPending = false;
			title = string.Empty;
			message = string.Empty;
			amount = 0;
		}
	}
}
