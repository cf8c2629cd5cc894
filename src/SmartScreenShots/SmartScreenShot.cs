/*
 * Captures the screen, or a centred crop of a chosen aspect ratio, saves it as JPG or PNG, and
 * hands the path and texture to optional callbacks. A single scene instance is reached through the
 * static TakeScreenshot. That method resets every option, starts the GrabPicture coroutine, and
 * returns the instance so setters can be chained. GrabPicture waits for the end of the frame
 * before reading any field, so setters chained in the same frame still take effect.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace SmartScreenShots {

    public class SmartScreenShot : MonoBehaviour {

        #region Static

        /// <summary>
        /// Set by the most recent Awake; TakeScreenshot works only through this reference.
        /// </summary>
        private static SmartScreenShot instance = null;

        #endregion

        #region Fields

        private bool transparent = false;

        private string screenshotPath = string.Empty;
        private string screenshotName = string.Empty;
        /// <summary>
        /// factor is the crop's width-to-height ratio, used by GrabPicture.
        /// </summary>
        private float factor = 1f;

        private Action<string> callbackGrabPath;
        private Action<Texture2D> callbackGrabTexture;
        private Action<string, Texture2D> callbackGrabPathTexture;

        /// <summary>
        /// When true, GrabPicture destroys the texture after the callbacks. The texture setters
        /// turn it off, which leaves destroying the texture to the caller.
        /// </summary>
        private bool autoDestroyTexture = true;

        #endregion

        #region Methods

        public void Awake() {

            // A second instance only logs an error and still takes over the static reference
            // below.
            if(instance != null) {
                Debug.LogError("Attention, there is 2 instances of SmartScreenShot on the scene, only one is available");
            }

            instance = this;

        }

        public IEnumerator GrabPicture() {

            // Waiting for the end of the frame lets rendering finish before ReadPixels and gives
            // chained setters time to run.
            yield return new WaitForEndOfFrame();
            
            int width = Screen.width;
            // Example on a 1920×1080 screen: factor 1 gives height 1920, which is too tall, so the
            // crop becomes 1080×1080 with a 420-pixel margin on each side. Factor 2 gives 1920×960
            // with a 60-pixel margin at top and bottom.
            int height = Mathf.FloorToInt(Screen.width / factor);

            if(height > Screen.height) {
                width = Mathf.FloorToInt(Screen.height * factor);
                height = Screen.height;
            }

            int marginWidth = Mathf.FloorToInt((Screen.width-width)/2f);
            int marginHeight = Mathf.FloorToInt((Screen.height-height)/2f);

            Texture2D screenshotTexture = new Texture2D(width, height, transparent ? TextureFormat.ARGB32 : TextureFormat.RGB24, false);

            // ReadPixels copies the centred rectangle from the active render target into the
            // texture at (0,0). Apply then pushes those pixels to the texture's GPU copy.
            screenshotTexture.ReadPixels(new Rect(marginWidth, marginHeight, width, height), 0, 0, false);
            screenshotTexture.Apply();

            // Transparent picks ARGB32 with PNG, which keeps alpha; otherwise the format is RGB24
            // with JPG.
            byte[] bytes = transparent ? screenshotTexture.EncodeToPNG() : screenshotTexture.EncodeToJPG();

            // A '/' is inserted only when a path is set. An empty path leaves just the name and
            // extension, which resolves against the process's working directory.
            string screenshotPathFull = screenshotPath + (screenshotPath == string.Empty ? string.Empty : "/") + screenshotName + (transparent ? ".png" : ".jpg");
            // WriteAllBytes overwrites an existing file with the same name. The default name only
            // goes down to the second, so two shots in one second share a file. If the write
            // throws, no callback runs.
            File.WriteAllBytes(screenshotPathFull, bytes);
            
            // Callbacks run in a fixed order: path, then texture, then path with texture.
            if(callbackGrabPath != null) {
                callbackGrabPath.Invoke(screenshotPathFull);
            }

            if(callbackGrabTexture != null) {
                callbackGrabTexture.Invoke(screenshotTexture);
            }

            if(callbackGrabPathTexture != null) {
                callbackGrabPathTexture.Invoke(screenshotPathFull, screenshotTexture);
            }
            
            if(autoDestroyTexture) {
                Destroy(screenshotTexture);
            }
       
        }
        
        /////////////////////////////////////////////////////
        //  Taking ScreenShot Methods
        /////////////////////////////////////////////////////

        public static SmartScreenShot TakeScreenshot() {

            if(instance == null) {
                Debug.Log("No instance of SmartScreenShot");
                // Returns null here, so a chained setter call after it would throw a
                // NullReferenceException.
                return null;
            }

            // Every option is reset here because the instance is reused, and setters from an
            // earlier shot would otherwise carry over.
            instance.screenshotPath = Application.persistentDataPath;
            instance.screenshotName = "Screenshot_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            instance.factor = 1f;
            instance.transparent = false;
            instance.callbackGrabPath = null;
            instance.callbackGrabTexture = null;
            instance.callbackGrabPathTexture = null;
            instance.autoDestroyTexture = true;

            instance.StartCoroutine(instance.GrabPicture());

            return instance;

        }
        
        // Factor
        public SmartScreenShot SetFactor(float _factor) {
            // Width divided by height of the crop. A factor above the screen's own ratio keeps
            // full width and crops top and bottom; a factor below it keeps full height and crops
            // the sides.
            factor = _factor;
            return this;
        }

        // Path
        public SmartScreenShot SetPath(string _path) {
            // Folder for the file, given without a trailing slash, since GrabPicture adds one.
            screenshotPath = _path;
            return this;
        }

        // Name
        public SmartScreenShot SetName(string _name) {
            // Name without an extension; GrabPicture adds .png or .jpg.
            screenshotName = _name;
            return this;
        }

        // Transparent
        public SmartScreenShot SetTransparent(bool _transparent) {
            // Also switches the file to PNG and the texture to ARGB32.
            transparent = _transparent;
            return this;
        }

        // Callback Path
        public SmartScreenShot SetCallbackPath(Action<string> _callback) {
            callbackGrabPath = _callback;
            return this;
        }

        // Callback Texture
        public SmartScreenShot SetCallbackTexture(Action<Texture2D> _callback) {
            // Turns auto-destroy off so the texture handed to the callback stays valid.
            autoDestroyTexture = false;
            callbackGrabTexture = _callback;
            return this;
        }

        // Callback Path & Texture
        public SmartScreenShot SetCallbackPathTexture(Action<string, Texture2D> _callback) {
            autoDestroyTexture = false;
            callbackGrabPathTexture = _callback;
            return this;
        }

        #endregion
        
    }

}
