/*
 * Event data for a failed ad load, carrying a settable message.
 */
using UnityEngine;


namespace GoogleMobileAds.Api {
	public class AdFailedToLoadEventArgs : System.EventArgs
	{
		public string Message{ get; set; }
	}
}
