using System.Text;
using System.IO;

namespace AlbumMaker
{
    /// <summary>
    /// Reads the leading tag header of an audio file and reports how many bytes the tag occupies,
    /// so callers can skip to the audio data.
    /// </summary>
    public class ID3v2Length
    {
        public static int getID3v2Length(FileStream pFileStream)
        {
            Encoding encoding = new ASCIIEncoding();
            int length = 0;
            // Rewinds first because the header is only valid at the very start of the file.
            pFileStream.Seek(0, SeekOrigin.Begin);

            //If it's an ID3v2 tag
            byte[] ID3v2 = new byte[10];
            pFileStream.Read(ID3v2, 0, 10);
            string sID3V2 = encoding.GetString(ID3v2);
            if (sID3V2.Substring(0, 3) == "ID3")
            {
                //The next four bytes are the size of the tag - seperated by a bit
                //To find the actual size, we multiply by power of 2 by bit
                int size = ID3v2[6] * 128 * 128 * 128;
                size = size + ID3v2[7] * 128 * 128;
                size = size + ID3v2[8] * 128;
                // Each size byte carries seven bits, e.g. bytes 0,0,2,1 give 2*128+1 = 257.
                size = size + ID3v2[9];

                //increase by ten for the header
                length = size + 10;
            }

            // Zero means no tag was found, so audio starts at byte 0.
            return length;
        }
    }
}
