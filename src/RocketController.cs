using UnityEngine;

public class RocketController : MonoBehaviour
{
    public static RocketController instance;

    public BoxCollider2D FFB;
    public GameObject BulletSpark;
    // Lightning sets it to 1 on a hit.
    public int Cont;

    bool launched;
    bool flying;

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (flying && Cont == 1)
        {
            flying = false;
            GameManager.instance.GameOver();
        }
    }

    public void RocketStart()
    {
        if (!launched)
        {
            launched = true;
            GameManager.instance.GameStart();
        }
    }

    public void RocketAcceleration()
    {
        flying = true;
    }
}
