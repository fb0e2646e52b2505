/*
 * Spins the object about its local up axis at RotationSpeed degrees per second.
 */
using UnityEngine;

namespace Assets.Scripts.Utility
{
	public class AutoRotate : MonoBehaviour 
	{
		public float RotationSpeed;
		
		void Update () 
		{
			this.gameObject.transform.Rotate(Vector3.up, RotationSpeed * Time.deltaTime, Space.Self);
		}
	}
}
