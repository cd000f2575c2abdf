/*
 * Each LateUpdate snaps this object to the target's position plus a fixed world-space offset and
 * copies the target's rotation. It follows the target after that frame's movement.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;
        public Vector3 offset = new Vector3(0f, 7.5f, 0f);

        private void LateUpdate()
        {
            transform.position = target.position + offset;
            transform.rotation = target.rotation;
        }
    }
}
