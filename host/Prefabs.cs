// The prefabs and assets that the scripts load by path or that the scenes hand them: blank placeholders
// (no models, sounds or art) carrying just the components the scripts look up.
using UnityEngine;
using UnityEngine.UI;

static class Prefabs
{
	/// <summary>
	/// Static references filled in by Register and read by Scenes; they stay null until Register
	/// has run.
	/// </summary>
	public static GameObject[] trails;
	public static Material[] colors;
	public static GameObject sound, popup, scorePopper, multiplierParticles, multiplierText, planetItem, banana, highscoreParticle, frameBar;
	public static GameObject[] backgroundItems, backgroundPlanets, characters;
	public static GameObject normalScoreUI, timedScoreUI, characterSubmenu, shipsSubmenu, leaderboardsSubmenu, infoSubmenu;

	public static void Register()
	{
		// Index 0 is red, 1 green and 2 blue, and the planet, background, highscore and scene
		// builders pick materials by these indices, so colors must exist before the prefab
		// callbacks below run.
		colors = new[] { Make.Material("Red", Color.red), Make.Material("Green", Color.green), Make.Material("Blue", Color.blue) };
		Runtime.RegisterResource("Materials/ShipShadowed", Make.Material("ShipShadowed", Color.black));

		// Each path registered here is one the scripts load by string; Scenes itself loads Planet
		// Container and Generic Planets/Rocky this way.
		Runtime.RegisterResource("Prefabs/Ship Empty", Make.Prefab("Ship Empty", go =>
		{
			go.tag = "Player";
			go.AddComponent<CircleCollider2D>().radius = 0.2f;
		}));
		Runtime.RegisterResource("Planet Container", Make.Prefab("Planet Container", go =>
		{
			go.AddComponent<Planet>();
			go.AddComponent<CircleCollider2D>().isTrigger = true;
		}));
		// The three planet models share one build: a red Surface mesh and a green Rings mesh under
		// a root with RandomStartRotation.
		foreach (string name in new[] { "Rocky", "Gas", "Ice" })
		{
			Runtime.RegisterResource("Generic Planets/" + name, Make.Prefab(name, go =>
			{
				go.AddComponent<RandomStartRotation>();
				Make.Mesh("Surface", go.transform, colors[0]);
				Make.Mesh("Rings", go.transform, colors[1]);
			}));
		}
		Runtime.RegisterResource("Prefabs/Core Game/Atmosphere", Make.Prefab("Atmosphere", go =>
		{
			go.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("Atmosphere", new Color(0, 1, 1));
			go.AddComponent<PulseEmission>();
		}));
		trails = new GameObject[3];
		string[] letters = { "A", "B", "C" };
		for (int i = 0; i < 3; i++)
		{
			// Each trail is kept in trails, which the menu scene hands to Game, and is also
			// registered under its Trail path, so the same prefab is reachable both ways.
			trails[i] = Make.Prefab("Trail " + letters[i], go =>
			{
				TrailController t = go.AddComponent<TrailController>();
				t.trail = Make.Particles("trail", go.transform);
				t.glow = Make.Particles("glow", go.transform);
				t.shards = Make.Particles("shards", go.transform);
			});
			Runtime.RegisterResource("Prefabs/Core Game/Trail " + letters[i], trails[i]);
		}

		sound = Make.Prefab("Sound Effect", go =>
		{
			go.AddComponent<AudioSource>();
			go.AddComponent<DestroyOnAudioEnd>();
		});
		// The label starts empty; Popup below copies this prefab and fills in the words, and every
		// copy carries the 1.5 DestroyTimer set here.
		popup = Make.UiPrefab("Popup", go =>
		{
			go.AddComponent<DestroyTimer>().timer = 1.5f;
			Make.Label("popupText", go.transform);
		});
		scorePopper = Make.Prefab("Score Popper", go =>
		{
			go.AddComponent<ScorePopper>();
			Make.Label("scorePopperText", go.transform);
		});
		// NormalScoreUI's multiplier wiring points at this prefab and at multiplierText, so both
		// are built before the score UIs at the end of Register.
		multiplierParticles = Make.Prefab("Multiplier Particles", go =>
		{
			go.AddComponent<ParticleSystem>();
			MultiplierParticleSystem m = go.AddComponent<MultiplierParticleSystem>();
			m.a = Make.Gradient(Color.white, new Color(0, 1, 1));
			m.b = Make.Gradient(Color.yellow, Color.red);
			m.c = Make.Gradient(new Color(1, 0, 1), Color.blue);
		});
		multiplierText = Make.UiPrefab("multiplierText", go =>
		{
			go.AddComponent<Text>();
			go.AddComponent<MultiplierParticleUI>();
		});
		highscoreParticle = Make.Prefab("Highscore Particle", go =>
		{
			go.AddComponent<MeshRenderer>().sharedMaterial = colors[2];
			go.AddComponent<StrobeMaterialColor>();
			go.AddComponent<DestroyTimer>().timer = 3f;
		});
		frameBar = Make.UiPrefab("Frame Bar", go =>
		{
			go.AddComponent<Image>();
			go.AddComponent<FrameBar>();
		});

		backgroundPlanets = new[] { Make.Prefab("Moon", go => Make.Mesh("Surface", go.transform, colors[2])) };
		backgroundItems = new GameObject[2];
		// Two nebula variants with the same layout: a 900 by 600 Image on the canvas side, and a
		// scrolling, randomly scaled mesh on the physical side sized 20 by 20 by 1.
		for (int i = 0; i < 2; i++)
		{
			backgroundItems[i] = Make.Prefab("Nebula " + i, go =>
			{
				BackgroundElement e = go.AddComponent<BackgroundElement>();
				e.widthVariation = 0.5f;
				// The cast on the next line holds because Make.Ui always adds a RectTransform.
				e.canvasElement = Make.Ui("cloud", go.transform, typeof(Image));
				((RectTransform)e.canvasElement.transform).sizeDelta = new Vector2(900, 600);
				e.physicalElement = Make.Go("dust", go.transform);
				Make.Mesh("dustMesh", e.physicalElement.transform, colors[1]).gameObject.AddComponent<ScrollTexture>();
				e.physicalElement.AddComponent<RandomScale>();
				e.physicalSize = new Vector3(20, 20, 1);
			});
		}
		// Unlike the nebulae, the banana and the floating planet set only a physical element and
		// leave canvasElement unset.
		banana = Make.Prefab("Banana", go =>
		{
			BackgroundElement e = go.AddComponent<BackgroundElement>();
			e.physicalElement = Make.Go("banana", go.transform);
			e.physicalElement.AddComponent<SimpleRotate>().rotate = new Vector3(0, 0, 40);
			e.physicalSize = new Vector3(4, 4, 1);
		});
		planetItem = Make.Prefab("Floating Planet", go =>
		{
			BackgroundElement e = go.AddComponent<BackgroundElement>();
			e.physicalElement = Make.Go("planet", go.transform);
			e.physicalElement.AddComponent<BackgroundPlanetSetup>();
			e.physicalSize = new Vector3(6, 6, 1);
			e.physicalDepth = 20;
		});

		characters = new GameObject[3];
		string[] names = { "Vivi", "Flip", "Prof" };
		// Characters are stored in a fixed order that CharacterSubmenu reads by index 0, 1 and 2.
		for (int i = 0; i < 3; i++)
		{
			characters[i] = Make.Prefab(names[i], go =>
			{
				go.AddComponent<Animator>();
				go.AddComponent<RandomToggleAnimation>();
				go.AddComponent<SimpleRotate>().rotate = new Vector3(0, 20, 0);
			});
		}

		// These come last because each reads prefabs built above, such as the popups, scorePopper,
		// the multiplier prefabs and characters.
		normalScoreUI = NormalScoreUI();
		timedScoreUI = TimedScoreUI();
		characterSubmenu = CharacterSubmenu();
		shipsSubmenu = ShipsSubmenu();
		leaderboardsSubmenu = LeaderboardsSubmenu();
		infoSubmenu = InfoSubmenu();
	}

	static GameObject NormalScoreUI()
	{
		return Make.UiPrefab("Normal Score UI", go =>
		{
			// The score UI's fields point at children built right here and at prefabs from
			// Register; its in-a-row popup adds +1 LIFE, which the timed UI's popup does not.
			NormalScoreUI ui = go.AddComponent<NormalScoreUI>();
			ui.raycaster = go.AddComponent<GraphicRaycaster>();
			ui.scoreText = Make.Label("scoreText", go.transform, "0");
			ui.scoreText.gameObject.AddComponent<TextExpander>();
			ui.livesText = Make.Label("livesText", go.transform, "LIVES");
			ui.planetCounterText = Make.Label("planetCounterText", go.transform, "0");
			GameObject multiplier = Make.Ui("multiplierUI", go.transform);
			MultiplierLeadUI lead = multiplier.AddComponent<MultiplierLeadUI>();
			lead.multiplierParticleSystemPrefab = multiplierParticles;
			lead.multiplierTextPrefab = multiplierText;
			lead.gradient = Make.Gradient(Color.white, Color.red);
			multiplier.AddComponent<FollowObject>();
			ui.multiplierUI = multiplier;
			ui.livesBar = Make.Ui("livesBar", go.transform);
			for (int i = 0; i < 5; i++) Make.Ui("life" + i, ui.livesBar.transform, typeof(Image));
			ui.shipEmpty = Make.Sprite();
			ui.shipFilled = Make.Sprite();
			ui.soFastPrefab = Popup("SO FAST!");
			ui.skippedPrefab = Popup("SKIPPED!");
			ui.inARowPrefab = Popup("IN A ROW! +1 LIFE");
			ui.scorePopperPrefab = scorePopper;
		});
	}

	/// <summary>A popup prefab: a text that shows its words and goes after a while.</summary>
	static GameObject Popup(string words)
	{
		// Each call makes its own copy of popup, named after its words, so the soFast, skipped and
		// inARow fields get separate objects; the Text lives on the popupText child, which
		// GetComponentInChildren finds.
		GameObject go = Object.Instantiate(popup);
		go.name = words;
		go.GetComponentInChildren<Text>().text = words;
		return go;
	}

	static GameObject TimedScoreUI()
	{
		return Make.UiPrefab("Timed Score UI", go =>
		{
			TimedScoreUI ui = go.AddComponent<TimedScoreUI>();
			ui.countdownTimer = Make.Label("countdownTimer", go.transform);
			ui.startText = Make.Label("startText", go.transform);
			ui.planetsReached = Make.Label("planetsReached", go.transform);
			// planetsReached starts inactive, so Program's show command leaves it out until
			// something activates it.
			ui.planetsReached.gameObject.SetActive(false);
			ui.soFastPrefab = Popup("SO FAST!");
			ui.skippedPrefab = Popup("SKIPPED!");
			ui.inARowPrefab = Popup("IN A ROW!");
		});
	}

	static GameObject CharacterSubmenu()
	{
		return Make.UiPrefab("Character Submenu", go =>
		{
			CharacterSelectSubmenu s = go.AddComponent<CharacterSelectSubmenu>();
			s.characterAnchor = Make.Go("characterAnchor", go.transform).transform;
			s.viviPrefab = characters[0];
			s.flipPrefab = characters[1];
			s.profPrefab = characters[2];
		});
	}

	static GameObject ShipsSubmenu()
	{
		return Make.UiPrefab("Ships Submenu", go =>
		{
			ShipSelectSubmenu s = go.AddComponent<ShipSelectSubmenu>();
			// The casts hold because Make.Ui adds a RectTransform; shipTitle and shipMeshAnchor
			// sit under shipContainer, while starPrice is nested one level down in starPriceGroup.
			s.shipContainer = (RectTransform)Make.Ui("shipContainer", go.transform).transform;
			s.shipTitle = Make.Label("shipTitle", s.shipContainer);
			s.shipMeshAnchor = Make.Go("shipMeshAnchor", s.shipContainer).transform;
			s.IAPPrice = Make.Label("IAPPrice", go.transform);
			s.unlockedText = Make.Label("unlockedText", go.transform);
			s.starPrice = Make.Label("starPrice", Make.Ui("starPriceGroup", go.transform).transform);
		});
	}

	static GameObject LeaderboardsSubmenu()
	{
		// The row is a prefab of its own, built before the submenu so the submenu's rowPrefab can
		// point at it.
		GameObject row = Make.UiPrefab("Leaderboard Row", go =>
		{
			LeaderboardRow r = go.AddComponent<LeaderboardRow>();
			r.leftColumn = Make.Label("leftColumn", go.transform);
			r.rightColumn = Make.Label("rightColumn", go.transform);
		});
		return Make.UiPrefab("Leaderboards Submenu", go =>
		{
			LeaderboardsSubmenu s = go.AddComponent<LeaderboardsSubmenu>();
			// parent is the submenu's own root, sized 800 by 900, and content doubles as
			// rowsParent, so rows go straight into the content object.
			s.parent = (RectTransform)go.transform;
			s.parent.sizeDelta = new Vector2(800, 900);
			s.content = (RectTransform)Make.Ui("content", go.transform).transform;
			s.rowsParent = s.content;
			s.rowPrefab = row;
			s.title = Make.Label("title", go.transform);
			s.statusText = Make.Label("statusText", go.transform);
		});
	}

	static GameObject InfoSubmenu()
	{
		return Make.UiPrefab("Info Submenu", go =>
		{
			go.AddComponent<InfoSubmenu>();
			InfoActions actions = go.AddComponent<InfoActions>();
			SocialActions social = go.AddComponent<SocialActions>();
			// infoPanel starts active and metaPanel inactive; togglePanelButton calls TogglePanel
			// on InfoActions by name with no arguments.
			actions.infoPanel = Make.Ui("infoPanel", go.transform);
			actions.infoPanel.AddComponent<SlideInToPlace>().direction = new Vector3(0, -200, 0);
			// GetComponent returns the SlideInToPlace added on the line above, so direction and
			// speed land on the same component.
			actions.infoPanel.GetComponent<SlideInToPlace>().speed = 8;
			Make.Label("credits", actions.infoPanel.transform, "A GAME ABOUT HOPPING BETWEEN PLANETS");
			// This button gets no target, so it has no persistent listener; LinkOnClick on the
			// same object holds the url instead.
			Make.Button("websiteButton", actions.infoPanel.transform).gameObject.AddComponent<LinkOnClick>().url = "https://example.com/";
			// The leaderboard and achievements buttons call SocialActions on the submenu root by
			// method name.
			Make.Button("leaderboardButton", actions.infoPanel.transform, social, "ShowLeaderboard");
			Make.Button("achievementsButton", actions.infoPanel.transform, social, "ShowAchievements");
			actions.metaPanel = Make.Ui("metaPanel", go.transform);
			MetaInfoUI meta = actions.metaPanel.AddComponent<MetaInfoUI>();
			meta.mainText = Make.Label("mainText", actions.metaPanel.transform);
			meta.savedData = Make.Label("savedData", actions.metaPanel.transform);
			actions.metaPanel.SetActive(false);
			Make.Button("togglePanelButton", go.transform, actions, "TogglePanel");
		});
	}
}
