/*
 * Creates a screen-sized render texture, makes the portal camera draw into it, and binds it to the
 * portal renderer's _textureA material property; the texture is released when this component is
 * destroyed.
 */
using UnityEngine;

public class ResidePortalTexture : MonoBehaviour {
	public Camera portalInputCamera;
	public Renderer portalRenderer;

	RenderTexture texture;

	void Start () {
		Material material = portalRenderer.material;

		texture = new RenderTexture(Screen.width, Screen.height, 24);

		if(portalInputCamera.targetTexture != null) {
			portalInputCamera.targetTexture.Release();
		}
		portalInputCamera.targetTexture = texture;

		material.SetTexture("_textureA", texture);
	}


	void OnDestroy () {
		if(texture != null) {
			texture.Release();
		}
	}

	void Update () {
	}
}
