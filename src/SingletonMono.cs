/*
 * Keeps, for each subclass T, its most recently awoken component in a static field.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
{
	public static T instance;

	void Awake ()
	{
		instance = (T)this;
	}
}
