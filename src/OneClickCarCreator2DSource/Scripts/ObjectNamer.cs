/*
 * Puts a name tag 2 units above its object: a child TextMesh built once in Awake from nameToShow,
 * font and fontMaterial, and shown or hidden along with this component.
 */
using UnityEngine;

namespace MISANOR.OneClickCarCreator {
    public class ObjectNamer : MonoBehaviour
    {
        #region Public Vars
        public int index = 0;
        public string nameToShow = "";
        public Font font = null;
        public Material fontMaterial = null;
        #endregion

        #region Private Vars
        private const float HEIGHT_ABOVE = 2f;
        private GameObject nameTag = null;
        #endregion

        #region Methods
        private void Awake()
        {
            this.nameTag = new GameObject("ObjectNamer");
            this.nameTag.transform.parent = this.transform;
            this.nameTag.transform.localPosition = HEIGHT_ABOVE * Vector3.up;
            TextMesh textMesh = this.nameTag.AddComponent<TextMesh>();
            // The fields are read only here, so changing nameToShow after Awake does not reach the
            // tag.
            textMesh.text = this.nameToShow;
            textMesh.font = this.font;
            // Adding a TextMesh brings a MeshRenderer with it, so this lookup finds one.
            this.nameTag.GetComponent<MeshRenderer>().material = this.fontMaterial;
        }
        private void OnEnable()
        {
            // OnEnable runs after Awake, so the tag already exists when it is switched on.
            this.nameTag.SetActive(true);
        }
        private void OnDisable()
        {
            this.nameTag.SetActive(false);
        }
        #endregion
    }
}
