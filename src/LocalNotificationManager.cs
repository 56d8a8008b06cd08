/*
 * Schedules Android local notifications for power-up events through one persistent manager. Awake
 * keeps the first instance and destroys later copies, and only the first runs Initialize, which
 * cancels and clears notifications and maps the full-energy key to id 1. CreateNotification asks
 * per-type helpers for the id, title, message and ticker, then schedules the built notification
 * after the given delay.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using System;
using Area730.Notifications;

public class LocalNotificationManager : MonoBehaviour
{
	const string FullEnergyKey = "full_energy";
	const string SmallIcon = "ic_plane";
	const string LargeIcon = "ic_launcher";

	public static LocalNotificationManager Instance = null;
	Dictionary<string, int> notificationIds;

    void Awake()
    {
        if (Instance == null) { Instance = this; Initialize(); } else if (Instance != this) { Destroy(gameObject); } DontDestroyOnLoad(gameObject);
    }
	/// <summary>
	/// Clear runs first, so any notifications already scheduled or shown are removed before this
	/// manager creates new ones.
	/// </summary>
	void Initialize() {Clear();notificationIds = new Dictionary<string, int>();notificationIds[FullEnergyKey] = 1;}
    public void Clear()
    {
        AndroidNotifications.cancelAll();
        AndroidNotifications.clearAll();
    }
	/// <summary>
	/// Only FullEnergy has an id, 1 from the map; any other type yields -1.
	/// </summary>
	int GetNotificationId(PowerUpType2 type) {if (type == PowerUpType2.FullEnergy) {return notificationIds[FullEnergyKey];} return -1;}
	string GetTitle(PowerUpType2 type)
    {
        return Application.productName;
    }
	/// <summary>
	/// Types other than FullEnergy get an empty message here and an empty ticker below.
	/// </summary>
	string GetMessage(PowerUpType2 type) {if (type == PowerUpType2.FullEnergy) {return ScriptLocalization.noti_full_energy;} return string.Empty;}
	string GetTicker(PowerUpType2 type) {if (type == PowerUpType2.FullEnergy) {return ScriptLocalization.noti_full_energy;} return string.Empty;}
	public void CreateNotification(PowerUpType2 type, TimeSpan delay)
	{
		NotificationBuilder builder = new NotificationBuilder(
		GetNotificationId(type), 
		GetTitle(type),
		GetMessage(type)
		);
		builder.setDelay(delay);
		builder.setAutoCancel(true);
		builder.setTicker(GetTicker(type));
		builder.setSmallIcon(SmallIcon);
		builder.setLargeIcon(LargeIcon);
		AndroidNotifications.scheduleNotification(builder.build());
	}
}
