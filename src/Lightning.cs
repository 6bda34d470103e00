/*
 * Builds a 20-point jagged bolt that climbs from its spawn point toward the rocket's height, then
 * flickers it on three LineRenderers. Start awards gold and fills Vec with the main path and VecR
 * with an alternate path. While building, it tests each point against the rocket's position and
 * sets RocketController.Cont on a hit. It then starts five flicker coroutines that swap the
 * renderers between the two paths. The bolt's size, horizontal step and lifetime come from
 * RocketController.instance and EnemyPlaneLvl3.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lightning : MonoBehaviour {

    public GameObject TeS1;
    public GameObject TeS2;

    GameObject Tess;

    GameObject Spark;

    public LineRenderer Blue;
    public LineRenderer Purple;
    bool mouseDown;
    Vector3 boltPoint;
    Vector3 boltPointR;
    LineRenderer lightning;
    float dif;
    float dif1;
    BoxCollider2D box;
    /// <summary>
    /// Row 0 holds x, row 1 holds y and row 2 holds z, with one column for each of the 20 bolt
    /// points.
    /// </summary>
    float[,] Vec = new float[3, 20];
    /// <summary>
    /// Same layout as Vec; only the y values differ from the main path.
    /// </summary>
    float[,] VecR = new float[3, 20];

    

    // Use this for initialization
    void Awake () {
        lightning = GetComponent<LineRenderer>();
    }
    void Start()
    {
        // For example, a CEC of 2 awards MakingGold(10).
        Counter.instance.MakingGold(5 * Counter.instance.CEC);
        lightning.sortingLayerName = "MidGround";
        Blue.sortingLayerName = "BackGround";
        Purple.sortingLayerName = "BackGround";
        // Without a rocket, no points are built and no flicker starts.
        if (RocketController.instance != null)
        {
            dif = RocketController.instance.transform.position.y - transform.position.y;

            boltPoint = new Vector3(transform.position.x, transform.position.y, 0);
            // The height gap is split into 20 steps: a rocket 10 units above the spawn point gives
            // 0.5 per point, before jitter.
            dif = dif / 20;
            // Each point moves q to the left of the previous one.
            float q = EnemyPlaneLvl3.instance.LightningHight;

            for (int i = 0; i < 20; i++)
            {
                // The same jitter k is subtracted on the main path and added on the alternate
                // path. Both are measured from the previous main point, so the two paths zigzag in
                // opposite directions.
                float k = Random.Range(-0.5f, 0.5f);

                boltPointR = new Vector3(boltPoint.x - q, boltPoint.y + dif + k, 0);
                boltPoint = new Vector3(boltPoint.x - q, boltPoint.y + dif - k, 0);
                Vec[0, i] = boltPoint.x;
                Vec[1, i] = boltPoint.y;
                Vec[2, i] = boltPoint.z;
                VecR[0, i] = boltPoint.x;
                VecR[1, i] = boltPointR.y;
                VecR[2, i] = boltPointR.z;

                // With FFB enabled the hit box is wider, ±1.2 in x and ±0.8 in y; without it the
                // box is ±0.5 on both axes.
                if (RocketController.instance.FFB.enabled == true)
                {
                    if ((RocketController.instance.transform.position.x <= Vec[0, i] + 1.2f) && (RocketController.instance.transform.position.x >= Vec[0, i] - 1.2f))
                    {
                        if ((RocketController.instance.transform.position.y <= Vec[1, i] + 0.8f) && (RocketController.instance.transform.position.y >= Vec[1, i] - 0.8f))
                        {
                            // Flipping q makes the remaining points step right instead of left, so
                            // the bolt bends away after a hit.
                            q = q * -1f;
                            RocketController.instance.Cont = 1;
                            Spark = Instantiate(RocketController.instance.BulletSpark, new Vector2(Vec[0, i], Vec[1, i]), Quaternion.identity);
                            Destroy(Spark, 0.2f);

                        }
                    }
                }
                else if (RocketController.instance.FFB.enabled == false)
                {
                    if ((RocketController.instance.transform.position.x <= Vec[0, i] + 0.5f) && (RocketController.instance.transform.position.x >= Vec[0, i] - 0.5f))
                    {
                        if ((RocketController.instance.transform.position.y <= Vec[1, i] + 0.5f) && (RocketController.instance.transform.position.y >= Vec[1, i] - 0.5f))
                        {
                            RocketController.instance.Cont = 1;
                        }
                    }
                }
            }

            // The object moves to the first bolt point, so the sounds below spawn there.
            gameObject.transform.position = new Vector3(Vec[0, 0], Vec[1, 0], Vec[2, 0]);

            for (int k = 0; k < 5; k++)
            {
                float i = Random.Range(1f, 5f);

                StartCoroutine(Changelightning());

                if (Counter.instance.SoundN == 0)
                {
                    // i is drawn from 1 to 5, so TeS1 plays when it falls in roughly the lower
                    // half of that range and TeS2 otherwise.
                    if (i < 3) 
                    {
                        Tess = Instantiate(TeS1, transform.position, Quaternion.identity);
                        Destroy(Tess, Random.Range(0.5f, 1f));
                    }
                    else if (i >=3)
                    {
                        Tess = Instantiate(TeS2, transform.position, Quaternion.identity);
                        Destroy(Tess, Random.Range(0.5f, 1f));
                    }
                }

            }
        }
    }

    void Update()
    {
        // The object is removed LightningDelayT seconds after each frame's call, using the delay
        // current at that moment.
        Destroy(gameObject, EnemyPlaneLvl3.instance.LightningDelayT);
    }

    void LightningLightForward()
    {
        int vertx = 0;

        for (int i = 0; i < 20; i++)
        {
            // The vertex count grows by one each step, so each renderer ends with exactly 20
            // vertices.
            lightning.SetVertexCount(vertx + 1);
            Blue.SetVertexCount(vertx + 1);
            Purple.SetVertexCount(vertx + 1);

            Vector3 tempPos = new Vector3(Vec[0, i], Vec[1, i], Vec[2, i]);

            lightning.SetPosition(vertx, tempPos);
            Blue.SetPosition(vertx, tempPos);
            Purple.SetPosition(vertx, tempPos);

            vertx++;
        }
    }

    void LightningLightBackward()
    {
        int vertx = 0;

        for (int i = 0; i < 20; i++)
        {
            lightning.SetVertexCount(vertx + 1);
            Blue.SetVertexCount(vertx + 1);
            Purple.SetVertexCount(vertx + 1);

            Vector3 tempPos = new Vector3(VecR[0, i], VecR[1, i], VecR[2, i]);

            lightning.SetPosition(vertx, tempPos);
            Blue.SetPosition(vertx, tempPos);
            Purple.SetPosition(vertx, tempPos);

            vertx++;
        }
    }

    IEnumerator Changelightning()
    {
        // Each flicker shows the alternate path for 0.05 s and then the main path for 0.05 s. All
        // five coroutines start together, so AntiRocketScore(15) is called five times about 0.1 s
        // later.
        LightningLightBackward();

        yield return new WaitForSeconds(0.05f);

        LightningLightForward();

        yield return new WaitForSeconds(0.05f);

        Counter.instance.AntiRocketScore(15);
    }
}
