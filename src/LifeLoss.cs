/*
 * Costs the player a life whenever a collider tagged Balloon enters this trigger.
 */
using UnityEngine;

public class LifeLoss : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Balloon")
        {
            GameObject scoreObject = GameObject.FindGameObjectWithTag("Score");
            scoreObject.GetComponent<ScoreTracking>().LoseLife();
        }
    }
}
