/*
 * Builds a death-notification UI entry from an object the Manager hands out, ties it to a
 * NotificationType loaded for the requested type, and later animates it out and destroys it. Load
 * registers the entry with the manager, then either wires the button to the type or disables it,
 * and fills the title and icon. UpdateNotification passes updates to the type, and Unload or
 * OnDestroy removes the entry from the manager.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.UI;

namespace Cores.DeathNotifications
{
    public class Notification : MonoBehaviour {
        // ---------- Get/Set ----------
        public Animator Animator => animator;
        public Button Button => button;
        public Text TitleText => titleText;
        public NotificationType.Types NotificationTypeType => notificationTypeType;
        // ---------- Private/Protected ----------
        private Manager manager;
        private Animator animator;
        [SerializeField]
        private Button button;
        [SerializeField]
        private Text titleText;
        [SerializeField]
        private Image icon;
        [SerializeField]
        private GameObject iconContainer;
        private NotificationType.Types notificationTypeType;
        private NotificationType notificationType;

        /// <summary>
        /// Returns null, with nothing configured, when the manager has no object to give, so
        /// callers must check the result.
        /// </summary>
        public static Notification Load(NotificationType.Types _type, Manager _manager) {
            var newNotification = _manager.GetNotificationGameObject;
            if(newNotification != null) {
                // Set default values
                newNotification.manager = _manager;
                newNotification.gameObject.SetActive(true);
                newNotification.manager.AddObject(newNotification);
                newNotification.notificationTypeType = _type;
                newNotification.transform.localScale = Vector3.one;
                newNotification.notificationType = NotificationType.Load(_type);
                // The type gets the notification itself, after the manager, type and scale are
                // already set on it.
                newNotification.notificationType.Init(newNotification);
                
                // Set button function from the notification type
                if(newNotification.notificationType.Button) {
                    // The listener is added on each Load, so a reused object would keep any
                    // listener left from an earlier use.
                    newNotification.button.onClick.AddListener(newNotification.notificationType
                        .ButtonNotification);
                }
                else {
                    // Disable button, hide icon container
                    newNotification.button.enabled = false;
                    newNotification.iconContainer.SetActive(false);
                }
                // Set title and icon
                newNotification.titleText.text = newNotification.notificationType.Title;
                // The sprite is looked up under "DeathNotifications/" in a Resources folder; an
                // empty icon name hides the icon image instead.
                if(newNotification.notificationType.Icon != string.Empty)
                    newNotification.icon.sprite = Resources.Load<Sprite>("DeathNotifications/" + newNotification.notificationType
                        .Icon);
                else
                    newNotification.icon.gameObject.SetActive(false);
            }
            return newNotification;
        }

        public void UpdateNotification() {
            notificationType.UpdateNotification();
        }

        // ---------- Reserved functions ----------
        public void Awake() {
            animator = GetComponent<Animator>();
        }
        /// <summary>
        /// Covers entries destroyed without going through Unload.
        /// </summary>
        public void OnDestroy() {
            if(manager != null) {
                manager.RemoveObject(this);
            }
        }

        /// <summary>
        /// Deregisters at once so the manager stops tracking the entry while the "Unload" animation
        /// plays; destruction follows after _timeWait seconds.
        /// </summary>
        public void Unload(float _timeWait = 1.0f) {
            if(manager != null) {
                manager.RemoveObject(this);
            }
            animator.SetTrigger("Unload");
            Timing.RunCoroutine(Unloaded(_timeWait));
        }
        
        private IEnumerator<float> Unloaded(float _timeWait) {
            yield return Timing.WaitForSeconds(_timeWait);
            Destroy(gameObject);
        }
    }
}
