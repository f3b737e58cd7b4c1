using UnityEngine;

public static class Utilities
{
	/// <summary>
	/// The width in world units that the main camera shows.
	/// </summary>
	public static float WorldWidth
	{
		get { return Camera.main.orthographicSize * 2f * Camera.main.aspect; }
	}
}
