/*
 * Turns this object to face a camera. Awake picks the first camera found whose culling mask
 * includes this object's layer. Each constraint update builds a look rotation along the camera's
 * backward direction, then passes it through GetUserLookRotation.
 */
using UnityEngine;

namespace PathologicalGames {
	[AddComponentMenu("Path-o-logical/UnityConstraints/Constraint - Billboard")]
	public class BillboardConstraint : LookAtBaseClass {
		//Make object face camera
		public bool vertical = true;	// if true, up vector is camera's up. Else world up.

		protected override void Awake () {
			base.Awake();
			Camera[] cams = FindObjectsOfType(typeof(Camera)) as Camera[];
			foreach (Camera cam in cams) {
				// A bit test of the layer against the mask. For example, layer 8 matches only if
				// bit 256 is set.
				if ((cam.cullingMask & 1 << this.gameObject.layer) > 0) {
					target = cam.transform;
					break;
				}
			} 
			
		}
			
		protected override void OnConstraintUpdate () {
			Vector3 targetPos = this.transform.position + target.rotation * Vector3.back;
			Vector3 targetOrientation = Vector3.up;
			if (vertical) {
				targetOrientation = target.rotation * Vector3.up;
			} else {
				// Flattening y limits the turn to rotation about world up.
				targetPos.y = this.transform.position.y;	
			}
			Vector3 dir = targetPos - this.transform.position;
			Quaternion lookR = Quaternion.LookRotation(dir, targetOrientation);
			this.transform.rotation = GetUserLookRotation(lookR);
		}
	}
}
