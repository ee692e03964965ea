/*
 * Declares a parameterless void callback type visible only within its assembly.
 */
using UnityEngine;

namespace AppodealAds.Unity.iOS
{
	internal delegate void AppodealNativeDelegate();

}
