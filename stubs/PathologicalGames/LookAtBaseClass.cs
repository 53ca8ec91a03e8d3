// Stand-in for UnityConstraints' look-at base (PathologicalGames): while it has a target, the
// constraint is updated after the frame's scripts, and the look rotation is applied as given.
using UnityEngine;

namespace PathologicalGames
{
    public class LookAtBaseClass : MonoBehaviour
    {
        public Transform target { get; set; }

        protected virtual void Awake() { }

        protected virtual void OnConstraintUpdate() { }

        protected Quaternion GetUserLookRotation(Quaternion lookRot) => lookRot;

        void LateUpdate()
        {
            if (target != null) OnConstraintUpdate();
        }
    }
}
