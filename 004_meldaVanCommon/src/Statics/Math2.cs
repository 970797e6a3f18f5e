/*
 * Converts angles between degrees and radians, e.g. 180 degrees gives π and back.
 */
using System;

namespace meldaVan.Common.Statics
{
    public static class Math2
    {
        public static double ToRadians(double degrees)
        {
            return degrees * (Math.PI / 180);
        }
        public static double ToDegrees(double radians)
        {
            return radians * (180.0 / Math.PI);
        }
    }
}
