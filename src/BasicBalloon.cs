/*
 * Moves one spawned balloon and pops it. Start runs after the spawner has set CurrentBalloonType
 * and picks speed and points from that type. Update moves red and blue balloons straight left and
 * yellow ones along a sine path, and destroys any balloon that passes the left screen edge. A ball
 * collision raises the ball's multiplier, then destroyBalloons shows the pop sprite, reports
 * points and the pop to ScoreTracking, and removes the object half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasicBalloon : MonoBehaviour
{
    private float speed;
    private float randomAmplitude;
    private float randomOffset;
    private bool stopBalloon;
    public int pointsPerBalloon;
    public Sprite BalloonPop;
    public BalloonType CurrentBalloonType { get; set; }

    private Vector3 SpawnPosition;

    void Start()
    {
        stopBalloon = false;
        SpawnPosition = transform.position;

        randomAmplitude = Random.Range(0f, 2f);
        // The phase offset spans -2π to 2π, so yellow balloons spawned at the same moment don't
        // bob in step.
        randomOffset = Random.Range((-1.0f * Mathf.PI * 2), Mathf.PI * 2);

        if (CurrentBalloonType == BalloonType.red)
        {
            speed = Random.Range(1f, 2.5f);
            pointsPerBalloon = 200;
        }
        else if (CurrentBalloonType == BalloonType.blue)
        {
            speed = Random.Range(1f, 1.5f);
            pointsPerBalloon = 100;
        }
        else if (CurrentBalloonType == BalloonType.yellow)
        {
            speed = Random.Range(1.5f, 2.5f);
            pointsPerBalloon = 300;
        }
        else
        {
            speed = Random.Range(1f, 2.5f);
        }
    }

    void Update()
    {
        if (CurrentBalloonType == BalloonType.red)
        {
            moveLeft();
        }
        else if (CurrentBalloonType == BalloonType.blue)
        {
            moveLeft();
        }
        else if (CurrentBalloonType == BalloonType.yellow)
        {
            moveSin();
        }

        // A screen x below 0 means the balloon's position has moved past the left edge of the main
        // camera's view.
        if (Camera.main.WorldToScreenPoint(transform.position).x < 0)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator PopBalloon()
    {
        stopBalloon = true;
        GameObject.FindGameObjectWithTag("BalloonPopSound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.5f);
        Destroy(gameObject);
    }

    public void destroyBalloons(HitBall ball)
    {
        // Removing the collider first stops a popping balloon from being hit or counted again
        // during its half-second pop delay.
        Destroy(GetComponent<CircleCollider2D>());
        GetComponent<SpriteRenderer>().sprite = BalloonPop;
        transform.position = new Vector3(transform.position.x, transform.position.y, 3f);
        stopBalloon = true;
        GameObject scoreObject = GameObject.FindGameObjectWithTag("Score");
        // Points scale with the ball's multiplier. For example, a red balloon (200) hit as the
        // ball's second pop scores 400.
        scoreObject.GetComponent<ScoreTracking>().addScore(pointsPerBalloon*ball.multiplier);
        scoreObject.GetComponent<ScoreTracking>().setMultiplier(ball.multiplier);
        scoreObject.GetComponent<ScoreTracking>().balloonPopped();
        StartCoroutine(PopBalloon());
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        HitBall lastHit = other.gameObject.GetComponent<HitBall>();
        // balloonHit runs first, so the multiplier is already raised when destroyBalloons reads
        // it. The first balloon a ball hits therefore scores with multiplier 1.
        lastHit.balloonHit();
        destroyBalloons(lastHit);
    }

    private void moveLeft()
    {
        if (!stopBalloon) transform.position += Vector3.left * speed * Time.deltaTime;
    }

    private void moveSin()
    {
        if (!stopBalloon)
        {
            float moveX = transform.position.x;
            // x drifts left at speed per second while y oscillates around the spawn height; z is
            // kept, so menu balloons stay behind the menu.
            transform.position = new Vector3(moveX + (-1f * speed * Time.deltaTime), SpawnPosition.y + (randomAmplitude * Mathf.Sin(Time.time * speed + randomOffset)), transform.position.z);
        }
       
    }
}
