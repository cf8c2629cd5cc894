// Stand-in for Unity's UnityEngine.SocialPlatforms: the local user as Google Play Games reports it.
namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
	}
}
