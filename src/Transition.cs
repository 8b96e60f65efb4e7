	/*
	 * Keeps one persistent instance that fades a full-screen CanvasGroup cover and loads scenes.
	 * Blackout and FadeToScene make alpha rise toward 1, while Clear and Scene make it fall.
	 * Update moves alpha each frame by Clock.instance.realTime times fadeSpeed. FadeToScene rises
	 * at double speed, and once alpha reaches 1 it loads the queued scene, which unpauses Clock
	 * and starts the fade back out.
	 */
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.SceneManagement;

	public class Transition : MonoBehaviour
	{
		public static Transition instance;
		private Canvas mainCanvas;

		public RectTransform canvas;
		public CanvasGroup cover;
		private string nextScene;

		public NormalGameOverUI gameOverUI;

		private bool autofade;
		private bool opaque;
		private float alpha;
		private float fadeSpeed = 1.75f;
		private string autoNextScene;

		void Awake()
		{
			//vital! if another instance exists, destroy this script (which is why you have to reference the .instance
			if (Transition.instance != null)
			{
				Destroy(gameObject);
				return;
			}

			instance = this;
			DontDestroyOnLoad(gameObject);

			// Starts fully covered, so the first scene opens from black and fades in.
			alpha = 1;
			mainCanvas = GetComponent<Canvas>();
		}

		void Update()
		{
			if (opaque)
			{
				if (autofade)
				{
					alpha += Clock.instance.realTime * fadeSpeed * 2;
				}
				else
				{
					alpha += Clock.instance.realTime * fadeSpeed;
				}

				alpha = Mathf.Clamp(alpha, 0, 1);

				if (alpha >= 1 && autofade)
				{
					autofade = false;
					Scene(autoNextScene);
					autoNextScene = string.Empty;
				}
			}
			else
			{
				alpha = Mathf.Max(0, alpha - Clock.instance.realTime * fadeSpeed);
			}

			cover.alpha = alpha;
		}




		public void Blackout()
		{
			opaque = true;
			mainCanvas.worldCamera = Camera.main;
		}

		public void Clear()
		{
			opaque = false;
		}

		public void Scene(string next)
		{
			opaque = false;
			Clock.instance.paused = false;
			SceneManager.LoadScene(next);
		}

		public void FadeToScene(string next)
		{
			opaque = true;
			autofade = true;
			autoNextScene = next;
		}

	}
