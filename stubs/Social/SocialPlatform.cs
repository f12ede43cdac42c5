// Stand-in for a social sign-in service: it cannot reach the network, so a login never succeeds.
public class SocialPlatform
{
	public enum OperationStatus
	{
		IDLE,
		BUSY,
		FAILED
	}

	public class User
	{
		public string name;
	}

	public OperationStatus LoginStatus { get; private set; }

	public User CurrentUser { get; private set; }

	public bool LoggedIn
	{
		get { return CurrentUser != null; }
	}

	public void Login()
	{
		LoginStatus = OperationStatus.FAILED;
	}

	public void Logout()
	{
		CurrentUser = null;
	}
}
