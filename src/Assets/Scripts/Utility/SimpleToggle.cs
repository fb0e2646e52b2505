/*
 * Toggle flips Target's own active flag, showing or hiding it.
 */
using UnityEngine;

namespace Assets.Scripts.Utility
{
	public class SimpleToggle : MonoBehaviour 
	{
		public GameObject Target;
		public void Toggle()
		{
			Target.SetActive(!Target.activeSelf);
		}
	}
}
