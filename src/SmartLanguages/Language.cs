/*
 * Keeps a UI Text on the same object showing a Data entry in the language chosen in the settings
 * Manager. Each started instance registers in a shared static list, so UpdateLanguages can refresh
 * every registered text at once. OnDestroy unregisters the instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DesignPatterns;
using Cores.Settings;
using SmartEditors;

namespace SmartLanguages {
    [AddComponentMenu("UI/Smart Language", 10)]
    [DefaultInspector(DefaultInspectorDisplay.AlwaysHide)]
    public class Language : MonoBehaviour {

        #region Fields

        private Manager settingsManager;

        [SerializeField]
        private Data data;

        private Text text;

        /// <summary>
        /// Shared by all instances across scenes. An entry stays in the list until its object is
        /// destroyed, even while it is disabled.
        /// </summary>
        public static List<Language> languages = new List<Language>();

        #endregion

        #region Methods

        public void Awake() {

            // With no data the component disables itself. Unity does not run Start on a disabled
            // component, so it neither registers nor sets its text until enabled.
            if(data == null) {
                enabled = false;
            }

            settingsManager = Singleton<Manager>.Instance;
            text = GetComponent<Text>();

        }

        public void Start() {

            languages.Add(this);

            UpdateLanguage();

        }

        public void OnDestroy() {
            languages.Remove(this);
        }

        public static void UpdateLanguages() {

            foreach(Language _language in languages) {
                _language.text.text = _language.data.GetInLanguage(_language.settingsManager.Language);
            }

        }

        public void UpdateLanguage() {
            text.text = data.GetInLanguage(settingsManager.Language);
        }

        #endregion

    }

}
