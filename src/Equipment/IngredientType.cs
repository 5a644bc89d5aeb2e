/*
 * Serializable enum of ingredient types: health, magic and poison.
 */
using UnityEngine;

namespace Equipment {
    [System.Serializable]
	public enum IngredientType { Health, Magic, Poison }
}
