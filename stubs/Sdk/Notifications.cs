// Plain stand-ins for the push and local notification services: Firebase Cloud Messaging topics
// (Firebase.Messaging) and the device's scheduled local notifications. Nothing is delivered; they
// keep the topics subscribed and the notifications scheduled.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static readonly HashSet<string> Topics = new HashSet<string>();

        public static void Subscribe(string topic) { Topics.Add(topic); Engine.Report("[push] subscribed to " + topic); }
        public static void Unsubscribe(string topic) { Topics.Remove(topic); Engine.Report("[push] unsubscribed from " + topic); }
    }
}

/// <summary>The device's local notifications: scheduled ones, by id, until cancelled.</summary>
public static class LocalNotification
{
    public static readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();
    static int last;

    public static int Schedule(string title, string message, int seconds)
    {
        Scheduled[++last] = title + ": " + message + " in " + seconds + " s";
        return last;
    }

    public static void Cancel(int id) { Scheduled.Remove(id); }
}
