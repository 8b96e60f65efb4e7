	using UnityEngine;

	public class DebugCanvasUI : MonoBehaviour
	{
		/// <summary>
		/// Static, so DebugCanvasUI and DebugActions share one flag; it is reset to false in each
		/// Start.
		/// </summary>
		public static bool debug; //show and hide debug is a press on claim reward img

		//each separate panel for debuggin game...
		public FrameTimeGraph fpsGraph;
		public NativeLog nativeLog;

		private Canvas canvas;

		void Start()
		{
			debug = false;
			canvas = GetComponent<Canvas>();
		}

		void Update()
		{
			// The panels refresh only while debug is on.
			if (debug)
			{
				if (!canvas.enabled) canvas.enabled = true;

				if (fpsGraph != null) fpsGraph.UpdateUI();
				if (nativeLog != null) nativeLog.UpdateUI();
			}
			else
			{
				if (canvas.enabled) canvas.enabled = false;
			}
		}
	}
