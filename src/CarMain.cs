using UnityEngine;

/// <summary>
/// The car's script. direksiyonMu is true while the steering-wheel control is on; Hedef switches
/// it off when a mission ends.
/// </summary>
public class CarMain : MonoBehaviour {

    public bool direksiyonMu;
}
