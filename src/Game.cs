/*
 * Runs one round of play. The ship orbits currentPlanet until a tap launches it, then flies
 * straight until it hits a planet or leaves the frustum. PlayerHitPlanet scores the landing,
 * disables the planets before the new one, asks PlanetSpawner for more and rebuilds the orbit from
 * the point where the ship touched down. Activate picks normal or timed mode from the chosen
 * character. Timed mode blocks takeoff until StartTimedMode, times the run and ends it once
 * Score.planets reaches maxPlanets.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game : MonoBehaviour
{
    public enum PlayerMode { orbit, flying, dead};
    public enum GameMode { normal, timed };
    public static Game instance;

    GameObject playerWrapper;
    public GameObject player;
    GameObject trail;
    Vector3 lastPos;
    GameObject cam;

    public GameObject[] trails;

    public PlayerMode playerMode;
    public GameMode gameMode = GameMode.normal;

    PlanetSpawner planetSpawner;
    public BackgroundsManager backgroundManager;

    List<GameObject> planets;
    public GameObject currentPlanet;
    bool firstPlanet = true;

    public bool canTakeOff = true;

    /// <summary>
    /// -1 orbits clockwise (the angle decreases) and 1 orbits counterclockwise; OrbitPlayerPosition
    /// turns the ship 180 degrees for 1 so that its up axis points along the direction of travel.
    /// </summary>
    int orbitDirection = -1;
    float orbitAngle;
    /// <summary>
    /// orbitAngleStopwatch holds the angle at landing and is used to judge whether the next landing
    /// is fast. orbitAngleCounter moves forward by whole turns so DecreaseTime is charged once per
    /// full lap.
    /// </summary>
    float orbitAngleStopwatch;
    float orbitAngleCounter;
    float orbitSpeed = 4;

    float goalRadius = 1;
    float currentRadius = 1.1f;

    float flyingSpeed = 6;

    int rowCounter;

    public int maxPlanets = 10;

    public bool active;

    int spawnFloatingBackgroundCounter;

    public float timer;

    void Awake()
    {
        timer = 0;
        instance = this;
        planetSpawner = GetComponent<PlanetSpawner>();
        cam = Camera.main.gameObject;

        planets = new List<GameObject>();
        playerWrapper = Resources.Load<GameObject>("Prefabs/Ship Empty");

        // The list begins with the starting planet assigned in the scene.
        planets.Add(currentPlanet);

        Score.Reset();
    }

    void Start()
    {
        Unlocks.OnPickShip += PickShip;

        PickShip();

        playerMode = PlayerMode.orbit;

        goalRadius = currentPlanet.GetComponent<Planet>().radius;
        // A value this far from the starting angle of 0 makes the first landing count as slow.
        orbitAngleStopwatch = 9999;

        // A radius of 0 makes the ship grow outward from the planet's center to goalRadius.
        currentRadius = 0;
        Achievements.instance.OnGameStart();
    }

    void OnDestroy()
    {
        Unlocks.OnPickShip -= PickShip;
    }

    /// <summary>
    /// Runs at start and whenever Unlocks raises OnPickShip. It replaces the player with a fresh
    /// wrapper that holds the current ship model and drops the trail, which Update recreates on the
    /// next orbit frame.
    /// </summary>
    public void PickShip()
    {
        if (player != null)
        {
            Destroy(player);
        }

        if (trail != null)
        {
            Destroy(trail);
        }

        player = Instantiate(playerWrapper, Vector3.zero, Quaternion.identity);
        player.name = "player";
        player.transform.SetParent(transform);

        GameObject ship = Instantiate(Unlocks.currentShip, Vector3.zero, Quaternion.identity);
        ship.transform.SetParent(player.transform);
        ship.transform.localEulerAngles = new Vector3(90, 180, 0);
        ship.transform.localScale = Vector3.one * 0.17f;
    }

    /// <summary>
    /// Vivi plays normal mode. Any other character plays timed mode, where takeoff stays locked
    /// until StartTimedMode and the first planets come from ReadyTimedMode.
    /// </summary>
    public void Activate()
    {
        active = true;
        if (Character.Current() == (int)Character.Type.Vivi)
        {
            gameMode = GameMode.normal;
            Sound.instance.SoundEngage();
        } else
        {
            gameMode = GameMode.timed;

            canTakeOff = false;
        }
        
        cam.SendMessage("NewTarget", currentPlanet);

        if (gameMode != GameMode.timed)
        {
            SpawnNextPlanet(planets);
            SpawnNextPlanet(planets);
        }

        backgroundManager.Activate();
    }

    public void ReadyTimedMode()
    {

        SpawnNextPlanet(planets);
        SpawnNextPlanet(planets);
    }

    public void StartTimedMode()
    {
        canTakeOff = true;
        Sound.instance.SoundEngage();
        
    }

    void EndTimedMode()
    {
        Score.GameOverTimed();
        Stars.ChangeStars(Score.GetStarsFromTime(timer));
        playerMode = PlayerMode.dead;
        Transition.instance.Blackout();
    }

    void Update()
    {
        if (Input.GetKeyDown("e"))
        {
            ScreenCapture.CaptureScreenshot("screeen.png");
        }

        // Caps the time step at 0.05 s, so a frame hitch cannot move the ship far in one step.
        float delta = Mathf.Min(Time.deltaTime, 0.05f);

        if (playerMode == PlayerMode.orbit)
        {
            // Each frame closes 5*delta of the gap to goalRadius; at 60 fps that is about 8% of
            // the remaining gap.
            currentRadius = currentRadius + (goalRadius - currentRadius) * 5 * delta;
            orbitAngle += delta * orbitSpeed * orbitDirection;
            OrbitPlayerPosition();
            if (trail == null)
                NewTrail();

            if (Tapped())
            {
                EnterFlying();
            }

            // Editor-only shortcut: right-clicking a planet launches the ship and sends DebugClick
            // to that planet if it has a handler.
            if (Input.GetMouseButtonDown(1) && Application.isEditor)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D[] hits = Physics2D.RaycastAll(ray.origin, ray.direction, 100, LayerMask.GetMask("Planet"));

                if (hits.Length > 0)
                {
                    EnterFlying();
                    hits[0].collider.gameObject.SendMessage("DebugClick", SendMessageOptions.DontRequireReceiver);

                }
                
            }

            // Each full lap without launching lowers the time multiplier. The counter then moves
            // one turn in the orbit direction, so the next lap is measured from there.
            if (Mathf.Abs(orbitAngle - orbitAngleCounter) > Mathf.PI * 2)
            {
                orbitAngleCounter += Mathf.PI * 2 * orbitDirection;
                Score.DecreaseTime();
            }
            
        } else if (playerMode == PlayerMode.flying) {
            // Moves along the local up axis, which OrbitPlayerPosition keeps tangent to the orbit,
            // so the ship leaves in the direction it was travelling.
            player.transform.Translate(0, flyingSpeed * delta, 0, Space.Self);

            if (FrustumPlane.instance.OutOfBoundsPlayer(player.transform.position))
            {
                PlayerDied();
            }
        } else if (playerMode == PlayerMode.dead)
        {
            // wait
        }

        // do the line
        if (trail != null)
        {
            // The trail closes 70% of its gap to the ship each frame, so it lags behind as a line.
            trail.transform.position += (player.transform.position - trail.transform.position) * 0.7f;
        }

        // time seconding
        if (active && canTakeOff && gameMode == GameMode.timed && !Clock.instance.paused)
        {
            timer += Clock.instance.realTime;
        }
    }
    

    /// <summary>
    /// A press counts only while takeoff is allowed, the game is active and not paused, and the
    /// press is below the top sixth of the screen. With a screen height of 1200, presses above y =
    /// 1000 are ignored. Only the first touch is checked.
    /// </summary>
    bool Tapped()
    {
        
        if (!canTakeOff)
            return false;

        if (!active)
            return false;

        if (Clock.instance.paused)
            return false;

        if (Input.GetMouseButtonDown(0))
        {
            if (Input.mousePosition.y < Screen.height / 1.2)
                return true;
        }

        if (Input.touches.Length > 0)
        {
            var touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                if (touch.position.y < Screen.height / 1.2)
                    return true;
            }
        }

        return false;
    }

    public void PlayerHitPlanet(GameObject planet)
    {
        // Ignores the planet already being orbited, any hit while not flying, and in timed mode
        // any hit before the run starts.
        if (planet == currentPlanet || playerMode != PlayerMode.flying || !canTakeOff)
        {
            return;
        }

        firstPlanet = false;

        // Computed before CleanOldPlanets changes the indices. With the list [A, B, C] and A
        // current, landing on C gives 2. That adds 2 toward the five-in-a-row bonus and selects
        // both the fast camera move and the 400-point skip bonus.
        int steps = planets.IndexOf(planet) - planets.IndexOf(currentPlanet);
        rowCounter += steps;
        if (rowCounter >= 5)
        {
            Score.InARow();
            Score.AddLife(1);
            rowCounter = 0;
        }
        currentPlanet = planet;
        

        // Landing within one full turn of orbiting since the last landing counts as fast and
        // raises the time multiplier; otherwise the so-fast streak ends.
        if (Mathf.Abs(orbitAngle - orbitAngleStopwatch) < Mathf.PI * 2)
        {
            Score.IncreaseTime();
            Achievements.instance.OnLandedFast();
        } else {
            Achievements.instance.OnLandedSlow();
            
            Score.ResetSoFast();
        }

        // Disables and removes every planet listed before the new current one, which leaves it at
        // index 0.
        CleanOldPlanets();

        RepositionCamera(currentPlanet, steps);

        playerMode = PlayerMode.orbit;
        goalRadius = currentPlanet.GetComponent<Planet>().radius;

        // The touch-down offset becomes the new orbit angle and radius, so the orbit starts
        // exactly where the ship arrived; currentRadius then eases toward the planet's radius.
        Vector2 dir = player.transform.position - currentPlanet.transform.position;
        orbitAngle = Mathf.Atan2(dir.y, dir.x);
        currentRadius = dir.magnitude;

        // A positive z means the ship was heading clockwise around the planet, so the orbit keeps
        // that direction.
        if (Vector3.Cross(currentPlanet.transform.position - player.transform.position, player.transform.up).z > 0)
        {
            orbitDirection = -1;
        }
        else
        {
            orbitDirection = 1;
        }

        

        // Both markers restart at the landing angle, so the fast-landing check and the lap check
        // measure from here.
        orbitAngleStopwatch = orbitAngle;
        orbitAngleCounter = orbitAngle;

        // A second spawn request is made only while fewer than three planets are listed.
        SpawnNextPlanet(planets);

        if (planets.Count < 3)
        {
            SpawnNextPlanet(planets);
        }

        Achievements.instance.OnLandedPlanet(steps);

        Score.IncreaseStatic();

        Score.LandedPlanet(steps, planet.transform.position, player.transform.position);

        spawnFloatingBackgroundCounter--;
        if (spawnFloatingBackgroundCounter <= 0)
        {
            // A decorative floating planet appears every 7 to 19 landings, because integer
            // Random.Range never returns 20.
            spawnFloatingBackgroundCounter = Random.Range(7, 20);
            backgroundManager.SpawnFloatingPlanet();
        }

        // Score.planets also counts skipped planets, so a skip moves the run closer to its end.
        if (gameMode == GameMode.timed && Score.planets >= maxPlanets)
        {
            EndTimedMode();
        }
    }

    void EnterFlying()
    {
        playerMode = PlayerMode.flying;
        if (Sound.instance != null)
        {
            Sound.instance.SoundLeave();
        }
    }
    
    void RepositionCamera(GameObject target, int distance)
    {
        string message = "NewTarget";
        // A skip of more than one planet asks the camera for its fast move.
        if (distance > 1)
        {
            message = "NewTargetFast";
        }
        cam.SendMessage(message, target);
    }

    /// <summary>
    /// In normal mode with lives left, the ship respawns near the center of the current planet and
    /// loses a life, unless no landing has happened yet. With no lives left the run ends and stars
    /// are awarded from the score. In timed mode, once the run has started, a death only resets the
    /// multipliers and respawns the ship.
    /// </summary>
    void PlayerDied()
    {
        rowCounter = 0;

        if (gameMode == GameMode.normal)
        {
            if (Score.lives > 0)
            {
                if (!firstPlanet)
                {
                    Score.AddLife(-1);
                }
                playerMode = PlayerMode.orbit;
                currentRadius = 0.2f;

                BreakTrail();

                Score.PlayerDied();

                Sound.instance.SoundDie();

                Achievements.instance.OnPlayerDied();
            }
            else
            {
                Score.GameOver();
                BreakTrail();
                playerMode = PlayerMode.dead;
                Sound.instance.SoundDie();
                Stars.ChangeStars(Score.GetStarsFromScore());
                Transition.instance.Blackout();
            }
        }
        else
        {
            if (canTakeOff)
            {
                Score.PlayerDied();
                Debug.Log("playere died in timed");

                BreakTrail();
                currentRadius = 0.2f;
                playerMode = PlayerMode.orbit;
            }
        }
    }

    void CleanOldPlanets()
    {
        // Walks backward so that RemoveAt does not shift entries that are still to be visited.
        for (int i = planets.IndexOf(currentPlanet)-1; i >= 0; i--)
        {
            planets[i].SendMessage("Disable");
            planets.RemoveAt(i);
        }
    }

    void SpawnNextPlanet(List<GameObject> planets)
    {
        planetSpawner.SpawnNext(planets);
    }

    void OrbitPlayerPosition()
    {
        // Places the ship at orbitAngle and currentRadius around the planet, then turns its local
        // right axis toward the planet's center. This leaves local up pointing along clockwise
        // travel; the extra 180-degree turn for direction 1 points it along counterclockwise
        // travel.
        player.transform.position = currentPlanet.transform.position;
        player.transform.position += new Vector3(Mathf.Cos(orbitAngle), Mathf.Sin(orbitAngle), 0) * currentRadius;
        Vector3 dir = currentPlanet.transform.position - player.transform.position;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        player.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        if (orbitDirection == 1)
        {
            player.transform.Rotate(0, 0, 180);
        }
    }

    void BreakTrail()
    {
        if (trail != null)
        {
            // The old trail is told to End and then let go; Update creates a new one on the next
            // orbit frame.
            trail.SendMessage("End", SendMessageOptions.DontRequireReceiver);
        }

        trail = null;
    }

    void NewTrail()
    {
        // The trail prefab is picked by character index, so trails needs one entry for each
        // character.
        trail = Instantiate(trails[Character.Current()], player.transform.position, Quaternion.identity);
        trail.transform.SetParent(transform);
    }

    public string GetTimerString( )
    {
        return ConvertFloatToTime(instance.timer);
    }

    /// <summary>
    /// Formats seconds as MM:SS:hh after rounding to the nearest millisecond, so 75.456 gives
    /// 01:15:45. Hours are not shown: 3725 seconds gives 02:05:00.
    /// </summary>
    public static string ConvertFloatToTime(float input)
    {
        // convert input to time, rounded to the nearest millisecond
        System.TimeSpan span = System.TimeSpan.FromMilliseconds(System.Math.Round(input * 1000.0, System.MidpointRounding.AwayFromZero));
        string hundredths = (span.Milliseconds / 10).ToString("D2");
        return string.Format("{0:D2}:{1:D2}:{2}", span.Minutes, span.Seconds, hundredths);
    }
}
