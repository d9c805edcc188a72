/*
 * Opens store pages and shares a link to the app, using the store chosen in the inspector. Start
 * reads the package identifier and company name, which the button handlers build their addresses
 * from. Any handler called before Start would use null values. Sharing goes through an Android
 * send intent started from Unity's current activity.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMe : MonoBehaviour 
{
	string bundleIdentifier;
	string emailSubject;
	string channelName;

	public enum SelectStore
	{
		Google_Play,
		Amazon_Store,
		App_Store
	}

	public static RateMe instance;
	public SelectStore Store = SelectStore.Google_Play;

	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		//Get package name
		bundleIdentifier = Application.identifier;
		// The company name is used as the developer id on the more-apps page.
		channelName = Application.companyName;
	}

	public void OnButton_Rate()
	{	//Rate the game button
		if ( Store == SelectStore.Google_Play )
			Application.OpenURL("https://play.google.com/store/apps/details?id="+bundleIdentifier);
		else if ( Store == SelectStore.Amazon_Store )
			Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p="+bundleIdentifier);
	}

	public void OnButton_MoreApps()
	{//More apps button
		// Spaces become plus signs to fit a query string. Repeating this on later presses changes
		// nothing further.
		channelName=channelName.Replace (" ", "+");
		if ( Store == SelectStore.Google_Play )
			Application.OpenURL("https://play.google.com/store/apps/developer?id="+channelName);
		else if ( Store == SelectStore.Amazon_Store )
			Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p="+bundleIdentifier+"&showAll=1");
	}

	public void OnButton_Share()
	{//Share button
		string theProduct = Application.productName;
		string link = string.Empty;
		if (Store == SelectStore.Google_Play)
			link = "https://play.google.com/store/apps/details?id=" + bundleIdentifier;
		else if ( Store == SelectStore.Amazon_Store )
			link = "http://www.amazon.com/gp/mas/dl/android?p="+bundleIdentifier;

		// This builds a plain-text send intent with the product name as the subject and the store
		// link as the text. The current activity then starts it, so this only works on Android.
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), theProduct);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), link);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
	}
}
