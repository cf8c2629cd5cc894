/*
 * Renders the attached camera at reduced resolution and stretches the result back to full screen.
 * The attached camera draws into a smaller RenderTexture, which a RawImage on a screen-space
 * canvas shows through a second camera that sees only the chosen layer. Awake builds the helper
 * camera, canvas and image, Start turns upscaling on, and Update rebuilds whenever the screen size
 * or factor changes. The static methods act on the single stored instance. UpdateUpscaling is the
 * only place that creates the texture and releases the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartUpscalings
{
    public class SmartUpscaling : MonoBehaviour
    {
        /// <summary>
        /// Layer given to every helper object; the helper camera's culling mask contains only this
        /// layer.
        /// </summary>
        [SerializeField]
        private int layer = 0;
        [SerializeField]
        private float factor = 1;

        /// <summary>
        /// Factor last applied, compared in Update so that changes made in the inspector also
        /// trigger a rebuild.
        /// </summary>
        private float factorBuffer;
        private bool isEnabled = true;
        private Camera cameraToUpscale;
        private Camera upscalingCamera;
        private Canvas upscalingCanvas;
        private RawImage upscalingRawImage;
        private RenderTexture renderTexture;
        /// <summary>
        /// Screen size last applied, used to detect resolution changes.
        /// </summary>
        private int screenWidth;
        private int screenHeight;

        /// <summary>
        /// Last instance to run Awake; the static methods do nothing, or return -1, while it is
        /// null.
        /// </summary>
        private static SmartUpscaling instance = null;

        public void Awake()
        {
            // Requires a Camera on the same GameObject; that camera's output is redirected into
            // the texture.
            cameraToUpscale = GetComponent<Camera>();

            if (instance != null)
            {
                Debug.LogError("Attention, there is 2 instances of SmartUpscaling on the scene, only one is available");
            }
            // A second instance still replaces the first after the error is logged.
            instance = this;

            upscalingCamera = new GameObject("UpscalingCamera").AddComponent<Camera>();
            upscalingCamera.gameObject.layer = layer;
            upscalingCamera.clearFlags = CameraClearFlags.Nothing;
            upscalingCamera.cullingMask = LayerMask.GetMask(LayerMask.LayerToName(layer));

            upscalingCanvas = new GameObject("UpscalingCanvas").AddComponent<Canvas>();
            upscalingCanvas.gameObject.layer = layer;
            upscalingCanvas.transform.SetParent(upscalingCamera.transform);
            upscalingCanvas.renderMode = RenderMode.ScreenSpaceCamera;
            upscalingCanvas.worldCamera = upscalingCamera;
            // The canvas sits one unit in front of the helper camera, which is the only camera
            // drawing it.
            upscalingCanvas.planeDistance = 1;

            upscalingRawImage = new GameObject("UpscalingRawImage").AddComponent<RawImage>();
            upscalingRawImage.gameObject.layer = layer;
            upscalingRawImage.transform.SetParent(upscalingCanvas.transform, false);
            upscalingRawImage.transform.localScale = Vector3.one;
            // Anchors at the corners with zero offsets stretch the image over the whole canvas.
            upscalingRawImage.rectTransform.anchorMin = new Vector2(0, 0);
            upscalingRawImage.rectTransform.anchorMax = new Vector2(1, 1);
            upscalingRawImage.rectTransform.offsetMin = new Vector2(0, 0);
            upscalingRawImage.rectTransform.offsetMax = new Vector2(0, 0);
        }

        public void Start()
        {
            EnableUpscaling();
        }

        public void Update()
        {
            // Checked every frame, but a rebuild happens only when one of the three values differs
            // from what was last applied.
            if(Screen.width != screenWidth || Screen.height != screenHeight || factor != factorBuffer)
            {
                UpdateUpscaling();
            }
        }

        public static void SetFactor(float _factor)
        {
            if (instance == null)
            {
                return;
            }
            if (instance.factor != _factor)
            {
                instance.factor = _factor;
                instance.UpdateUpscaling();
            }
        }


        public static float GetFactor()
        {
            if (instance == null)
            {
                // -1 signals that no instance exists, since a real factor is never compared
                // against it here.
                return -1;
            }
            return instance.factor;
        }


        public static void Enable()
        {
            if (instance == null)
            {
                return;
            }
            instance.EnableUpscaling();
        }


        public static void Disable()
        {
            if (instance == null)
            {
                return;
            }
            instance.DisableUpscaling();
        }


        private void EnableUpscaling()
        {
            isEnabled = true;
            UpdateUpscaling();
        }


        private void DisableUpscaling()
        {
            isEnabled = false;
            UpdateUpscaling();
        }

        private void UpdateUpscaling()
        {
            // The old texture is kept and destroyed only after the camera and image stop
            // referencing it.
            RenderTexture toDestroy = renderTexture;
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            factorBuffer = factor;

            // Upscaling off: the main camera renders straight to the screen again, the canvas is
            // hidden and the helper camera stops clearing.
            if (factorBuffer == 1 || !isEnabled)
            {
                upscalingCanvas.enabled = false;
                cameraToUpscale.targetTexture = null;
                upscalingRawImage.texture = null;
                upscalingCamera.clearFlags = CameraClearFlags.Nothing;
            }
            else
            {
                // Each size is rounded, so factor 1.5 on 1280x720 gives 853x480; the texture has a
                // 24-bit depth buffer.
                renderTexture = new RenderTexture(Mathf.RoundToInt(screenWidth / factorBuffer), Mathf.RoundToInt(screenHeight / factorBuffer), 24);

                upscalingCanvas.enabled = true;
                cameraToUpscale.targetTexture = renderTexture;
                upscalingRawImage.texture = renderTexture;
                // The helper camera clears to a solid colour before drawing the stretched image.
                upscalingCamera.clearFlags = CameraClearFlags.SolidColor;
            }
            if (toDestroy != null)
            {
                DestroyImmediate(toDestroy);
            }
        }
    }

}
