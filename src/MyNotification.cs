/*
 * Schedules and cancels local notifications through UnityEngine.iOS. The static methods schedule
 * one at a given hour today or at a given DateTime, optionally repeating daily, and can cancel all
 * of them. A live instance clears them on Awake and on resume, and schedules one ten seconds ahead
 * when the app pauses. 添加收钱提醒 schedules one for the moment pet earnings reach the time cap.
 */
using UnityEngine;
using System;
using UnityEngine.iOS;

public class MyNotification : MonoBehaviour {

	public MyNotification(){
		
	}

	/**
     * 发送一个推送消息
     * @param message(String):内容
     * @param hour(int):几点
     * @param isRepeatDay(boolean):是否每天重复
     */ 
	public static void NotificationMessage(string message, int hour ,bool isRepeatDay){
		int year = System.DateTime.Now.Year;
		int month = System.DateTime.Now.Month;
		int day = System.DateTime.Now.Day;
		// hour must be 0 to 23, and minutes and seconds are zero. An hour already gone today gives
		// a time in the past.
		System.DateTime curDate = new System.DateTime (year, month, day, hour, 0, 0);
		NotificationMessage (message, curDate, isRepeatDay);
	}

	public static void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay){
		LocalNotification notification = new LocalNotification ();
		notification.fireDate = newDate;
		notification.alertBody = message;
		if (isRepeatDay) notification.repeatInterval = CalendarUnit.Day;
		NotificationServices.ScheduleLocalNotification (notification);
	}

	void Awake () {
		CleanNotification ();
	}

	void OnApplicationPause(bool paused){
		if(paused){
			MyNotification.NotificationMessage("这是notificationtest的推送正文信息",DateTime.Now.AddSeconds(10),false);
		}else{
			CleanNotification ();
		}
	}

	/**
     * 清理所有推送
     */ 
	public static void CleanNotification(){
		NotificationServices.CancelAllLocalNotifications ();
	}

	public static void 添加收钱提醒(){
		//计算下次最大产值
		long resultTime = 0;
		long curTime = UtilityClass.GetTimeStampInt (true);
		foreach (GD_Pet pet in MainData.Instance.dataManager_PetData.gd_Pets.Values) {
			// resultTime becomes the longest time since any pet's sTime, and what remains of the
			// cap is floored at 0: a 3600 cap and 1000 elapsed give 2600 seconds. With no pets the
			// full cap is used.
			resultTime = System.Math.Max(resultTime, curTime - pet.sTime);
		}
		resultTime = System.Math.Max (0, MainData.Instance.dataManager_AllRules.宠物涨钱时间上限 - resultTime);
		Debug.Log ("注册一条本地推送" + resultTime + "秒后提醒");
		MyNotification.NotificationMessage("你的神秘生物为你带来大量财宝，快来看看吧。", DateTime.Now.AddSeconds(resultTime) , false);
	}

}
