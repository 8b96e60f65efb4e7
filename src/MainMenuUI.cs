/*
 * Runs the opening menu screen. At start it fills the star and artifact counters and subscribes to
 * character changes. Once FadeOut is called, each frame fades the canvas group, shrinks any
 * spawned character toward the player, and flies the logo toward a point behind and above where it
 * began. Each piece is destroyed or deactivated when its motion ends. FadeOut also disables the
 * raycaster, so menu buttons stop reacting during the fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour
{
	public CanvasGroup group;
	public GameObject logo;
	public GameObject characterSlot;
	public GameObject flipPrefab;
	public GameObject viviPrefab;
	public GameObject profPrefab;

	public GameObject spawnedCharacter;

	private GraphicRaycaster raycaster;
	private Vector3 logoGoal;
	private float logoSpeed;

	public Text starCountText;
	public Text artifactsCountText;
	public Text highScoreText;
	public Text gameModeText;

	private bool fading;

	public GameObject characterSelectionPrefab;

	void Start()
	{
		raycaster = GetComponent<GraphicRaycaster>();
		// The logo's goal is fixed once here, 20 units back along z and 1 unit up from its
		// starting position.
		logoGoal = logo.transform.position + Vector3.back * 20f + Vector3.up * 1f;

		starCountText.text = Stars.GetCurrent().ToString();
		artifactsCountText.text = Artifacts.GetCurrent().ToString();

		Character.OnCharacterChange += CharacterChanged;

		CharacterChanged();
	}

	private void OnDestroy() {
		// Unsubscribing keeps the static event from calling into a destroyed menu.
		Character.OnCharacterChange -= CharacterChanged;
	}

	public void FadeOut()
	{
		fading = true;
		raycaster.enabled = false;
		logoSpeed = 2f;
	}
	private void CharacterChanged() {
	}

	public void StartGameFromCharacter() {
		Vector3 offset = new Vector3(0.0f, 0.0f, -1.4f);
		Instantiate(characterSelectionPrefab, transform.position + offset, Quaternion.identity);
	}
	
	void Update()
	{
		if (fading)
		{
			if (group.gameObject.activeInHierarchy)
			{
				// At two units per second, an alpha of 1 reaches zero in half a second. The object
				// is then deactivated, which also stops this branch from running.
				group.alpha = Mathf.Max(0f, group.alpha - Time.deltaTime * 2f);
				if (group.alpha == 0f)
				{
					group.gameObject.SetActive(false);
				}
			}
			if (spawnedCharacter != null)
			{
				// The 7% shrink is applied per frame, not per second. The character is destroyed
				// once the length of its scale vector drops under 0.06.
				spawnedCharacter.transform.localScale *= 0.93f;
				if (Game.instance.player != null)
				{
					var t = Game.instance.player.transform;
					spawnedCharacter.transform.position += (t.position - spawnedCharacter.transform.position) * Time.deltaTime * 6f;
				}
				else
				{
					Destroy(spawnedCharacter);
				}
				if (spawnedCharacter != null)
				{
					if (spawnedCharacter.transform.localScale.magnitude < 0.06f)
					{
						Destroy(spawnedCharacter);
					}
				}
			}
			if (logo != null)
			{
				if (logoSpeed < 20f)
				{
					// The logo's speed starts at 2 and grows by 40 per second until it passes 20.
					logoSpeed += Time.deltaTime * 40f;
				}
				logo.transform.position = Vector3.MoveTowards(logo.transform.position, logoGoal, logoSpeed * Time.deltaTime);
				if ((logo.transform.position - logoGoal).magnitude < 1f)
				{
					// MoveTowards never overshoots the goal, so the logo is destroyed once it is
					// within 1 unit of it.
					Destroy(logo);
				}
			}
		}
	}
}
