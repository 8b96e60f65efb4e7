/*
 * One shop entry for a ship. Constructor must be called once after the entry is created. It spawns
 * a spinning model of the ship, caches the model's materials, fills the cost label and subscribes
 * to star and unlock changes. OnPointsChange colors the cost by affordability. OnUnlockChange
 * swaps the model between its own materials and a shadow material and moves it between the "Ship"
 * and "Shadow" layers. Pressed either selects the ship or buys it with stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemUI : MonoBehaviour
{
    private Button button;
    public Text costText;
    public GameObject artifactContainer;
    public Text artifactText;
    private Image label;
    
	private int cost;
    private ShipData ship;
    private bool unlocked = false;
    
    private SimpleRotate rot;
    
    public GameObject starIcon;
    public GameObject dollarIcon;
    
    private Renderer[] renderers;
    private Material[] originalMaterials;
    private GameObject avatar;
    
    public void Constructor(ShipData myShip)
    {
        ship = myShip;
        avatar = Instantiate(ship.shipPrefab);
        avatar.transform.localScale = Vector3.one * 0.53f;
        // Subtracting Vector3.back moves the model 1 unit along +z; from the next Update it is
        // held 0.5 units along +z instead.
        avatar.transform.position = transform.position - Vector3.back;
        avatar.transform.SetParent(transform);
        avatar.transform.localEulerAngles = new Vector3(40f, -90f, 0f);
        // The added SimpleRotate spins the model 35 degrees per second about its local z axis, and
        // the random starting roll keeps entries out of step with each other.
        rot = avatar.AddComponent<SimpleRotate>();
        rot.rotate.z = 35f;
        
        avatar.transform.Rotate(new Vector3(0f, 0f, Random.value * 360f), Space.Self);
        rot.worldSpace = false;
        
        // The originals must be cached before OnUnlockChange, which may overwrite every renderer
        // with the shadow material and later needs the originals to restore them.
        CopyMaterials();
        
        cost = ship.cost;
        name = "ShopItem " + myShip.displayName;
        button = GetComponent<Button>();
        button.onClick.AddListener(Pressed);
        
        label = transform.Find("Number Background").GetComponent<Image>();
        // This replaces the inspector-assigned costText with the first child Text found.
        costText = GetComponentInChildren<Text>();
        
        // A locked ship shows no price and no artifact multiplier; an IAP ship shows its store
        // price string; any other ship shows its star cost.
        if(ship.locked)
        {
            costText.text = string.Empty;
            label.gameObject.SetActive(false);
        }
        else if(ship.IsIAP())
        {
            costText.text = ship.IAPPrice;
        }
        else
        {
            costText.text = cost.ToString();
        }
        
        if(ship.locked)
        {
            artifactContainer.SetActive(false);
        }
        else
        {
            artifactText.text = ship.artifactMultiplier.ToString() + "x";
        }

        Stars.OnPointsChange += OnPointsChange;
        Unlocks.OnUnlock += OnUnlockChange;
        // Called once now so the entry reflects the current stars and unlocks without waiting for
        // an event.
        OnPointsChange();
        OnUnlockChange();
    }
    
    void OnDestroy()
    {
        Stars.OnPointsChange -= OnPointsChange;
        Unlocks.OnUnlock -= OnUnlockChange;
    }

    void OnPointsChange()
    {
        
        // IAP entries are always yellow with the dollar icon. Star entries are white when
        // affordable and red when not, with the star icon.
        if(ship.IsIAP())
        {
            
            costText.color = Color.yellow;
            dollarIcon.SetActive(true);
            starIcon.SetActive(false);
        }
        else
        {
            if(Stars.CanAfford(cost))
            {
                costText.color = Color.white;
            }
            else
            {
                costText.color = Color.red;
            }   
            
            dollarIcon.SetActive(false);
            starIcon.SetActive(true);  
        }


    }
    
    void CopyMaterials()
    {
        renderers = avatar.GetComponentsInChildren<Renderer>();
        originalMaterials = new Material[renderers.Length];
        
        for(int i=0; i<renderers.Length; i++)
        {
            originalMaterials[i] = renderers[i].material;
        }
    }
    
    void OnUnlockChange()
    {
        // When unlocked, the price is hidden, the spin rises to 100 degrees per second, the model
        // moves to the Ship layer and its cached materials return.
        unlocked = Unlocks.IsUnlocked(ship.id);
        
        if(unlocked)
        {
            label.enabled = false;
            costText.enabled = false;
            rot.rotate.z = 100f;
            
            MoveToLayer(avatar.transform, LayerMask.NameToLayer("Ship"));
            
            for(int i=0; i<renderers.Length; i++)
            {
                renderers[i].material = originalMaterials[i];
            }
            
            dollarIcon.SetActive(false);
            starIcon.SetActive(false);
        }
        else
        {
            // The shadow material is loaded from Resources on each call and shared by every
            // renderer of the model.
            Material shadowMat = Resources.Load<Material>("Materials/ShipShadowed");
            MoveToLayer(avatar.transform, LayerMask.NameToLayer("Shadow"));
            
            
            for(int i=0; i<renderers.Length; i++)
            {
                renderers[i].material = shadowMat;
            }
        }
    }
    
    /// <summary>
    /// Checks run in order: an unlocked ship becomes the current ship; locked and IAP entries do
    /// nothing; otherwise, if the stars cover the cost, the code spends them, unlocks the ship and
    /// selects it.
    /// </summary>
    public void Pressed()
    {
        if(unlocked)
        {
            Unlocks.PickCurrentShip(ship.id);
            return;
        }
        
        if(ship.locked)
        {
            return;
        }

        if(ship.IsIAP())
        {
            return;
        }
        
        if(Stars.CanAfford(cost))
        {
            Stars.ChangeStars(cost);
            Unlocks.Unlock(ship.id);
            Unlocks.PickCurrentShip(ship.id);
        }
    }
    
    void Update()
    {
        if(avatar)
        {
            avatar.transform.position = transform.position - Vector3.back * 0.5f;
        }
    }
    
    /// <summary>
    /// Sets the layer on the root and, recursively, on every descendant.
    /// </summary>
    void MoveToLayer(Transform root, int layer)
    {
        root.gameObject.layer = layer;
        foreach(Transform child in root)
        {
            MoveToLayer(child, layer);
        }
    }
}
