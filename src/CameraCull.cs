/*
 * Post-processing pass: Start builds a material from the assigned shader, and every rendered frame
 * feeds it the center and radius, then blits the camera image through shader pass 0.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CameraCull : MonoBehaviour
{
	private void Start()
	{
		this.mat = new Material(this.shader);
	}

	[ExecuteInEditMode]
	private void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		this.mat.SetVector("Center", this.center);
		this.mat.SetFloat("Radius", this.r);
		Graphics.Blit(src, dest, this.mat, 0);
	}

	public Transform cullGO;

	public Shader shader;

	public Material mat;

	public Camera camera;

	public float r;

	public Vector4 center;
}
