using UnityEngine;

public class SpawnBall : MonoBehaviour
{
    public GameObject GolfBall;
    // Start is called before the first frame update
    void Start()
    {
        // One ball is placed at start; later balls come from HitBall after each swing.
        spawnPlayerBall();
    }

    public void spawnPlayerBall()
    {
        Instantiate(GolfBall, transform.position, Quaternion.identity);
    }
}
