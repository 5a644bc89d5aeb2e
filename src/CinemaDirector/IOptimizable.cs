namespace CinemaDirector
{
	/// <summary>
	/// Internal Interface for items that are Optimizable. Optimization typically removes an un-necessary element from an item or creates a more efficient structure.
	/// </summary>
	internal interface IOptimizable
	{
		/// <summary>
		/// Whether or not this item can be optimized.
		/// </summary>
		bool CanOptimize { get; set; }
		/// <summary>
		/// Optimize the item.
		/// </summary>
		void Optimize();
	}
}
