/*
 * Holds one piece of text in up to twelve languages, as an asset made from the editor's Create
 * menu, and returns the version for a settings language. GetInLanguage switches on that language's
 * SystemLanguage. It returns the matching field when it holds text and otherwise falls back to
 * english. The property getters return the fields unchanged, with no fallback.
 */
using UnityEngine;

namespace SmartLanguages {
    [CreateAssetMenu(fileName = "Language", menuName = "SnakySnake/Language")]
    public class Data : ScriptableObject {

        #region Fields

        /// <summary>
        /// All twelve fields are serialized and start empty. An empty field is what GetInLanguage
        /// treats as a missing translation.
        /// </summary>
        [SerializeField]
        private string
        english = string.Empty,
        french = string.Empty,
        spanish = string.Empty,
        german = string.Empty,
        italian = string.Empty,
        portuguese = string.Empty,
        indonesian = string.Empty,
        mandarin = string.Empty,
        korean = string.Empty,
        japanese = string.Empty,
        russian = string.Empty,
        hindi = string.Empty;

        #endregion

        #region Properties

        public string English {
            get { return english; }
        }

        public string French {
            get { return french; }
        }

        public string Spanish {
            get { return spanish; }
        }

        public string German {
            get { return german; }
        }

        public string Italian {
            get { return italian; }
        }

        public string Portuguese {
            get { return portuguese; }
        }

        public string Indonesian {
            get { return indonesian; }
        }

        public string Mandarin {
            get { return mandarin; }
        }

        public string Korean {
            get { return korean; }
        }

        public string Japanese {
            get { return japanese; }
        }

        public string Russian {
            get { return russian; }
        }

        public string Hindi {
            get { return hindi; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Example: a French setting with french empty breaks out of the switch and reaches the
        /// final return, giving english; with french filled in, it returns french.
        /// SystemLanguage.Chinese reads mandarin.
        /// </summary>
        public string GetInLanguage(Cores.Settings.Language _language) {

            switch (_language.SystemLanguage) {

                // English returns english directly, even when it is empty.
                case SystemLanguage.English: return english;
                case SystemLanguage.French: if (french != string.Empty) { return french; } break;
                case SystemLanguage.Spanish: if (spanish != string.Empty) { return spanish; } break;
                case SystemLanguage.German: if (german != string.Empty) { return german; } break;
                case SystemLanguage.Italian: if (italian != string.Empty) { return italian; } break;
                case SystemLanguage.Portuguese: if (portuguese != string.Empty) { return portuguese; } break;
                case SystemLanguage.Indonesian: if (indonesian != string.Empty) { return indonesian; } break;
                case SystemLanguage.Chinese: if (mandarin != string.Empty) { return mandarin; } break;
                case SystemLanguage.Korean: if (korean != string.Empty) { return korean; } break;
                case SystemLanguage.Japanese: if (japanese != string.Empty) { return japanese; } break;
                case SystemLanguage.Russian: if (russian != string.Empty) { return russian; } break;
                case SystemLanguage.Thai: if (hindi != string.Empty) { return hindi; } break;

                // Any language not listed goes straight to english.
                default: return english;

            }

            // Only the listed cases whose field was empty reach this line.
            return english;

        }

        #endregion

    }

}
