using UnityEngine;

public class EnemyPlaneLvl2 : EnemyPlane
{
    public static new EnemyPlaneLvl2 instance;

    private void Awake()
    {
        instance = this;
    }
}
