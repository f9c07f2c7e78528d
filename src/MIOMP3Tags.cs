/*
 * Builds the bytes of ID3v2 frames for title, artist, album, a URL and an embedded picture.
 * tag_writer returns only a 10-byte frame header followed by zeroed pad bytes, and tag_writer_text
 * returns the encoded text, so a caller joins the two; tag_writer_URL and tag_writer_Image return
 * whole frames. The picture frame's size is a plain big-endian 32-bit value from
 * CALTEVIAByteOperations, while the text and URL sizes put size/128 and size%128 into the last two
 * size bytes.
 */
using System;
using System.Data;
using System.Text;
using System.IO;

namespace AlbumMaker
{
    public class MIOMP3Tags
    {
        public const string TAG_TITLE = "TIT2";
        public const string TAG_ARTIST = "TPE1";
        public const string TAG_ALBUM = "TALB";
        public const string TAG_HTTP = "WXXX";
        public const string TAG_IMAGE = "APIC";

        public const string TAG_IMAGE_MIMETYPE_JPG = "image/jpeg";
        public const string TAG_IMAGE_MIMETYPE_PNG = "image/png";

        /// <summary>
        /// The header has a 4-character frame ID, 4 size bytes and 2 flag bytes, and the flags are
        /// left zero.
        /// </summary>
        public const int TAG_LENGTH = 10;

        /// <summary>
        /// Each single pad byte stays zero and serves as the text-encoding byte; the URL's two
        /// zeros are the encoding byte and the end of an empty description.
        /// </summary>
        public const int TAG_TITLE_PAD = 1;
        public const int TAG_ARTIST_PAD = 1;
        public const int TAG_ALBUM_PAD = 1;
        public const int TAG_HTTP_PAD = 2;

        public const int TAG_IMAGE_HEAD_PAD = 1;
        public const int TAG_IMAGE_MIMETYPE_PAD = 1;
        public const int TAG_IMAGE_DESCRIPTION_PAD = 1;
        public const int TAG_IMAGE_PICTURETYPE_LEN = 1;
        public const int TAG_IMAGE_PICTURETYPE_OTHER = 0;
        public const int TAG_IMAGE_PICTURETYPE_FRONT = 3;
        public const int TAG_IMAGE_PICTURETYPE_BACK = 4;


        public static byte[] tag_writer_Image(string strAlbumCoverPack, int imagetype)
        {
            FileInfo finfo = new FileInfo(strAlbumCoverPack);
            string strFileExtension = finfo.Extension;

            string strMIMEType = TAG_IMAGE_MIMETYPE_JPG;
            // Any extension without "jp", such as .png or .gif, is labelled image/png.
            if (strFileExtension.ToLower().IndexOf("jp") == -1)
            {
                strMIMEType = TAG_IMAGE_MIMETYPE_PNG;
            }


            int intImageBytes = Convert.ToInt32(finfo.Length);
            // After the header come a zero encoding byte at offset 10, the MIME string from offset
            // 11, a zero terminator, the picture type, a zero ending the empty description, and
            // then the image bytes.
            byte[] tag_writer_Image = new byte[TAG_LENGTH + TAG_IMAGE_MIMETYPE_PAD + strMIMEType.Length + TAG_IMAGE_HEAD_PAD + TAG_IMAGE_DESCRIPTION_PAD + TAG_IMAGE_PICTURETYPE_LEN + intImageBytes];

            // 4 byte head
            for (int i = 0; i < 4; i++)
            {
                tag_writer_Image[i] = Convert.ToByte(TAG_IMAGE[i]);
            }

            // 4 byte, 32 bit full length (not these first 10 bytes)
            int intImageTotalSize = TAG_IMAGE_MIMETYPE_PAD + strMIMEType.Length + TAG_IMAGE_HEAD_PAD + TAG_IMAGE_DESCRIPTION_PAD + TAG_IMAGE_PICTURETYPE_LEN + intImageBytes;
            byte[] intImageTotalSizeInBytes = CALTEVIAByteOperations.GetByteLengthFromInt(intImageTotalSize, 256);
            tag_writer_Image[4] = intImageTotalSizeInBytes[0];
            tag_writer_Image[5] = intImageTotalSizeInBytes[1];
            tag_writer_Image[6] = intImageTotalSizeInBytes[2];
            tag_writer_Image[7] = intImageTotalSizeInBytes[3];

            // mime type
            for (int i = 0; i < strMIMEType.Length; i++)
            {
                tag_writer_Image[i + TAG_LENGTH + TAG_IMAGE_MIMETYPE_PAD] = Convert.ToByte(strMIMEType[i]);
            }
            // album cover image type
            tag_writer_Image[TAG_LENGTH + TAG_IMAGE_MIMETYPE_PAD + strMIMEType.Length + TAG_IMAGE_DESCRIPTION_PAD] = Convert.ToByte(imagetype);


            FileStream filestream = new FileStream(strAlbumCoverPack, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryReader br = new BinaryReader(filestream);
                byte[] bImageBytes = br.ReadBytes(intImageBytes);

                for (int i = 0; i < intImageBytes; i++)
                {
                    tag_writer_Image[i + TAG_LENGTH + TAG_IMAGE_MIMETYPE_PAD + strMIMEType.Length + TAG_IMAGE_DESCRIPTION_PAD + TAG_IMAGE_PICTURETYPE_LEN + TAG_IMAGE_HEAD_PAD] = bImageBytes[i];
                }
            }
            finally
            {
                filestream.Close();
            }

            return tag_writer_Image;
        }

        public static byte[] tag_writer(string strTagHead, string strTag, int tagpad, bool useASCIITags)
        {

            // ISO-8859-1, as the frame's encoding byte 0 declares.
            Encoding encoding = Encoding.GetEncoding("ISO-8859-1");
            byte[] tag_Frame = new byte[TAG_LENGTH + tagpad];

            for (int i = 0; i < 4; i++)
            {
                tag_Frame[i] = Convert.ToByte(strTagHead[i]);
            }

            //size of the text in bytes plus the padding
            int intsizeoftag = encoding.GetByteCount(strTag) + tagpad;

            // In this mode the count comes from Encoding.Default and always adds one, whatever
            // tagpad is; the array still gets tagpad zero bytes.
            if (useASCIITags)
            {
                intsizeoftag = Encoding.Default.GetByteCount(strTag) + 1;

            }


            // A size of 6 (five text bytes plus one pad) gives 0 and 6, and 200 gives 1 and 72;
            // Convert.ToByte throws once the size reaches 32768.
            tag_Frame[6] = Convert.ToByte(intsizeoftag / 128);
            tag_Frame[7] = Convert.ToByte(intsizeoftag % 128);







            return tag_Frame;
        }

        public static byte[] tag_writer_text(string strTag, bool useASCIITags)
        {
            Encoding encoding = Encoding.GetEncoding("ISO-8859-1");
            int intsizeoftag = encoding.GetByteCount(strTag);

            if (useASCIITags)
            {
                intsizeoftag = Encoding.Default.GetByteCount(strTag);
            }


            char[] inchar = new char[intsizeoftag];
            for (int i = 0; i < strTag.Length; i++)
            {
                inchar[i] = strTag[i];
            }
            // The encoded text is returned with no terminator, so its length should match the
            // count that tag_writer put in the size field for the same flag.
            byte[] out_tag_text = encoding.GetBytes(strTag);

            if (useASCIITags)
            {
                out_tag_text = Encoding.Default.GetBytes(strTag);
            }

            return out_tag_text;
        }

        // no need for byte padding since this is always two bytes!
        public static byte[] tag_writer_URL(string strTagHead, string strTag)
        {
            byte[] tag_Frame = new byte[TAG_LENGTH + TAG_HTTP_PAD + strTag.Length];

            for (int i = 0; i < 4; i++)
            {
                tag_Frame[i] = Convert.ToByte(strTagHead[i]);
            }

            int intsizeoftag = strTag.Length + TAG_HTTP_PAD;

            tag_Frame[6] = Convert.ToByte(intsizeoftag / 128);
            tag_Frame[7] = Convert.ToByte(intsizeoftag % 128);

            for (int i = 0; i < strTag.Length; i++)
            {
                // Each char is cast to one byte, so Convert.ToByte throws for any character above
                // U+00FF.
                tag_Frame[i + TAG_LENGTH + TAG_HTTP_PAD] = Convert.ToByte(strTag[i]);
            }

            return tag_Frame;
        }
    }
}
