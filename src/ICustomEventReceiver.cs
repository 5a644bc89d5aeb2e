/*
 * Contract for objects that register for named custom events and receive them with an origin
 * point.
 */
using UnityEngine;

public interface ICustomEventReceiver {
	void CheckForIllegalCustomEvents();
	void ReceiveEvent(string customEventName, Vector3 originPoint);
	bool SubscribesToEvent(string customEventName);
	void RegisterReceiver();
	void UnregisterReceiver();
}
