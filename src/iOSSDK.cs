/*
 * Empty class whose only member is a parameterless constructor that does nothing.
 */
using UnityEngine;

public class iOSSDK
{
	public iOSSDK()
	{
	}
}
