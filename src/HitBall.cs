/*
 * Controls one golf ball from charge to launch. While the mouse button or space is held, power
 * rises by one per frame to 100, falls back to 0, and repeats, and the power bar follows it.
 * Release launches the ball and plays the penguin's forward swing. ballHit limits each ball to one
 * launch; afterwards the next ball spawns in half a second and this one is destroyed after ten.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitBall : MonoBehaviour
{
    private float power;
    private bool isPowerLowering;
    private bool spaceBarPressed;
    private bool ballHit;
    public int multiplier { get; set; }
    void Start()
    {
        multiplier = 0;
        power = 1f;
        isPowerLowering = false;
        spaceBarPressed = false;
        ballHit = false;
    }

    public void balloonHit()
    {
        multiplier++;
        // Scale is multiplied by the new multiplier on each hit, so it compounds: after three pops
        // the ball is 1×2×3 = 6 times its original x and y size.
        transform.localScale = new Vector3(transform.localScale.x * multiplier, transform.localScale.y * multiplier, transform.localScale.z);
    }

    IEnumerator RemoveGolfBall()
    {
        // after 10 seconds, remove the ball
        yield return new WaitForSeconds(10);
        Destroy(gameObject);
    }

    IEnumerator SpawnGolfBall()
    {
        // after 1/2 second, spawn a new ball
        yield return new WaitForSeconds(0.5f);
        GameObject.FindGameObjectWithTag("GolfBallSpawn").GetComponent<SpawnBall>().spawnPlayerBall();
    }
    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space)) {
            if (!ballHit)
            {
                spaceBarPressed = true;
                GameObject Penguin = GameObject.FindGameObjectWithTag("Penguin");
                Penguin.GetComponent<GolferMovement>().SwingBack();
            }
        }
        if (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0))
        {
            if (!ballHit)
            {
                if (power < 10)
                {
                    // A release with power below 10 destroys this ball and spawns a replacement at
                    // the spawn point.
                    Destroy(gameObject);
                    GameObject.FindGameObjectWithTag("GolfBallSpawn").GetComponent<SpawnBall>().spawnPlayerBall();
                }
                // Force is equal on both axes, so every launch is at 45 degrees. For example,
                // power 50 gives (300, 300).
                GetComponent<Rigidbody2D>().AddForce(new Vector2(power * 6, power * 6));
                spaceBarPressed = false;
                ballHit = true;
                GameObject Penguin = GameObject.FindGameObjectWithTag("Penguin");
                Penguin.GetComponent<GolferMovement>().SwingForward();
                power = 0;
                changePowerBar(power);
                StartCoroutine(SpawnGolfBall());
                StartCoroutine(RemoveGolfBall());

            }
        }
        if (spaceBarPressed)
        {
            if (!isPowerLowering) power++;
            else power--;

            changePowerBar(power);

            if (power >= 100)
            {
                isPowerLowering = true;
            }
            if (power <= 0)
            {
                isPowerLowering = false;
            }
        }
    }

    void changePowerBar(float power)
    {
        GameObject PowerBarFill = GameObject.FindGameObjectWithTag("PowerBar");
        Transform PowerBarFillTransform = PowerBarFill.GetComponent<Transform>();
        // Power 0 gives an x scale of 0 at x -31.7; power 100 gives an x scale of 10 at x -24.9.
        PowerBarFillTransform.localScale = new Vector3(power / 10, 2, 1);
        PowerBarFillTransform.localPosition = new Vector3((0.068f * power) - 31.7f, 5.37f, 0);
    }
}
