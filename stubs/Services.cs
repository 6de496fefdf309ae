// Stand-ins for the outside services that can't be had here: the ad network, the app store's
// billing and the push notification service.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The ad network: the video plays and calls back finished.</summary>
public static class AdService
{
    public static void ShowVideoAd(Action<bool> isVideoFinished)
    {
        Debug.Log("Ad: video played");
        isVideoFinished(true);
    }
}

/// <summary>The app store's billing: every product answers unpaid; only a test's own MarkPaid pays one.</summary>
public static class Billing
{
    static readonly HashSet<string> paid = new HashSet<string>();
    public static void MarkPaid(string product) => paid.Add(product);

    public static bool Purchase(string product)
    {
        Debug.Log("Billing: " + product + (paid.Contains(product) ? " paid" : " not paid"));
        return paid.Contains(product);
    }
    public static string[] Restore() => paid.ToArray();
}

/// <summary>The push service: delivers a notification that the host gives it to the game's handler, as when the user opens it.</summary>
public static class PushService
{
    static Action<string, string, int> opened;
    public static void Init(Action<string, string, int> notificationOpened) => opened = notificationOpened;
    public static void Deliver(string title, string message, int amount)
    {
        Debug.Log("Push: " + title + " | " + message + " (" + amount + ")");
        opened?.Invoke(title, message, amount);
    }
}
