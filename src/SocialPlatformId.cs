/// <summary>
/// The social services the game can sign in to.
/// </summary>
public enum SocialPlatformId
{
	FACEBOOK,
	TWITTER
}
