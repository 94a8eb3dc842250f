/*
 * Runs a two-computer choice puzzle. Each round the computers show two different random side
 * counts. Choosing the computer with the smaller or equal count hides a port; choosing the other
 * one restores a port, with at most 3 ports. The counts are rerolled after each choice. When the
 * ports reach 0, End marks the puzzle inactive and destroys the objects tagged "PollygonPuzzleTag"
 * that were gathered in Start.
 */
using UnityEngine;

public class PolygonPuzzle : InteractiveObject
{
    public PolygonComputer[] computers;
    int ports;
    bool active;

    public Mesh[] shapes;

    static PolygonPuzzle polygonPuzzle;

    GameObject[] PollygonPuzzleTag;

	// Use this for initialization
	void Start ()
    {
        ports = 3;
        active = true;
        RandomizePolygons();
        PollygonPuzzleTag = GameObject.FindGameObjectsWithTag("PollygonPuzzleTag");
    }
    
    /// <summary>
    /// The first call finds the scene object named "PolygonPuzzle" and caches it in the static
    /// field for later calls.
    /// </summary>
    public static PolygonPuzzle Instance()
    {
        if (polygonPuzzle == null)
        {
            polygonPuzzle = GameObject.Find("PolygonPuzzle").GetComponent<PolygonPuzzle>();
        }
        return polygonPuzzle;
    }

    public void ChosePolygon(PolygonComputer computer)
    {
        if (active)
        {
            // Example: computer 0 shows 4 and computer 1 shows 7; picking computer 0 removes a
            // port, picking computer 1 adds one.
            if (computer == computers[0] && computers[0].currentPolygon <= computers[1].currentPolygon)
            {
                RemovePort();
            }
            else if (computer == computers[1] && computers[1].currentPolygon <= computers[0].currentPolygon)
            {
                RemovePort();
            }
            else
            {
                AddPort();
            }
            RandomizePolygons();
        }
    }

    void RandomizePolygons()
    {
        // The int overload of Random.Range excludes its upper bound, so counts run from 3 to 9.
        computers[0].SetPolygon(Random.Range(3, 10));
        int random = Random.Range(3, 10);
        // Rerolls until the second count differs from the first.
        while (random == computers[0].currentPolygon)
        {
            random = Random.Range(3, 10);
        }
        Debug.Log(random);
        computers[1].SetPolygon(random);
    }

    /// <summary>
    /// The child named "Port"+ports is hidden before decrementing, so with 3 ports they go in the
    /// order Port3, Port2, Port1.
    /// </summary>
    void RemovePort()
    {
        foreach (Transform trans in transform)
        {
            if (trans.name == "Port" + ports)
            {
                trans.gameObject.SetActive(false);
            }
        }
        ports--;
        if(active && ports <= 0)
        {
            End();
        }
    }

    void AddPort()
    {
        // Increments first, so the port just removed is the one re-enabled; at 3 the clamp keeps
        // ports at 3 and Port3 is simply set active again.
        ports++;
        if (ports > 3)
        {
            ports = 3;
        }
        foreach(Transform trans in transform)
        {
            if(trans.name == "Port" + ports)
            {
                trans.gameObject.SetActive(true);
            }
        }
        Debug.Log("AddPort");
    }

    void End()
    {
        active = false;
        foreach(GameObject trans in PollygonPuzzleTag)
        {
            Destroy(trans);
        }
    }

    /// <summary>
    /// x is the computer index, which PolygonComputer supplies from its number, so those numbers
    /// must be 0 or 1.
    /// </summary>
    public override void Interact(int x)
    {
        ChosePolygon(computers[x]);
    }
}
