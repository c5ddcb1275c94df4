/*
 * Shows an object as locked. On Awake every renderer under it remembers its material and takes
 * CarManagerExtended's LockedObjectMaterial; when the component is destroyed, the remembered
 * materials go back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZENVOVIK {
    public class LockedObject : MonoBehaviour
    {
        #region Private Vars
        private Dictionary<Renderer, Material> originalMaterials = new Dictionary<Renderer, Material>();
        #endregion

        #region Methods
        private void Awake()
        {
            foreach (Renderer renderer in this.GetComponentsInChildren<Renderer>())
            {
                this.originalMaterials[renderer] = renderer.material;
                // CAR_MANAGER_EXTENDED has to be set before this Awake runs, and renderers added
                // later are not covered.
                renderer.material = CarManagerExtended.CAR_MANAGER_EXTENDED.LockedObjectMaterial;
            }
        }
        private void OnDestroy()
        {
            foreach (KeyValuePair<Renderer, Material> original in this.originalMaterials)
            {
                original.Key.material = original.Value;
            }
        }
        #endregion
    }
}
