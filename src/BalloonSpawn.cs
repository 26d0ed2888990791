/*
 * Spawns balloon copies from one prefab, each at a random offset of up to one unit around this
 * object. setBalloonColor writes the colour onto the prefab itself, so every later copy inherits
 * that sprite and pop sprite until the colour changes. Each copy is also given the stored type.
 * Repeating invokes drive spawning: every 2 seconds on the main menu, or every 4 seconds once
 * ScoreTracking starts a fixed-colour or random-colour cycle, with the first balloon appearing at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public enum BalloonType { blue, red, yellow };
public class BalloonSpawn : MonoBehaviour
{
    public GameObject Balloon;
    public bool mainMenu;
    public List<Sprite> Balloons;
    public List<Sprite> Pop;
    /// <summary>
    /// Last type passed to setBalloonColor; spawnBalloon stamps this type on every copy it makes.
    /// </summary>
    BalloonType spawnBalloonType;

    void Start()
    {
        if (mainMenu)
        {
            InvokeRepeating("spawnBalloonMainMenu", 0, 2);
        }
        
    }

    public void startSpawnPoint()
    {
        InvokeRepeating("spawnBalloon", 0, 4);
    }

    public void startSpawnPointRandom()
    {
        InvokeRepeating("spawnPointRandom", 0, 4);
    }

    public void stopSpawnPoint()
    {
        CancelInvoke("spawnBalloon");
    }

    public void stopRandomSpawn()
    {
        CancelInvoke("spawnPointRandom");
    }

    public void spawnPointRandom()
    {
        Vector3 location = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        // Random.Range with int arguments excludes the maximum, so this yields 0, 1 or 2, which is
        // blue, red or yellow.
        BalloonType currentBalloonType = (BalloonType) Random.Range(0, 3);
        setBalloonColor(currentBalloonType);
        GameObject balloonCopy = Instantiate(Balloon, location, Quaternion.identity);
        balloonCopy.GetComponent<BasicBalloon>().CurrentBalloonType = spawnBalloonType;
    }

    void spawnBalloon()
    {
        Vector3 location = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        GameObject balloonCopy = Instantiate(Balloon, location, Quaternion.identity);
        balloonCopy.GetComponent<BasicBalloon>().CurrentBalloonType = spawnBalloonType;
    }
    void spawnBalloonMainMenu()
    {
        // z = 3 places menu balloons at a fixed depth, and each one gets its own random colour.
        Vector3 location = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 3f);
        BalloonType currentBalloonType = (BalloonType)Random.Range(0, 3);
        setBalloonColor(currentBalloonType);
        GameObject balloonCopy = Instantiate(Balloon, location, Quaternion.identity);
        balloonCopy.GetComponent<BasicBalloon>().CurrentBalloonType = spawnBalloonType;
    }

    public void setYellow()
    {
        setBalloonColor(BalloonType.yellow);
    }

    public void setRed()
    {
        setBalloonColor(BalloonType.red);
    }

    public void setBlue()
    {
        setBalloonColor(BalloonType.blue);
    }

    private void setBalloonColor(BalloonType currentBalloonType)
    {
        // Both lists are indexed by the enum value (blue 0, red 1, yellow 2), so each list needs
        // at least three entries.
        Balloon.GetComponent<SpriteRenderer>().sprite = Balloons[(int)currentBalloonType];
        Balloon.GetComponent<BasicBalloon>().BalloonPop = Pop[(int)currentBalloonType];
        spawnBalloonType = currentBalloonType;
    }
}
