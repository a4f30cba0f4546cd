/*
 * Adds one offset to each red, green and blue channel and clamps every result to the range 0 to
 * 255.
 */
using System;
using System.Linq;
using System.Drawing;

namespace ServiceManagerTray
{
    public static class ColorHelper
    {
        public static Color ChangeBrightness(this Color instance, int brightness_modifier)
        {
            // Alpha is not kept, so the result is opaque; for example R 250 with a modifier of 10
            // gives 255.
            return Color.FromArgb(
                Math.Min(Math.Max(instance.R + brightness_modifier, 0), 255),
                Math.Min(Math.Max(instance.G + brightness_modifier, 0), 255),
                Math.Min(Math.Max(instance.B + brightness_modifier, 0), 255));
        }
    }
}
