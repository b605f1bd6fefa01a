/*
 * Forwards Unity's Start and Update calls to the static Rpt1 class.
 */
using UnityEngine;
using RptEngine;

public class Rpt: MonoBehaviour
{

    void Start()
    {
        Rpt1.Start();
    }

    void Update()
    {
        Rpt1.Update();
    }
}
