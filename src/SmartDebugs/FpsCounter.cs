/*
 * Shows a frame rate as a full-screen text overlay. Start adds a screen-space overlay Canvas and
 * scaler to this object plus a stretched child Text. Update then rewrites that text once per
 * updateSeconds from the frame count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartDebugs {
    public class FpsCounter : MonoBehaviour {

        #region Fields

        /// <summary>
        /// updateTime and bufferFrameCount hold Time.time and Time.frameCount at the last refresh.
        /// Both start at 0, so the first reading counts every frame since launch.
        /// </summary>
        private float updateTime = 0;
        private int bufferFrameCount = 0;

        [SerializeField]
        private Font font;
        [SerializeField]
        private Color color = new Color(1f, 1f, 1f, 0.1f);
        [SerializeField]
        private float updateSeconds = 1f;
        [SerializeField]
        private int fontSize = 256;

        private Text text;

        #endregion

        #region Methods

        public void Start() {

            Canvas _canvas = gameObject.AddComponent<Canvas>();
            _canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            gameObject.AddComponent<CanvasRenderer>();
            CanvasScaler _canvasScaler = gameObject.AddComponent<CanvasScaler>();
            _canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            // A 1000×1000 reference with Expand scales the UI so a 1000-unit square always fits
            // the screen, which sets how large fontSize 256 appears.
            _canvasScaler.referenceResolution = new Vector2(1000f, 1000f);
            _canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;

            text = new GameObject("FpsCouterText").AddComponent<Text>();
            text.rectTransform.SetParent(transform);
            text.rectTransform.anchorMin = new Vector2(0f, 0f);
            text.rectTransform.anchorMax = new Vector2(1f, 1f);
            text.rectTransform.offsetMin = new Vector2(0f, 0f);
            text.rectTransform.offsetMax = new Vector2(0f, 0f);

            text.font = font;
            text.fontSize = fontSize;
            text.alignment = TextAnchor.MiddleCenter;
            
            text.color = color;

        }

        public void Update() {

            if(updateTime + updateSeconds < Time.time) {

                updateTime = Time.time;

                // Divides the frames counted since the last refresh by updateSeconds, not by the
                // measured elapsed time. Example: 61 frames with updateSeconds 1 shows 61, and 30
                // frames with 0.5 shows 60.
                text.text = ((Time.frameCount - bufferFrameCount) / updateSeconds).ToString();
                
                bufferFrameCount = Time.frameCount;

            }

        }

        #endregion


    }

}
