/*
 * Inspector-editable view settings: two transforms plus distance, height and damping values, all
 * with defaults except viewMinHeight, which starts at zero.
 */
using UnityEngine;

namespace EVP
{
	public class VehicleViewConfig : MonoBehaviour
	{
		public Transform lookAtPoint;
		public Transform driverView;

		public float viewMinHeight;
		public float viewDistance = 10;
		public float viewHeight = 3.5f;
		public float viewDamping = 3;

		public float viewMinDistance = 3.8f;
	}
}
