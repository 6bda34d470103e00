using UnityEngine;

// Its Plane is the Lightning bolt.
public class EnemyPlaneLvl3 : EnemyPlane
{
    public static new EnemyPlaneLvl3 instance;

    // The sideways step of a bolt, and its life, longer than its 0.1 s of flicker.
    public float LightningHight;
    public float LightningDelayT;

    private void Awake()
    {
        instance = this;
    }
}
