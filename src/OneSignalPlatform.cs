/*
 * Contract for a platform-specific push backend: set log levels, register for push, send, get and
 * delete tags, forward pause state, request ids, and raise a received-notification event from a
 * JSON string.
 */
using OneSignalPush.MiniJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public interface OneSignalPlatform {
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
    void RegisterForPushNotifications();
    void SendTag(String tagName, String tagValue);
    void SendTags(IDictionary<String, String> tags);
    void GetTags();
    void DeleteTag(String key);
    void DeleteTags(IList<String> keys);
    void OnApplicationPause(bool paused);
    void IdsAvailable();
    void FireNotificationReceivedEvent(String jsonString, OneSignal.NotificationReceived notificationReceived);
}
