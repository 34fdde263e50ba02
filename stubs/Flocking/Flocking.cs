// Stand-in for the bird flocking asset (FlockController, FlockChild, LandingSpotController,
// LandingSpot, with the game's local additions GetFlockChild2, ScareAllAndHide, reInitialize and
// destroyBirds, and the count of landed birds kept on the game's Birds). Nothing is drawn or
// animated: a flock is a list of spawned birds, and a landing spot holds the bird that flies to it,
// lands after a short flight and flies off when scared.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlockChild : MonoBehaviour
{
    // The spot this bird flies to or sits on; null while it roams with the flock. Runtime state,
    // not set in the scene.
    [System.NonSerialized] public LandingSpot landingSpot;
}

public class FlockController : MonoBehaviour
{
    public FlockChild _childPrefab;
    public int _childAmount = 20;
    public float _minScale = 0.7f;
    public float _maxScale = 1f;
    public string _soarAnimation = "Soar";
    public string _flapAnimation = "Flap";
    public string _idleAnimation = "Idle";
    public float _minAnimationSpeed = 2f;
    public float _maxAnimationSpeed = 3f;

    [System.NonSerialized] public List<FlockChild> _roamers = new List<FlockChild>();

    // Spawns the flock from the current prefab and settings (called again after destroyBirds).
    public void Start()
    {
        if (_childPrefab == null)
            return;
        while (_roamers.Count < _childAmount)
        {
            FlockChild bird = Instantiate(_childPrefab);
            bird.transform.SetParent(transform);
            bird.transform.localScale = Vector3.one * Random.Range(_minScale, _maxScale);
            bird.landingSpot = null;
            _roamers.Add(bird);
        }
    }

    // Birds sitting on a spot are part of the flock and go too.
    public void destroyBirds()
    {
        foreach (FlockChild bird in _roamers)
        {
            if (bird != null)
                Destroy(bird.gameObject);
        }
        _roamers.Clear();
    }

    public FlockChild TakeFreeBird(LandingSpot spot)
    {
        foreach (FlockChild bird in _roamers)
        {
            if (bird != null && bird.landingSpot == null)
            {
                bird.landingSpot = spot;
                return bird;
            }
        }
        return null;
    }
}

public class LandingSpotController : MonoBehaviour
{
    public FlockController _flock;
    // Higher is a faster landing; a flight to a spot takes 1 / _landingSpeedModifier seconds.
    public float _landingSpeedModifier = 0.5f;
    public float _snapLandDistance = 0.1f;
    // Seconds after which free spots call birds again, as the asset's auto catch does (a respawned
    // flock or a scare leaves them empty).
    public float _autoCatchDelay = 10f;
    float nextCatch;
    Birds birds;

    void Start()
    {
        reInitialize();
        nextCatch = Time.time + _autoCatchDelay;
    }

    // The game's local edit: Birds.landedBirds is how many birds sit on the home spots
    // (spotsCubeStart), the count its scare boost and auto scare read; it is updated once a frame,
    // so a scare still reads the birds that sat there.
    void Update()
    {
        if (Time.time >= nextCatch)
        {
            nextCatch = Time.time + _autoCatchDelay;
            reInitialize();
        }
        if (birds == null)
            birds = FindObjectOfType<Birds>();
        if (birds == null || birds.spotsCubeStart != this)
            return;
        int landed = 0;
        foreach (LandingSpot spot in GetComponentsInChildren<LandingSpot>())
        {
            if (spot.landed)
                landed++;
        }
        if (landed != birds.landedBirds)
        {
            birds.landedBirds = landed;
            birds.checkAutoScare();
        }
    }

    // Calls birds to every active spot that has none.
    public void reInitialize()
    {
        foreach (LandingSpot spot in GetComponentsInChildren<LandingSpot>())
            StartCoroutine(spot.GetFlockChild2());
    }

    public void ScareAll()
    {
        foreach (LandingSpot spot in GetComponentsInChildren<LandingSpot>(true))
            spot.OnMouseDown();
    }

    // "hide" deactivates the spots, "destroy" removes them.
    public void ScareAllAndHide(string mode)
    {
        ScareAll();
        foreach (LandingSpot spot in GetComponentsInChildren<LandingSpot>(true))
        {
            if (mode == "destroy")
                Destroy(spot.gameObject);
            else if (mode == "hide")
                spot.gameObject.SetActive(false);
        }
    }

    public FlockController Flock()
    {
        if (_flock == null)
            _flock = FindObjectOfType<FlockController>();
        return _flock;
    }
}

public class LandingSpot : MonoBehaviour
{
    [System.NonSerialized] public FlockChild landingChild;
    bool arrived;

    // True while a bird has arrived and sits on the spot (a bird destroyed with its flock is gone).
    public bool landed { get { return arrived && landingChild != null; } }

    // Calls a free bird of the flock to this spot; it lands after its flight.
    public IEnumerator GetFlockChild2()
    {
        if (landingChild != null)
            yield break;
        LandingSpotController controller = GetComponentInParent<LandingSpotController>();
        FlockController flock = controller != null ? controller.Flock() : FindObjectOfType<FlockController>();
        FlockChild bird = flock != null ? flock.TakeFreeBird(this) : null;
        if (bird == null)
            yield break;
        landingChild = bird;
        arrived = false;
        float speed = controller != null ? controller._landingSpeedModifier : 0.5f;
        yield return new WaitForSeconds(1f / Mathf.Max(speed, 0.01f));
        if (this != null && landingChild == bird && bird != null)
            arrived = true;
    }

    // Scares the bird off this spot; it returns to the flock.
    public void OnMouseDown()
    {
        if (landingChild != null)
            landingChild.landingSpot = null;
        landingChild = null;
        arrived = false;
    }
}
