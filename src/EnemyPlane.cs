using System.Collections;
using UnityEngine;

public class EnemyPlane : MonoBehaviour
{
    public static EnemyPlane instance;

    // Set by PlaneLvl on the old scene's spawner, so the next scene's spawner uses it.
    public static int Waves = 3;

    public GameObject Plane;
    public float Delay = 2f;

    private void Awake()
    {
        instance = this;
    }

    public void StartGenerate()
    {
        StartCoroutine(Generate());
    }

    public void StopGenerate()
    {
        StopAllCoroutines();
    }

    public void PlaneLvl(int l)
    {
        Waves = l + 2;
    }

    IEnumerator Generate()
    {
        for (int i = 0; i < Waves; i++)
        {
            Instantiate(Plane, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(Delay);
        }
        GameManager.instance.NextLevel();
    }
}
