// A plain stand-in for the Prime31 notification plug-in, which can't be had here: no device shows the
// notifications. It gives each scheduled one a new id and prints what it does.
using System;

namespace Prime31 {
	public class AndroidNotificationConfiguration {
		public long secondsFromNow;
		public string title;
		public string subtitle;
		public string tickerText;

		public AndroidNotificationConfiguration(long iSecondsFromNow, string iTitle, string iSubtitle, string iTickerText) {
			secondsFromNow = iSecondsFromNow;
			title = iTitle;
			subtitle = iSubtitle;
			tickerText = iTickerText;
		}
	}

	public static class EtceteraAndroid {
		static int lastId;

		public static int scheduleNotification(AndroidNotificationConfiguration iNotification) {
			++lastId;
			Console.WriteLine("Notification " + lastId + " scheduled in " + iNotification.secondsFromNow + " s: " + iNotification.title + " / " + iNotification.subtitle + " / " + iNotification.tickerText);
			return lastId;
		}
		public static void cancelNotification(int iId) {
			Console.WriteLine("Notification " + iId + " cancelled");
		}
	}
}
