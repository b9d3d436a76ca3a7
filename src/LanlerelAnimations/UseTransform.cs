/*
 * Copies another Transform's world position and rotation onto this object, once per tick of
 * whichever Unity update callback the selected mode names.
 */
using UnityEngine;

namespace LanlerelAnimations
{
    
    public class UseTransform : MonoBehaviour
    {
        /// <summary>Which Update to use the Transform to</summary>
        public enum UpdateMode { Update, LateUpdate, FixedUpdate }

        public Transform Reference;
        /// <summary>
        /// The LateUpdate default copies after every Update has run, so this object picks up the
        /// reference's final pose for that frame.
        /// </summary>
        public UpdateMode updateMode = UpdateMode.LateUpdate;
       
        private void Update()
        {
            if (updateMode == UpdateMode.Update)
                SetTransformReference();
        }
        private void LateUpdate()
        {
            if (updateMode == UpdateMode.LateUpdate)
                SetTransformReference();
        }
        private void FixedUpdate()
        {
            if (updateMode == UpdateMode.FixedUpdate)
                SetTransformReference();
        }

        void SetTransformReference()
        {
            // With no reference assigned, this object keeps its current pose.
            if(Reference == null)   return;
            transform.position = Reference.position;
            transform.rotation = Reference.rotation;
        }
    }
}
