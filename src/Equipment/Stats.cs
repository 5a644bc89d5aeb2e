/*
 * Holds a flat set of player modifiers that can be summed with +. StatsCurve builds one Stats for
 * a given level by sampling the same-named curve for each field through reflection; integer fields
 * get rounded curve values, and float fields keep them as they are.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Equipment {
	[Serializable]
	public class Stats {

		[Tooltip("Total damage dealt per basic attack")]
		public int attack;

		[Tooltip("Percentage chance of scoring a critical for 4x damage")]
		public float critical;
		
		[Tooltip("When it runs out you die")]
		public int health;

		[Tooltip("How much health you recover per minute")]
		public int healthRegen;

		[Tooltip("Reduces damage per point. Reduces damage to a minumum of 1")]
		public int defense;

		[Tooltip("Base damage for abilities")]
		public int abilityPower;

		[Tooltip("Determines how many abilities you can use")]
		public int magic;

		[Tooltip("How many magic points you get back per minute")]
		public int magicRegen;

		[Tooltip("Percentage cost of total money from death")]
		public float deathCost;

		[Tooltip("Multiplies base purchase cost of items by this when shopping")]
		public float itemCost;

		[Tooltip("Multiplies base sell cost of items when shopping")]
		public float itemSell;

		public float goldReceived;

		[Tooltip("How effective potions are by default. Multiplies potion base by effectiveness")]
		public float potionEffectiveness;

		[Tooltip("Percentage chance to double potion effect")]
		public float potionCritical;

		[Tooltip("Potion slots available to player")]
		public int potionSlots;

		[Tooltip("Number of ingredients received each time a plant is picked")]
		public int ingredientsReceived;

		/// <summary>
		/// Only the eight combat stats are listed; the shop, gold and potion fields are left out.
		/// </summary>
		public List<KeyValue> GetList () {
			return new List<KeyValue> () {
				new KeyValue () { key = "Attack", val = attack },
				new KeyValue () { key = "Critical", val = critical },
				new KeyValue () { key = "Health", val = health },
				new KeyValue () { key = "Health Regen", val = healthRegen },
				new KeyValue () { key = "Defense", val = defense },
				new KeyValue () { key = "Abilty Power", val = abilityPower },
				new KeyValue () { key = "Magic", val = magic },
				new KeyValue () { key = "Magic Regen", val = magicRegen },
			};
		}

		/// <summary>
		/// Adds field by field into a new object, so neither operand changes; for example, attack 5
		/// plus attack 3 gives 8.
		/// </summary>
		public static Stats operator + (Stats a, Stats b) {
			return new Stats () {
				attack = a.attack + b.attack,
				critical = a.critical + b.critical,
				health = a.health + b.health,
				healthRegen = a.healthRegen + b.healthRegen,
				defense = a.defense + b.defense,
				abilityPower = a.abilityPower + b.abilityPower,
				magic = a.magic + b.magic,
				magicRegen = a.magicRegen + b.magicRegen,
				deathCost = a.deathCost + b.deathCost,
				itemCost = a.itemCost + b.itemCost,
				itemSell = a.itemSell + b.itemSell,
				goldReceived = a.goldReceived + b.goldReceived,
				potionEffectiveness = a.potionEffectiveness+ b.potionEffectiveness,
				potionCritical = a.potionCritical + b.potionCritical,
				potionSlots = a.potionSlots + b.potionSlots,
				ingredientsReceived = a.ingredientsReceived + b.ingredientsReceived,
			};
		}
	}

	[Serializable]
	public class StatsCurve {

		/// <summary>
		/// Each curve maps an equipment level to the value of the Stats field with the same name.
		/// </summary>
		public AnimationCurve attack;
		public AnimationCurve critical;	
		public AnimationCurve health;
		public AnimationCurve healthRegen;
		public AnimationCurve defense;
		public AnimationCurve abilityPower;
		public AnimationCurve magic;
		public AnimationCurve magicRegen;
		public AnimationCurve deathCost;
		public AnimationCurve itemCost;
		public AnimationCurve itemSell;
		public AnimationCurve goldReceived;
		public AnimationCurve potionEffectiveness;
		public AnimationCurve potionCritical;
		public AnimationCurve potionSlots;
		public AnimationCurve ingredientsReceived;

		/// <summary>
		/// The copy is driven by field names, so any public field added here needs a Stats field of
		/// the same name, or GetField returns null for it.
		/// </summary>
		public Stats GetStats (int lv) {
			Stats stat = new Stats();
			Type statsType = stat.GetType ();
			// GetFields returns only public instance fields, which here are the sixteen curves.
			List<System.Reflection.FieldInfo> fields = this.GetType ().GetFields ().ToList<System.Reflection.FieldInfo> ();
			foreach(var field in fields) {
				float val = ((AnimationCurve)field.GetValue (this)).Evaluate (lv);
				// Int fields use Mathf.RoundToInt, so a curve value of 12.6 stores attack 13;
				// float fields such as critical keep the raw value.
				if (statsType.GetField (field.Name).FieldType == typeof(int)) {
					statsType.GetField (field.Name).SetValue (stat, Mathf.RoundToInt (val));
				} else {
					statsType.GetField (field.Name).SetValue (stat, val);
				}
			}
			return stat;
		}
	}
}
