using UnityEngine;

public class Instruction : MonoBehaviour
{
    public static Instruction instance;

    public int InsDecider;

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // The first tap closes the instruction; GameManager starts the rocket on the taps after it.
        if (Input.GetMouseButtonDown(0))
        {
            InsDecider = 1;
            gameObject.SetActive(false);
        }
    }
}
