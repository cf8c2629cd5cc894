/*
 * Camera post-effect for outlining chosen layers. Each frame, OnRenderImage copies the attached
 * camera's settings into a disabled child camera. That camera renders only the cullingMask layers
 * with maskShader over black into a screen-sized texture, which is blitted through a material made
 * from outlineShader into the destination. The helper camera is created in Start, destroyed in
 * OnDisable and made again on enable. The material is made on the first render and destroyed on
 * disable.
 */
using UnityEngine;

namespace SmartOutlines {
    [RequireComponent(typeof(Camera))]
    public class SmartOutline : MonoBehaviour {

        #region Fields

        private Camera attachedCamera;
        
        /// <summary>
        /// Serialized but hidden, so a helper camera that already exists keeps its reference and
        /// Start reuses it instead of adding another.
        /// </summary>
        [SerializeField, HideInInspector]
        private Camera tempCamera;

        private Material outlineMaterial;

        [SerializeField]
        public Shader outlineShader;

        [SerializeField]
        public Shader maskShader;

        [SerializeField]
        public LayerMask cullingMask;

        #endregion

        #region Methods

        /////////////////////////////////////////////////////
        //  Initialisation
        /////////////////////////////////////////////////////

        public void OnEnable() {
            attachedCamera = GetComponent<Camera>();
            // Makes again the helper camera that OnDisable destroyed.
            Start();
        }

        /////////////////////////////////////////////////////
        //  Cycle Start
        /////////////////////////////////////////////////////

        public void Start() {

            if(!tempCamera) {
                tempCamera = new GameObject("TempCam").AddComponent<Camera>();
            }

            tempCamera.transform.SetParent(transform);
            // Disabled so it renders only when RenderWithShader is called, not on its own every
            // frame.
            tempCamera.enabled = false;

        }

        /////////////////////////////////////////////////////
        //  Dispose
        /////////////////////////////////////////////////////

        public void OnDisable() {

            if (tempCamera) {
                // OnDisable destroys the helper camera; OnEnable runs Start again to make a new one.
                DestroyImmediate(tempCamera.gameObject);
            }

            if(outlineMaterial) {
                DestroyImmediate(outlineMaterial);
            }

        }

        public void OnRenderImage(RenderTexture source, RenderTexture destination) {

            // CopyFrom runs first so the helper matches the main camera's position and projection.
            // The next three lines must follow it, because CopyFrom would overwrite clearing and
            // culling settings made earlier.
            tempCamera.CopyFrom(attachedCamera);
            tempCamera.clearFlags = CameraClearFlags.SolidColor;
            tempCamera.backgroundColor = Color.black;
            tempCamera.cullingMask = cullingMask;

            // A new texture of screen size is allocated every frame and destroyed after the blit.
            RenderTexture _renderTexture = new RenderTexture(source.width, source.height, 0, source.format);
            // The texture matches source in size and format and has a 0-bit depth buffer. The
            // helper draws into it instead of the screen.
            _renderTexture.Create();
            tempCamera.targetTexture = _renderTexture;
            tempCamera.RenderWithShader(maskShader, string.Empty);

            if(!outlineMaterial) {
                outlineMaterial = new Material(outlineShader);
            }

            // The blit input is the mask texture, which outlineMaterial receives as its main
            // texture.
            Graphics.Blit(_renderTexture, destination, outlineMaterial);

            _renderTexture.Release();
            DestroyImmediate(_renderTexture);

        }

        #endregion

    }

}
