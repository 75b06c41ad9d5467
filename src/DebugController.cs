/*
 * Keeps one DebugController alive across scene loads: the first instance is stored, and later
 * copies destroy themselves.
 */
using UnityEngine;

public class DebugController : MonoBehaviour
{
	static bool createdDC = false;
	public static DebugController instance;
	void Awake()
	{
		if(!createdDC)
		{
			DontDestroyOnLoad(this.gameObject);
			createdDC = true;
			instance = this;
		}
		else
		{
			Destroy(this.gameObject);	
		}
	}
	
	public void Log(string message)
	{
	}

}
