// Stand-in for the Unity player's part: finding a scene object by name, as a tap on the screen reaches it.
namespace UnityEngine
{
	public static partial class Host
	{
		/// <summary>The first object in the scene with that name, active or not.</summary>
		public static GameObject Find(string name)
		{
			return GameObject.all.Find(go => go.name == name);
		}
	}
}
