using System;
using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// Used to describe properties which are stored in string form. Choose from one of the following known types for better performance.
	/// </summary>
	public enum PropertyTypeInfo
	{
		/// <summary>
		/// Color : ex. A string saying "(1.0, 0.0, 0.0, 1.0)" would be interpreted as the color red.
		/// </summary>
		Color,
		/// <summary>
		/// Double : ex. -10.2929
		/// </summary>
		Double,
		/// <summary>
		/// Float : ex. 20.5f
		/// </summary>
		Float,
		/// <summary>
		/// Int : ex. 200
		/// </summary>
		Int,
		/// <summary>
		/// Long : ex. 20393049
		/// </summary>
		Long,
		/// <summary>
		/// None : Invalid type.
		/// </summary>
		None,
		/// <summary>
		/// Quaternion : ex. A string saying "(0, 0, 1.0, 0)" would create a Quaternion that is rotated 180 degrees on the Z axis.
		/// </summary>
		Quaternion,
		/// <summary>
		/// Vector2 : ex. "(1.0, 0)" would create a horizontal Vector2
		/// </summary>
		Vector2,
		/// <summary>
		/// Vector3 : ex. "(1.0, 0, 0)" would create a horizontal Vector3.
		/// </summary>
		Vector3,
		/// <summary>
		/// Vector4 : ex. "(0, 0, 1.0, 0)" would create a Vector4 with only its z component set.
		/// </summary>
		Vector4
	}
}
