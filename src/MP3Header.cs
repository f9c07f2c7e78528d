using System;
using System.IO;

namespace AlbumMaker
{
    /// <summary>
    /// Reads the first MPEG audio layer III frame header of a file, after any leading ID3v2 tag,
    /// and gives its bitrate, its frame length and a silent frame of the same format.
    /// </summary>
    public class MP3Header
    {
        public int intBitRate = 0;
        /// <summary>
        /// Bytes of one frame, header and padding included.
        /// </summary>
        public int intFrameLength = 0;
        public bool hasVBR = false;
        /// <summary>
        /// The first frame's 4 header bytes, then zeros up to intFrameLength.
        /// </summary>
        public byte[] bBlankFrame = null;
        /// <summary>
        /// The whole first frame when it carries a Xing or VBRI header, else null.
        /// </summary>
        public byte[] bVBRFrame = null;

        // kbit/s by bitrate index 0 to 14, layer III
        private static readonly int[] aiBitRateV1 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
        private static readonly int[] aiBitRateV2 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
        // Hz by sample rate index 0 to 2, MPEG-1; MPEG-2 halves and MPEG-2.5 quarters them
        private static readonly int[] aiSampleRate = { 44100, 48000, 32000 };

        /// <summary>
        /// Returns false when no valid frame header follows the tag.
        /// </summary>
        public bool ReadMP3Information(string fileName)
        {
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            try
            {
                int iAudioStart = ID3v2Length.getID3v2Length(fs);
                fs.Seek(iAudioStart, SeekOrigin.Begin);
                byte[] header = new byte[4];
                int iNext;
                while ((iNext = fs.ReadByte()) != -1)
                {
                    Array.Copy(header, 1, header, 0, 3);
                    header[3] = (byte)iNext;
                    // Until four bytes are read, header[0] is still the 0 it started as, which no
                    // header has.
                    if (ReadHeader(header))
                    {
                        byte[] frame = new byte[intFrameLength];
                        Array.Copy(header, frame, 4);
                        fs.Read(frame, 4, intFrameLength - 4);

                        bBlankFrame = new byte[intFrameLength];
                        Array.Copy(header, bBlankFrame, 4);

                        // The Xing header follows the side information, whose length depends on
                        // the version and on mono; the VBRI header always stands at byte 36.
                        bool bMPEG1 = (header[1] & 0x18) == 0x18;
                        bool bMono = (header[3] & 0xC0) == 0xC0;
                        int iXing = 4 + (bMPEG1 ? (bMono ? 17 : 32) : (bMono ? 9 : 17));
                        hasVBR = HasText(frame, iXing, "Xing") || HasText(frame, 36, "VBRI");
                        bVBRFrame = hasVBR ? frame : null;
                        return true;
                    }
                }
                return false;
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Sets intBitRate and intFrameLength where the 4 bytes are a valid layer III frame
        /// header: 11 sync bits, a known version, bitrate index 1 to 14 and sample rate index 0 to 2.
        /// </summary>
        private bool ReadHeader(byte[] header)
        {
            int iVersion = (header[1] >> 3) & 3; // 0 MPEG-2.5, 1 reserved, 2 MPEG-2, 3 MPEG-1
            int iLayer = (header[1] >> 1) & 3; // 1 layer III
            int iBitRateIndex = header[2] >> 4;
            int iSampleRateIndex = (header[2] >> 2) & 3;
            if (header[0] != 0xFF || (header[1] & 0xE0) != 0xE0 || iVersion == 1 || iLayer != 1
                || iBitRateIndex == 0 || iBitRateIndex == 15 || iSampleRateIndex == 3)
            {
                return false;
            }
            int iPadding = (header[2] >> 1) & 1;
            if (iVersion == 3)
            {
                intBitRate = aiBitRateV1[iBitRateIndex];
                intFrameLength = 144000 * intBitRate / aiSampleRate[iSampleRateIndex] + iPadding;
            }
            else
            {
                int iSampleRate = aiSampleRate[iSampleRateIndex] / (iVersion == 2 ? 2 : 4);
                intBitRate = aiBitRateV2[iBitRateIndex];
                intFrameLength = 72000 * intBitRate / iSampleRate + iPadding;
            }
            return true;
        }

        private static bool HasText(byte[] frame, int start, string text)
        {
            if (start + text.Length > frame.Length)
            {
                return false;
            }
            for (int i = 0; i < text.Length; i++)
            {
                if (frame[start + i] != (byte)text[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
