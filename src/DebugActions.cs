	/*
	 * Button handlers that flip the shared DebugCanvasUI.debug flag, show the clear-achievements
	 * button to match it, and delete the stored achievements key.
	 */
	using UnityEngine;

	public class DebugActions : MonoBehaviour
	{
		public GameObject clearAchievementsButton;

		// Use this for initialization
		void Start()
		{

		}

		public void Debug()
		{
			DebugCanvasUI.debug = !DebugCanvasUI.debug;

			if (clearAchievementsButton != null) clearAchievementsButton.SetActive(DebugCanvasUI.debug);
		}

		public void ClearAchievementsCache()
		{
			PlayerPrefs.DeleteKey("achievements");
		}

	}
