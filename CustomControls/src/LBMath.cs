/*
 * Converts degrees to radians as a float; e.g. 180 gives about 3.14159.
 */
using System;

namespace CustomControls
{
    public class LBMath
    {
        public static float GetRadian(float val)
        {
            return (float)(val * Math.PI / 180.0);
        }
    }
}
