/*
 * Controls the main menu. It wires the mode, start, next, debug and sound buttons and keeps one
 * submenu prefab at a time under a parent transform. Drag, flick, next and scroll events are
 * forwarded to that submenu through ISubmenu. Submenus call back in to set the bottom shop title
 * and the per-character game mode title, and to blink the star counter. Starting a game hands off
 * to the screen manager, slides the whole menu away and destroys it one second later. The static
 * quickRestart flag lets the next menu go straight into a game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using System;

public class NewMainMenuController : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler {
	/// <summary>
	/// Each Load*Mode method returns early when the mode already matches, so pressing the active
	/// mode's button does nothing.
	/// </summary>
	public MenuMode currentMode = MenuMode.off;
	/// <summary>
	/// Being static, this flag outlives any one menu instance. Start clears it after use, so only
	/// the next menu skips ahead.
	/// </summary>
	public static bool quickRestart;
	private bool startedGame = false;
	public Transform topLevelParent;

	[Header("Core")]
	public ScrollRect scroller;
	public RectTransform scrollerPanel;
	public Transform submenuParentTransform;

	[Space (15)]
	[Header("Buttons")]
	public Button modeShipsButton;
	public Button modeCharactersButton;
	public Button modeLeaderboardsButton;
	public Button modeInfoButton;
	public Button nextButton;
	public Button startButton;
	public Button debugButton;
	public Button soundMuteButton;

	[Space (15)]
	public Button buyUnlockEquipButton;

	[Space (15)]
	public ButtonRetractor shipsRetractor;
	public ButtonRetractor characterRetractor;
	public ButtonRetractor leaderboardsRetractor;

	[Space (15)]
	[Header("Prefabs")]
	public GameObject characterSubmenuPrefab;
	public GameObject shipsSubmenuPrefab;
	public GameObject leaderboardsSubmenuPrefab;
	public GameObject infoPrefab;

	[Space (15)]
	[Header("Text Meshes")]
	public GameObject characterViviTitle;
	public GameObject characterFlipTitle;
	public GameObject characterProfTitle;

	[Space (15)]
	public GameObject highScoreTitle;
	public GameObject bestTimeTitle;
	public UnlitPowerToggle startButtonUnlitToggle;
	public GameObject soundMuteCross;

	[Space (15)]
	public GameObject classicModeTitle;
	public GameObject timeAttackModeTitle;
	public GameObject classifiedModeTitle;

	[Space (15)]
	public GameObject buyNowTitle;
	public GameObject unlockTitle;
	public GameObject equipTitle;

	[Space (15)]
	public Text scoreText;
	public Text starsText;
	[Space (15)]
	public GameObject starsIcon;
	public Material dimMaterial;

	[Space (15)]
	public GameObject characterBackground;
	public Material[] characterBackgroundMaterials;

	private GameObject currentMenuObject;
	private ISubmenu currentMenuInterface;
	private GameObject [] shopMeshes;
	private GameObject [] characterMeshes;
	private Vector2 flickDelta;
	private Material starsIconMaterial;

	public enum ShopTypes {buy_now, unlock, equip};
	public enum MenuMode { character, ships, leaderboards, info, off};
	private int debugCount = 0;
	private float debugTimer = 1.0f;
	void Start () {
		// On a quick restart the game starts at once and the menu is queued for destruction. The
		// rest of Start still runs this frame, because Destroy takes effect later.
		if (quickRestart) {
			quickRestart = false;
			StartGame();
			Destroy(topLevelParent.gameObject);
		}
		// The mode is reset to off so the LoadCharacterMode call below is not skipped by its early
		// return.
		currentMode = MenuMode.off;
		modeCharactersButton.onClick.AddListener(LoadCharacterMode);
		modeShipsButton.onClick.AddListener(LoadShipsMode);
		modeLeaderboardsButton.onClick.AddListener(LoadLeaderboardsMode);
		modeInfoButton.onClick.AddListener(LoadInfoMode);
		startButton.onClick.AddListener(StartGame);
		nextButton.onClick.AddListener(PressNext);
		debugButton.onClick.AddListener(DebugPress);
		soundMuteButton.onClick.AddListener(ToggleSound);
		// These arrays let the mode loaders hide a whole group of titles with one SetActive call.
		characterMeshes = new GameObject[] { characterViviTitle, characterFlipTitle, characterProfTitle };
		shopMeshes = new GameObject[] { buyNowTitle, unlockTitle, equipTitle };

		LoadCharacterMode();
		HideShowSoundMuteToggle();
		// Subscribed here and removed in OnDestroy, so the counter follows star changes only while
		// this menu exists.
		Stars.OnPointsChange += UpdateStars;
		UpdateStars();
	}

	private void UpdateStars() {
		starsText.text = Stars.GetCurrent().ToString();
	}

	private void OnDestroy() {
		Stars.OnPointsChange -= UpdateStars;
	}

	public void StartGame() {
		// Prof cannot start a game, which matches the start button being disabled for that
		// character in SetGameModeTitle.
		if (Character.Current() != (int)Character.Type.Prof) {
			startedGame = true;
			ScreenManager.instance.StartGame();
			// Update slides the menu away while startedGame is set, and this coroutine removes it
			// one second later.
			StartCoroutine(SelfDestroy());
		}
	}

	IEnumerator SelfDestroy () {
		yield return new WaitForSeconds(1.0f);
		Destroy(topLevelParent.gameObject);
	}

	/// <summary>
	/// Unlike the other modes, character mode shows the character background and leaves the
	/// character titles as they are.
	/// </summary>
	private void LoadCharacterMode() {
		if (currentMode == MenuMode.character)
			return;
		characterRetractor.Retract();
		scrollerPanel.gameObject.SetActive(true);
		SetActive(shopMeshes, false);
		characterBackground.SetActive(true);
		currentMode = MenuMode.character;

		SpawnModePrefab(characterSubmenuPrefab);
	}

	/// <summary>
	/// Ships mode shows the current character's game mode title and hides the character titles. The
	/// shop titles are left for the ship submenu to set through ShowBottomTitle.
	/// </summary>
	private void LoadShipsMode() {
		if (currentMode == MenuMode.ships)
			return;
		shipsRetractor.Retract();
		scrollerPanel.gameObject.SetActive(true);
		SetGameModeTitle(Character.Current());
		SetActive(characterMeshes, false);
		characterBackground.SetActive(false);
		currentMode = MenuMode.ships;
		SpawnModePrefab(shipsSubmenuPrefab);
	}

	private void LoadLeaderboardsMode() {
		if (currentMode == MenuMode.leaderboards)
			return;
		leaderboardsRetractor.Retract();
		scrollerPanel.gameObject.SetActive(true);
		SetGameModeTitle(Character.Current());
		SetActive(characterMeshes, false);
		SetActive(shopMeshes, false);
		characterBackground.SetActive(false);
		currentMode = MenuMode.leaderboards;
		SpawnModePrefab(leaderboardsSubmenuPrefab);
	}

	private void LoadInfoMode() {
		Debug.Log("LOAD INFO MODE");
		if (currentMode == MenuMode.info)
			return;
		// Info is the only mode that hides the scroll panel and retracts no button.
		scrollerPanel.gameObject.SetActive(false);
		SetActive(characterMeshes, false);
		SetActive(shopMeshes, false);
		characterBackground.SetActive(false);
		currentMode = MenuMode.info;
		SpawnModePrefab(infoPrefab);
	}

	/// <summary>
	/// The old submenu is destroyed and the new one is placed at the parent's origin and given this
	/// controller. It then becomes the sole target of the shared buy/unlock/equip button, because
	/// old listeners are cleared first.
	/// </summary>
	private void SpawnModePrefab(GameObject prefab) {
		if (currentMenuObject != null) {
			Destroy(currentMenuObject);
		}
		currentMenuObject = Instantiate(prefab, submenuParentTransform);
		currentMenuObject.transform.localPosition = Vector3.zero;
		currentMenuObject.transform.localRotation = Quaternion.identity;
		// The prefab must carry an ISubmenu component; otherwise the Initialize call throws.
		currentMenuInterface = currentMenuObject.GetComponent<ISubmenu>();
		currentMenuInterface.Initialize(this);

		buyUnlockEquipButton.onClick.RemoveAllListeners();
		buyUnlockEquipButton.onClick.AddListener(currentMenuInterface.OnButtonPress);
	}

	public void BlinkStarsCounter() {
		StartCoroutine(BlinkSequence());
	}
	
	/// <summary>
	/// Four cycles of 0.13 s dim and 0.15 s lit take about 1.1 seconds.
	/// </summary>
	IEnumerator BlinkSequence() {
		Renderer renderer = starsIcon.GetComponent<Renderer>();
		// The icon's own material is cached on first use. This stops a blink started during
		// another blink from capturing the dim material as the original.
		if (starsIconMaterial == null) starsIconMaterial = renderer.material;
		Material origin = starsIconMaterial;
		for (int i = 0; i < 4; i++) {
			renderer.material = dimMaterial;
			starsText.enabled = false;
			
			yield return new WaitForSeconds(0.13f);
			renderer.material = origin;
			starsText.enabled = true;
			yield return new WaitForSeconds(0.15f);
		}
	}

	public void SetGameModeTitle(int whichCharacter) {
	
		// Each title is switched on only for its own character. For a value outside the three
		// types, all titles are hidden and scoreText keeps its previous text.
		classicModeTitle.SetActive(whichCharacter == (int) Character.Type.Vivi);
		timeAttackModeTitle.SetActive(whichCharacter == (int) Character.Type.Flip);
		classifiedModeTitle.SetActive(whichCharacter == (int) Character.Type.Prof);

		highScoreTitle.SetActive(whichCharacter == (int) Character.Type.Vivi);
		bestTimeTitle.SetActive(whichCharacter == (int) Character.Type.Flip);		
		scoreText.enabled = true;

		switch (whichCharacter) {
			case (int) Character.Type.Vivi:
				scoreText.text = Score.GetHighScore().ToString();
			break;
			case (int) Character.Type.Flip:
				if (Score.GetBestTime() == 9999.0f) {
					scoreText.text = "------";	
				} else {
					scoreText.text = Game.ConvertFloatToTime(Score.GetBestTime());
				}
			break;
			case (int) Character.Type.Prof:
				scoreText.text = "LOCKED";
			break;
		}


		characterViviTitle.SetActive(whichCharacter == (int) Character.Type.Vivi);
		characterFlipTitle.SetActive(whichCharacter == (int) Character.Type.Flip);
		characterProfTitle.SetActive(whichCharacter == (int) Character.Type.Prof);

		// Disabling the button and switching it to its unlit look keeps Prof from starting,
		// alongside the check in StartGame.
		startButton.enabled = (whichCharacter != (int) Character.Type.Prof);
		startButtonUnlitToggle.Toggle(whichCharacter != (int) Character.Type.Prof);

		Renderer background = characterBackground.GetComponentInChildren<Renderer>();
		// Modulo 3 keeps a non-negative character index within the three background materials.
		background.material = characterBackgroundMaterials[whichCharacter%3];
	}

	/// <summary>
	/// A drag calls OnPress on the submenu at its start and OnRelease at its end. In between,
	/// OnDrag keeps only the latest pointer delta for the flick test.
	/// </summary>
	public void OnBeginDrag(PointerEventData data) {
		currentMenuInterface.OnPress();
	}
	public void OnDrag(PointerEventData data) {
		flickDelta = data.delta;
	}
	public void OnEndDrag(PointerEventData data) {
		Vector2 updatedVirtualPosition = scrollerPanel.localPosition;
		// A flick occurs when the panel is more than a quarter of its width off centre, or the
		// last drag delta exceeded 14 on x. For example, with a 400-wide panel at x = -120, the
		// normalized x is -0.3. That sends Flick(-1) and moves the panel to x = 120, on the
		// opposite side.
		if (Mathf.Abs(NormalizedPosition().x) > 0.25f  ||  Mathf.Abs(flickDelta.x) > 14.0f) {
			currentMenuInterface.Flick(NormalizedPosition().x < 0.0f ? -1 : 1);
			updatedVirtualPosition.x = -updatedVirtualPosition.x;
			scrollerPanel.localPosition = updatedVirtualPosition;
		}
		// The delta is cleared so a later slow drag is not judged by a stale flick.
		flickDelta = Vector2.zero;
		currentMenuInterface.OnRelease();
	}

	private Vector2 NormalizedPosition() {
		// Divides the position by the panel size component by component, giving the offset in
		// panel widths and heights.
		return (Vector2)scrollerPanel.localPosition / scrollerPanel.rect.size;
	}

	private void PressNext() {
		currentMenuInterface.OnNextPressed();
		// The 60-unit shift reaches the submenu through UpdateScroll on the next Update.
		scrollerPanel.localPosition += new Vector3(60.0f, 0f, 0f);
	}

	public void ShowBottomTitle(ShopTypes t) {
		buyNowTitle.SetActive(ShopTypes.buy_now == t);
		unlockTitle.SetActive(ShopTypes.unlock == t);
		equipTitle.SetActive(ShopTypes.equip == t);
		// Choosing a shop title always hides all three character titles.
		characterProfTitle.SetActive(false);
		characterFlipTitle.SetActive(false);
		characterViviTitle.SetActive(false);
	}
		
	void Update () {
		if (currentMenuInterface != null) {
			// The submenu receives the panel position every frame so it can follow the drag.
			currentMenuInterface.UpdateScroll(scrollerPanel.localPosition, NormalizedPosition());
		}
		if (startedGame) {
			// After StartGame, the whole menu drifts right, up and along negative z until
			// SelfDestroy removes it.
			topLevelParent.Translate(7.0f * Time.deltaTime, 4.0f * Time.deltaTime, -2.0f * Time.deltaTime);
		}
		// The debug count drops by one each second. Five presses close enough together to push it
		// past 4 load the debug scene.
		if (debugCount > 0) {
			debugTimer -= Time.deltaTime;
			if (debugTimer <= 0f) {
				debugTimer = 1.0f;
				debugCount--;
			}
		}
	}

	private void DebugPress() {
		debugCount++;
		if (debugCount > 4) {
			SceneManager.LoadScene("debug");
		}
	}

	private void ToggleSound() {
		bool newValue;
		// Sound and music toggle as a pair. If both are muted, both are unmuted; otherwise both
		// are muted, even when only one was muted before.
		if (Sound.instance.soundMuted && Sound.instance.musicMuted) {
			newValue = false;
		} else {
			newValue = true;
		}
		Sound.instance.MuteBoth(newValue);
		HideShowSoundMuteToggle();
	}

	private void HideShowSoundMuteToggle() {
		// The cross shows only while both sound and music are muted.
		soundMuteCross.SetActive(Sound.instance.soundMuted && Sound.instance.musicMuted);
	}

	private void SetActive(GameObject[] objects, bool value) {
		foreach (var o in objects) {
			o.SetActive(value);
		}
	}

}
