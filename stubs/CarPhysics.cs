// Stand-in for the car-physics package: Axles and Wheel hold the wheel data that the scripts
// read. The host sets it; nothing is simulated.
using System.Collections.Generic;
using UnityEngine;

public class Axles : MonoBehaviour
{
    public List<Wheel> allWheels = new List<Wheel>();
}

public class Wheel
{
    public float slipVelo;
}
