using UnityEngine;

/// <summary>
/// A component of which the scene holds one: Instance is the live T, set when it wakes.
/// </summary>
public class SingletonComponent<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get; private set; }

	protected virtual void Awake()
	{
		Instance = this as T;
	}
}
