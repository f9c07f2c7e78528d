/*
 * Splits a non-negative int into four base-range digits, most significant first; the tag writer
 * passes 256 to get a big-endian 32-bit size.
 */
using System;

namespace AlbumMaker
{
    public class CALTEVIAByteOperations
    {

        public static byte[] GetByteLengthFromInt(int intSize, int range)
        {
            byte[] bylength = new byte[4];
            int range3 = range * range * range;
            int range2 = range * range;
            int range1 = range;

            // Digits come from division and remainder: 300 with range 256 gives 0, 0, 1 and 44.
            // Convert.ToByte throws if a digit exceeds 255.
            int intrange3 = intSize / range3;
            intSize = intSize - (intrange3 * range3);
            int intrange2 = intSize / range2;
            intSize = intSize - (intrange2 * range2);
            int intrange1 = intSize / range1;

            int intrange0 = intSize % range1;

            bylength[0] = Convert.ToByte(intrange3);
            bylength[1] = Convert.ToByte(intrange2);
            bylength[2] = Convert.ToByte(intrange1);
            bylength[3] = Convert.ToByte(intrange0);

            return bylength;
        }

    }
}
