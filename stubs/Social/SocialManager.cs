// Stand-in for the social services' registry: one platform per id.
using System.Collections.Generic;

public static class SocialManager
{
	private static readonly Dictionary<SocialPlatformId, SocialPlatform> platforms = new Dictionary<SocialPlatformId, SocialPlatform>();

	public static SocialPlatform GetPlatform(SocialPlatformId id)
	{
		SocialPlatform platform;
		if(!platforms.TryGetValue(id, out platform))
		{
			platform = id == SocialPlatformId.FACEBOOK ? Facebook.instance : new SocialPlatform();
			platforms[id] = platform;
		}
		return platform;
	}
}
