/*
 * Sets a renderer's material render queue once, at Awake, from an inspector value.
 */
using UnityEngine;

namespace RENLAVO {
[RequireComponent(typeof(Renderer))]
public class DDDepthMaskable : MonoBehaviour
{
	[Header("渲染队列")]
	public int renderQueue = 3300;

	void Awake()
	{
		Renderer renderer = GetComponent<Renderer>();
		// Reading renderer.material gives this renderer its own material instance, so other users
		// of the shared material keep their queue.
		renderer.material.renderQueue = renderQueue;
	}
}

} // DD
