/*
 * An image effect that renders the scene a second time through a hidden child camera limited to
 * cullingMaskNoGhost on a black background. That render is blitted through an overlay material,
 * which also receives the original frame and the intensity value. OnEnable reuses or creates the
 * helper camera and builds the material, and OnDisable and OnDestroy tear them down. When
 * transparency is off or there is no material, the frame passes through unchanged.
 */
using UnityEngine;
using SmartEditors;

using Cameras = Cores.Cameras;

namespace Cores.Cameras.ImageEffects
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(Camera))]
	public class Ghost : MonoBehaviour
	{
		private Camera attachedCamera;

		[SerializeField][HideInInspector] private Camera tempCamera;

		[SerializeField] public LayerMask cullingMaskNoGhost;
		
		[SerializeField] [Range(0.0f, 1.0f)] public float intensity;
		
		[RefTo("Assets/Shaders/GhostImageEffect.shader")] public Shader overlayShader;
		private Material overlayMaterial;

		[SerializeField] public bool activateTransparency = true;

		public void OnEnable()
		{
			attachedCamera = GetComponent<Camera>();

			// The serialized reference keeps one helper camera across reloads instead of creating
			// a new one every OnEnable; OnDisable destroys it, so an enable after it makes it again.
			if (!tempCamera)
			{
				tempCamera = new GameObject("TempCam").AddComponent<Camera>();
			}

			tempCamera.transform.SetParent(transform);
			// Kept disabled so it renders only through the explicit Render call below.
			tempCamera.enabled = false;

			if (overlayShader)
			{
				overlayMaterial = new Material(overlayShader);
			}
		}

		public void OnDisable()
		{
			if (tempCamera)
			{
				DestroyImmediate(tempCamera.gameObject);
			}

			if (overlayMaterial)
			{
				DestroyImmediate(overlayMaterial);
			}
		}

		public void OnDestroy()
		{
			if (tempCamera)
			{
				DestroyImmediate(tempCamera.gameObject);
			}
		}

		public void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			if (!activateTransparency || !overlayMaterial)
			{
				Graphics.Blit(source, destination);
				return;
			}

			// Copying every frame keeps the helper camera matched to the main camera's pose and
			// lens before the mask, background and rendering path are overridden.
			tempCamera.CopyFrom(attachedCamera);
			tempCamera.cullingMask = cullingMaskNoGhost;
			tempCamera.backgroundColor = Color.black;
			tempCamera.renderingPath = RenderingPath.DeferredLighting;

			// A new texture is allocated every frame and destroyed after the blit.
			RenderTexture tempTexture = new RenderTexture(source.width, source.height, 0, source.format);
			tempTexture.Create();
			tempCamera.targetTexture = tempTexture;
			tempCamera.Render();

			overlayMaterial.SetFloat("_Intensity", intensity);
			overlayMaterial.SetTexture("_OverlayTex", source);
			// The helper render is the blit source and the original frame goes in as _OverlayTex.
			Graphics.Blit(tempTexture, destination, overlayMaterial);

			tempTexture.Release();
			DestroyImmediate(tempTexture);
		}
	}
}
