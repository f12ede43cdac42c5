using UnityEngine;

/// <summary>
/// Base for components that only draw gizmos: DrawGizmos runs in every gizmo pass.
/// </summary>
public abstract class GizmosComponent : MonoBehaviour
{
	private void OnDrawGizmos()
	{
		DrawGizmos();
	}

	protected abstract void DrawGizmos();
}
