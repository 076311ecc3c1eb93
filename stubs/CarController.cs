/*
 * Plain stand-in of the vehicle controller package (driving physics are not rebuilt): the tilt input
 * and the engine's power per gear, the values the scripts read and write.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    public class Inputs
    {
        public bool istilt;
    }

    public class Engine
    {
        public float[] powerArray = { 0, 100, 150, 200 };
    }

    public Inputs inputs = new Inputs();
    public Engine engine = new Engine();
}

namespace UnityStandardAssets.Vehicles.Car
{
}
