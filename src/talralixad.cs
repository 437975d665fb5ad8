/*
 * Static ad and network helpers: ad calls go through static methods of an Android Java helper
 * class, alongside a reachability check and message forwarding. showOtherInsert1 and showvideo1
 * share the stamp adcoldtime, so a call through either one blocks both for 20 seconds.
 */
using UnityEngine;


public class talralixad {

	public static void showOtherInsert (){
		// Each call creates a Java object wrapper, calls the static method and disposes the
		// wrapper; it only runs on Android.
		using (AndroidJavaObject activity = new AndroidJavaObject("com.mobbanana.host.MobAssist"))
			activity.CallStatic("showOtherInsert");
	}
	
	/// <summary>
	/// 判断是否有网络
	/// </summary>
	public static  bool isNetworkConnected() {
		// Only NotReachable counts as offline; carrier data and local networks both count as
		// connected.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}
		return true;
	}

	public static float adcoldtime = 0;
	
	public static void banner(){
		using (AndroidJavaObject activity = new AndroidJavaObject("com.mobbanana.host.MobAssist"))
			activity.CallStatic("showTimingBanner");
		
	}

	public static void showOtherInsert1(){
		// adcoldtime starts at 0, so calls in the first 20 s of play are ignored. After a show at
		// 30 s, a call at 45 s is ignored, while one at 50 s or later goes through.
		if (Time.time>=adcoldtime+20){
			showOtherInsert();
			adcoldtime=Time.time;
		}
	}


	
	public static void showvideo1(){
		if (Time.time>=adcoldtime+20){
			showRewardVideo();
			adcoldtime=Time.time;
		}
	}

	public static void showRewardVideo (){
		using (AndroidJavaObject activity = new AndroidJavaObject("com.mobbanana.host.MobAssist"))
			activity.CallStatic("showRewardVideo","reward");
	}
	
	public static void showFullVideo (){
		using (AndroidJavaObject activity = new AndroidJavaObject("com.mobbanana.host.MobAssist"))
			activity.CallStatic("showFullVideo","reward");
	}
	
	
	public static void SendMessage(string objName,string mn,object str){
		// If no object has that name, Find returns null and SendMessage throws; with the default
		// options, a missing method logs an error.
		GameObject.Find (objName).SendMessage(mn,str);
	}


	/// <summary>
	/// DontRequireReceiver means a missing method name is silently ignored; obj must be a
	/// Component or the cast throws.
	/// </summary>
	public static void SendMessage(object obj,object mn,object str){
		((Component)obj).gameObject.SendMessage((string)mn,str,SendMessageOptions.DontRequireReceiver);
	}

}
