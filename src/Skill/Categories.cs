namespace Skill {
	/// <summary>
	/// The skills that gain experience; every gain also counts toward the overall level.
	/// </summary>
	public enum ExpCategory { Ability, Alchemy, Defense, Dialogue, Foraging, Weapon }

	/// <summary>
	/// Dialogue experience: a choice gives 1, a speech 10.
	/// </summary>
	public enum DialogueCat { Choice, Speech }

	/// <summary>
	/// Foraging experience: destructibles give 1, loot 5, chests 8, special finds 13.
	/// </summary>
	public enum ForageCat { Destructible, Loot, Chest, Special }

	/// <summary>
	/// A skill's category, set on its prefab; no code reads a member of it.
	/// </summary>
	public enum SkillCategory { }
}
