/*
 * Ship carousel inside the main menu's scroll panel. Start loads the ship list, shows how many
 * ships are unlocked and displays the first one. Flick and OnNextPressed move a wrapping index.
 * Each move rebuilds the ship model, title and price and tells the controller which shop title to
 * show. The shared bottom button equips an unlocked ship, starts an in-app purchase for a ship
 * with an IAP price, or spends stars for the rest, blinking the star counter when there are too
 * few. Initialize must run before Start, because the display calls the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipSelectSubmenu : MonoBehaviour, ISubmenu {
	private ShipDatabase shipDatabase;
	private int databaseIndex;

	[Header ("UI")]
	public RectTransform shipContainer;
	public Text shipTitle;
	public Transform shipMeshAnchor;
	public Text IAPPrice;
	public Text unlockedText;
	public Text starPrice;

	private ShipData currentShip;
	private bool currentUnlocked;
	private SimpleRotate currentRotator;
	private GameObject currentShipObject;
	private NewMainMenuController controller;

	private bool waitingForPurchaser = true;

	public void Initialize(NewMainMenuController c) {
		controller = c;
	}

	void Start () {
		databaseIndex = 0;
		shipDatabase = Unlocks.GetAllShips();
		int unlockCount = 0;
		foreach (ShipData sd in shipDatabase.ships) {
			if (Unlocks.IsUnlocked(sd.id)) {
				unlockCount++;
			}
		}
		// The count is computed only once here; later unlocks refresh the display but not this
		// text.
		unlockedText.text = unlockCount + "/" + shipDatabase.ships.Length;
		DisplayCurrentShip();	
		// Unlock events redisplay the current ship so its price and shop title reflect the new
		// state.
		Unlocks.OnUnlock += Refresh;
	}

	private void OnDestroy() {
		Unlocks.OnUnlock -= Refresh;
	}

	private void Refresh() {
		DisplayCurrentShip();	
	}

	public void OnNextPressed() {
		// Next steps back one ship with wrap-around. With 5 ships, index 0 becomes (0 - 1 + 5) % 5
		// = 4.
		databaseIndex = (databaseIndex - 1 + shipDatabase.ships.Length) % shipDatabase.ships.Length;
		DisplayCurrentShip();
	}

	public void Flick(int direction) {
		// Adding the length before the modulo keeps the index non-negative when the direction is
		// -1.
		databaseIndex = (databaseIndex + direction + shipDatabase.ships.Length) % shipDatabase.ships.Length;
		DisplayCurrentShip();
	}

	public void UpdateScroll(Vector2 position, Vector2 normalizedPosition) {
		// The container moves 250 units per panel width of drag.
		shipContainer.transform.localPosition = new Vector3 (normalizedPosition.x * 250.0f, 0f, 0f);
	}

	private void DisplayCurrentShip() {
		currentShip = shipDatabase.ships[databaseIndex];
		currentUnlocked = Unlocks.IsUnlocked(currentShip.id);
		// Both price displays are hidden first, so only the one matching the ship's state is shown
		// below.
		IAPPrice.gameObject.SetActive(false);
		starPrice.transform.parent.gameObject.SetActive(false);
		if (currentUnlocked) {
			controller.ShowBottomTitle(NewMainMenuController.ShopTypes.equip);
		} else {
			// A non-empty IAP price marks a ship bought with money; any other locked ship costs
			// stars.
			if (currentShip.IAPPrice != string.Empty) {
				controller.ShowBottomTitle(NewMainMenuController.ShopTypes.buy_now);
				IAPPrice.text =  "$" + currentShip.IAPPrice;
				IAPPrice.gameObject.SetActive(true);
			} else {
				controller.ShowBottomTitle(NewMainMenuController.ShopTypes.unlock);
				starPrice.transform.parent.gameObject.SetActive(true);
				starPrice.text = currentShip.cost.ToString();
			}
		}

		shipTitle.text = currentShip.displayName.ToUpper();
		if (currentShipObject != null) {
			Destroy(currentShipObject);
		}
		// The previous model is replaced with a fresh one under the anchor. The new model is put
		// on the Character layer along with all its children, posed, and given a local-space spin
		// of 90 on z.
		currentShipObject = Instantiate(currentShip.shipPrefab, shipMeshAnchor);
		SetLayerRecursively(currentShipObject, LayerMask.NameToLayer("Character"));
		currentShipObject.transform.localEulerAngles = new Vector3(45.0f, -90.0f, -90.0f);
		currentShipObject.transform.localPosition = Vector3.zero;
		currentShipObject.transform.localScale = Vector3.one;
		currentRotator = currentShipObject.AddComponent<SimpleRotate>();
		currentRotator.rotate.z = 90f;
		currentRotator.worldSpace = false;
	}

	/// <summary>
	/// Recurses through every descendant, because setting a GameObject's layer does not change its
	/// children.
	/// </summary>
	private void SetLayerRecursively( GameObject obj, int newLayer) {
		obj.layer = newLayer;
		foreach (Transform child in obj.transform) {
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}

	public void OnButtonPress() {
		if (currentUnlocked) {
			Unlocks.PickCurrentShip(currentShip.id);
			currentRotator.Overspin();
		} else {
			if (currentShip.IAPPrice != string.Empty) {
				Purchaser.instance.BuyProductID(currentShip.IAPID);
			} else {
				// A star unlock spends the cost, unlocks and equips the ship, and switches the
				// title to equip, all in one press.
				if (Stars.GetCurrent() >= currentShip.cost) {
					// ChangeStars adds its argument, so the cost is passed as a negative change.
					Stars.ChangeStars(-currentShip.cost);
					Unlocks.Unlock(currentShip.id);
					currentRotator.Overspin();
					Unlocks.PickCurrentShip(currentShip.id);
					controller.ShowBottomTitle(NewMainMenuController.ShopTypes.equip);
				} else {
					controller.BlinkStarsCounter();
				}
			}
		}
	}

	private int CountUnlockedShips() {
		return 1;
	}

	void Update () {
		if (waitingForPurchaser  &&  Purchaser.instance != null  &&  Purchaser.instance.IsInitialized()) {
			waitingForPurchaser = false;
		}
	}

	public void OnPress() {
	}

	public void OnRelease() {
	}
}
