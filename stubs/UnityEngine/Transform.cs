// Stand-in for the Unity engine's Transform: position and rotation through the parents (scale stays local).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        Transform parentField;
        List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Keeps the world position and rotation, as Unity does.
        public Transform parent {
            get { return parentField; }
            set {
                Vector3 oldPosition = position;
                Quaternion oldRotation = rotation;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        public Vector3 position {
            // Parent scale is ignored here, whereas Unity also scales the local position by it.
            get { return parentField ? parentField.position + parentField.rotation * localPosition : localPosition; }
            set { localPosition = parentField ? Quaternion.Inverse(parentField.rotation) * (value - parentField.position) : value; }
        }

        public Quaternion rotation {
            get { return parentField ? parentField.rotation * localRotation : localRotation; }
            set { localRotation = parentField ? Quaternion.Inverse(parentField.rotation) * value : value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
