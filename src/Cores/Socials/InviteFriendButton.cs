/*
 * A button handler that asks the social Manager singleton to invite friends, but only while
 * EventSystemManager reports clicks as enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Cores.Socials
{
	public class InviteFriendButton : MonoBehaviour
	{
		public InviteFriendButton()
		{
		}
		
		public void ButtonInvite()
		{
			if (EventSystemManager.ClickEnabled() == true)
			{
				DesignPatterns.Singleton<Cores.Socials.Manager>.Instance.InviteFriends();
			}
		}
	}
}
