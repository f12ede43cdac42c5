// Stand-in for NGUI's UITexture: the texture, material and shader it draws with (kept as state).
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
	public Shader shader;

	[SerializeField] private Material _baseMaterial;

	public virtual Material material
	{
		get { return _baseMaterial; }
		set { _baseMaterial = value; }
	}
}
