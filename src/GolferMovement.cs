/*
 * Swaps the Animator controller to show the penguin's poses: index 0 is swing back, 1 is idle and
 * 2 is swing forward, so the list needs three entries. HitBall calls the swings on press and
 * release.
 */
using System.Collections.Generic;
using UnityEngine;

public class GolferMovement : MonoBehaviour
{
    public List<RuntimeAnimatorController> animations;
    // Start is called before the first frame update
    void Start()
    {
        IdlePenguin();
    }

    public void SwingBack()
    {
        GetComponent<Animator>().runtimeAnimatorController = animations[0];
    }

    public void IdlePenguin()
    {
        GetComponent<Animator>().runtimeAnimatorController = animations[1];
    }

    public void SwingForward()
    {
        GameObject.FindGameObjectWithTag("GolfSwingSound").GetComponent<AudioSource>().Play();
        GetComponent<Animator>().runtimeAnimatorController = animations[2];
    }
}
