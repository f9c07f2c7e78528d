using System;
using System.IO;
namespace AlbumMaker
{
	/// <summary>
	/// Helpers for reading ID3v2 tag data.
	/// </summary>
	public class ID3v2
	{
		
		public static int getID3v2Length(FileStream  pFileStream)
		{
			System.Text.Encoding encType = new System.Text.ASCIIEncoding();
			int			nID3v2Length = 0;

			// Moves the stream to the start before reading; returns 0 when the file does not begin
			// with "ID3".
			pFileStream.Seek(0, System.IO.SeekOrigin.Begin);
			Byte[] data = new Byte[10];
			pFileStream.Read(data,0,10);
			string szTemp = encType.GetString(data);
				
			// Check for ID3V2
			if(szTemp.Substring(0,3)=="ID3")
			{
				// The size is synchsafe: four 7-bit bytes, each weighted by 128, not 256. Example:
				// bytes 00 00 02 01 give 2*128+1 = 257, plus the 10-byte header = 267.
				int size = data[6]*128*128*128;
				size+=data[7]*128*128;
				size+=data[8]*128;
				size+=data[9];
				nID3v2Length = size+10;
			} 
			return nID3v2Length;
		}
		/// <summary>
		/// Big-endian value with full 8-bit bytes; any array not exactly 4 long gives 0.
		/// </summary>
		public static int GetDataLength(byte[] byteLength)
		{
			int nLength=0;
			if (byteLength.Length==4)
			{
				
				nLength = byteLength[0]*256*256*256;
				nLength+= byteLength[1]*256*256;
				nLength+= byteLength[2]*256;
				nLength+= byteLength[3];
				
			}
			return nLength;
		}
		/// <summary>
		/// Finds a tag in the buffer.
		/// </summary>
		/// <param name="tag">Tag 4 Character Tag to look for e.g TALB, TDLY (NOT TPE1)</param>
		/// <param name="byteFileBuffer">Buffer to search.</param>
		/// <returns>Position just after the tag, or 0 if it is not found.</returns>
		public static int GetTagStart(string tag,byte[] byteFileBuffer)
		{
			int nTagEnd=0;
			char[] T = tag.ToCharArray();
			byte[] B;
			// build byte[] out of tag string
			B = new byte[T.Length];
			for(int i=0;i<B.Length;i++)
			{
				// Characters above 255 make Convert.ToByte throw.
				B[i]=Convert.ToByte(T[i]);
			}
			// search file for tag
			for (int i=0;i<=byteFileBuffer.Length-B.Length;i++)
			{
				if(byteFileBuffer[i]==B[0])
				{
					// got candidate - check remaining bytes
					bool bFound = true;
					for (int j=1;j<B.Length;j++)
					{
						if(byteFileBuffer[i+j]!=B[j])
						{
							bFound = false;
						}
					}
					if(bFound)
					{
						// Only the first match counts; the result points past it, so a found tag
						// never returns 0.
						nTagEnd = i+B.Length;
						break;
					}
				}
			}
			return nTagEnd;
		}
	}
}
