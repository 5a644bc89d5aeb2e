/*
 * Tracks the players inside an encounter area and whether its alarm is up. Awake destroys child
 * enemies whose UniqueId is stored as true. The Alarm setter switches on only while UniqueId
 * children remain, and adds or removes this container in the static activeUnits list. With an
 * EncounterAlarm child, entering only adds a target and the child raises the alarm; without one,
 * entering raises it directly. Every two seconds Update drops the alarm once no enemies are left.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(BoxCollider2D))]
public class EncounterContainer : MonoBehaviour
{
	[SerializeField] bool debug = false;

	public bool toggleMusic = false;
	bool alarm = false;

	EncounterAlarm alarmCheck;

	/// <summary>
	/// Static, shared by all containers, and holds those whose alarm is currently up.
	/// </summary>
	public static List<GameObject> activeUnits = new List<GameObject>();

	[HideInInspector]
	public List<GameObject> targets = new List<GameObject>();

	[HideInInspector]
	public Music.MusicApi musicManager;

	/// <summary>
	/// Used as a set of tags that count as targets; only Player is in it.
	/// </summary>
	Dictionary<string, bool> validTags = new Dictionary<string, bool>{{"Player", true}};
	/// <summary>
	/// The timer starts at 0, so the first Update checks at once and then every two seconds.
	/// </summary>
	float timer, delay = 2f;

	public bool Alarm
	{
		get { return alarm; }
		set
		{
			// Setting the current value again changes nothing, so activeUnits never gets the same
			// container twice from here.
			if(alarm != value && value == true && HasEnemies())
			{
				alarm = true;
				activeUnits.Add(gameObject);
			}
			else if(alarm != value && value == false)
			{
				alarm = false;
				activeUnits.Remove(gameObject);
			}   
		}
	}

	void Awake()
	{
		musicManager = Music.MusicApi.current;

		alarmCheck = GetComponentInChildren<EncounterAlarm>();

		UniqueId[] uniqueIds = gameObject.GetComponentsInChildren<UniqueId>();
		foreach(UniqueId child in uniqueIds)
		{
			bool isDead = PlayerPrefsExt.GetBool(child.uniqueId);
			if(isDead) Destroy(child.gameObject);
		}
	}

	public void DebugLog()
	{
		if(!debug) return;

		Debug.Log(string.Format("Alarm Active: {0}, {1}", IsAlarm().ToString(), targets.Count));
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(!validTags.ContainsKey(other.tag) || other.GetType() == typeof(CircleCollider2D)) return;

		if(alarmCheck == null) Alarm = true;
		targets.Add(other.gameObject);
		
		DebugLog();
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(!validTags.ContainsKey(other.tag) || other.GetType() == typeof(CircleCollider2D)) return;	// Collider type check renders physics aggros useless

		targets.Remove(other.gameObject);

		// Music and alarm reset only when the last target leaves.
		if(targets.Count == 0)
		{
			if(toggleMusic) musicManager.Play("BATTLEFIELD");
			Alarm = false;
		}
		
		DebugLog();
	}

	public bool IsAlarm()
	{
		return targets.Count > 0 && Alarm;
	}

	public bool HasEnemies()
	{
		UniqueId[] children = GetComponentsInChildren<UniqueId>();
		return children.Length > 0 ? true : false;
	}

	void Update()
	{
		timer -= Time.deltaTime;
		if(timer > 0) return;

		if(!HasEnemies())
		{
			if(toggleMusic) musicManager.Play("BATTLEFIELD");
			Alarm = false;
		}

		timer = delay;
	}

	void OnDestroy()
	{
		Alarm = false;
		// The shared list is emptied whenever any container is destroyed.
		activeUnits.Clear();
	}

}
