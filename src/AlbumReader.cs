/*
 * Unpacks an album container file: it skips a leading header region, reads a 12-byte ASCII track
 * count, then one 501-byte UTF-8 directory entry per track, and copies each track's bytes into its
 * own output file. read_Album calls parse_Album repeatedly, each time after update_cboFilters has
 * set the shared fields iID3Headtag, iMajorVersion and iBlank, which choose how the header is
 * skipped. It stops at the first pass that returns names, or after the last filter. Per-track
 * lengths, starts and the directory end are left in public fields for callers. On request, lyrics,
 * comment and picture frames found in the leading tag are written out as separate files.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Text;

namespace AlbumMaker
{
	public class AlbumReader
	{
		/// <summary>
		/// Per-track byte counts from field 0 of each directory entry; reset to null at the start
		/// of every parse and sized to the track count.
		/// </summary>
		public double[] adFileLength;
		/// <summary>
		/// Per-track start values from field 4 of each entry, parsed with the invariant culture.
		/// </summary>
		public double[] adFileStart;
		private string strGo = "Go";
		private int iMy = 0;
		/// <summary>
		/// Set by update_cboFilters; parse_Album skips iID3Headtag - 1 bytes directly, and 0 (iMy)
		/// gives -1, which selects the header-scanning path instead.
		/// </summary>
		private int iID3Headtag;
		private const int iID3Head = 0;

		/// <summary>
		/// Eight entries whose indexes run parallel to strReadbitrates and iBlankFileLengths.
		/// </summary>
		public string[] strbitrates = "96,112,128,160,192,224,256,320".Split(',');

		/// <summary>
		/// One length per bitrate index; the MakeitOnev2 path skips the matched entry minus 3
		/// bytes, or 12222 minus 3 when no bitrate matches.
		/// </summary>
		private int[] iBlankFileLengths = {
			5809,
			6844,
			7877,
			10075,
			12222,
			14431,
			16575,
			20880


		};

		/// <summary>
		/// Width in bytes of the track-count field that follows the header.
		/// </summary>
		private const int iFileCount = 12;
		/// <summary>
		/// Width in bytes of each track's directory entry.
		/// </summary>
		private const int iFileNameSpace = 501;
		/// <summary>
		/// Largest chunk read and written at once while copying a track.
		/// </summary>
		private const int iByteChunk = 65335;
		private const int iBlankRepeat = 10;

		/// <summary>
		/// Tags must be longer than this before extras are searched for, and it also caps how many
		/// bytes the sync-pattern scans read.
		/// </summary>
		private const double dByteLimit = 1000;

		/// <summary>
		/// byte0 to byte6 form a sliding window for the byte-pattern scans; each pass shifts them
		/// left and reads one new byte into the last slot.
		/// </summary>
		private byte byte0;
		private byte byte1;
		private byte byte2;
		private byte byte3;
		private byte byte4;
		private byte byte5;
		private byte byte6;

		private char[] chrFileBuffer;
		/// <summary>
		/// Compared as text with the byte read after the sync pattern to find a bitrate index.
		/// </summary>
		private string[] strReadbitrates = "112,128,144,160,176,192,208,224".Split(',');

		private int iReadBitrate;
		/// <summary>
		/// Set when the track count cannot be read or a directory field fails to parse; read_Album
		/// clears it before each attempt.
		/// </summary>
		public bool bError = false;

		public string strError = "";

		/// <summary>
		/// Fixed header sizes for the winamp1, winamp2 and ALBW filters; parse_Album reads one byte
		/// less than each.
		/// </summary>
		private const int iALBW1winamp = 1071;
		private const int iALBW2winamp = 1690;
		private const int iALBW = 1326;
		//Extended album filtering
		private string[] strFilters = new string[] { "default", "MakeitOnev2", "MakeitOnev1", "ALBW2", "ALBW", "winamp1", "winamp2" };
		/// <summary>
		/// 0 normally; the MakeitOnev1 and ALBW2 filters set 8358 or 9999 to pick their own scans.
		/// </summary>
		private int iBlank = 0;
		/// <summary>
		/// 2 selects the bitrate lookup after the sync pattern; above 2 the skip comes from
		/// MP3Header's frame length. Only two filters assign it, so the others keep the previous
		/// filter's value.
		/// </summary>
		private int iMajorVersion = 3;

		/// <summary>
		/// Stream position just after the last directory entry, where the first track's bytes
		/// begin; -1 until a parse gets that far.
		/// </summary>
		public long lTracksStart = -1;

		////////////////////////////////////////////
		//Image info
		private bool hasimage = false;
		private bool isjpgimage = true;
		/// <summary>
		/// Offset inside the tag bytes read after the first 10 header bytes; ImageStart adds
		/// TAG_LENGTH to turn it into a file offset.
		/// </summary>
		private int imagestart = 0;
		private int imagelength = 0;
		private const string TAG_IMAGE = "APIC";
		private const string TAG_IMAGE_TYPE_JPG = "image/jpeg";
		private const string TAG_IMAGE_TYPE_PNG = "image/png";
		/// <summary>
		/// Header bytes read before the tag body, so the offset adjustment that ImageStart applies.
		/// </summary>
		private const int TAG_LENGTH = 10;
		private const int TAG_IMAGE_HEAD_PAD = 1;
		private const int TAG_IMAGE_TYPE_PAD = 3;
		////////////////////////////////////////////

		////////////////////////////////////////////
		//Lyrics info
		private bool haslyrics = false;
		/// <summary>
		/// Seek position and byte count used when writing Lyrics.txt; set only when bExtractExtras
		/// is true.
		/// </summary>
		private int lyricsstart = 0;
		private int lyricslength = 0;
		////////////////////////////////////////////

		////////////////////////////////////////////
		//Comments info
		private bool hascomments = false;
		/// <summary>
		/// Seek position and byte count used when writing Comments.txt.
		/// </summary>
		private int commstart = 0;
		private int commlength = 0;
		////////////////////////////////////////////

		public AlbumReader()
		{
		}

		/// <summary>
		/// Tries the filters in strFilters order, from default through winamp2, and returns the
		/// first non-empty name list, or the last attempt's result when every filter yields none.
		/// </summary>
		public string[] read_Album(string unsource_File, string undest_root, bool bPreview, ref bool bAbort, bool bDeleteAlbum, System.Windows.Forms.ProgressBar pbCopy, Button btnunPack, ListBox lstunSource, ProgressBar pbFile, bool bExtractExtras)
		{
			string[] aRetVal = new string[] { };
			int iFilterIndex = 0;

			while (aRetVal.Length == 0)
			{
				this.bError = false;
				this.update_cboFilters(strFilters[iFilterIndex]);
				aRetVal = this.parse_Album(unsource_File, undest_root, bPreview, ref bAbort, bDeleteAlbum, pbCopy, btnunPack, lstunSource, pbFile, bExtractExtras);
				//If we've run through all the filters and reset them all or if we have all the files - escape the loop
				if (iFilterIndex == (strFilters.Length - 1) || aRetVal.Length > 0)
				{
					break;
				}
				iFilterIndex++;
			}

			return aRetVal;
		}

		private string[] parse_Album(string unsource_File, string undest_root, bool bPreview, ref bool bAbort, bool bDeleteAlbum, ProgressBar pbCopy, Button btnunPack, ListBox lstunSource, ProgressBar pbFile, bool bExtractExtras)
		{
			// Start of funcion def.
			byte[] byHead;

			// -1 when the filter set iID3Headtag to 0, which means the header is found by
			// scanning; for ALBW it is 1325 bytes skipped in one read.
			int iPos = iID3Headtag - 1;

			string str_source = unsource_File;
			string strFileDetailsBinary; //holds the 501 byte block
			string str_dest_path = "";
			string str_dest = undest_root;

			//Hold the length of each track in Bytes
			this.adFileLength = null;
			this.adFileStart = null;


			lTracksStart = -1;

			FileStream str = new FileStream(str_source, FileMode.Open, FileAccess.Read);
			BinaryReader binread = new BinaryReader(str);


			if (iPos == -1)
			{
				////Check for ID3 tag header and handle appropriately
				iPos = 10;
				// Reads a tag
				byHead = binread.ReadBytes(iPos);

				//Check if we have just an ID3v2, or ID3v2 then an ALB file
				double dAudioStart = 0;
				// The tag length reported by ID3v2 minus the 10 bytes already consumed, clamped to
				// 0 below.
				dAudioStart = ((double)ID3v2.getID3v2Length(str)) - (double)iPos;
				if (dAudioStart < 0)
				{
					dAudioStart = 0;
				}
				FileInfo testinfo = new FileInfo(str_source);
				//Do ID3v2 checks for empty ID3v2 headers first
				double filelen = testinfo.Length;

				iPos = System.Convert.ToInt32(dAudioStart);
				// Reads the rest of the tag into byHead, so the frame searches run on it and the
				// stream now sits at the tag's end.
				byHead = binread.ReadBytes(iPos);
				if (dAudioStart > dByteLimit)
				{
					if (dAudioStart < filelen)
					{
						try
						{
							if (bExtractExtras)
							{
								//Cater for image files here
								int intLenStart = 3 + 3 + 1 + 1 + 2 + 1;
								int aftersize = 5;
								this.lyricsstart = ID3v2.GetTagStart("USLT", byHead);
								if (this.lyricsstart > 0)
								{
									this.haslyrics = true;
									byte[] arr = new byte[4];
									arr[0] = byHead[this.lyricsstart];
									arr[1] = byHead[this.lyricsstart + 1];
									arr[2] = byHead[this.lyricsstart + 2];
									arr[3] = byHead[this.lyricsstart + 3];
									this.lyricslength = ID3v2.GetDataLength(arr);
									//If we come across an existing mp3file with tag & padding correct - readjust start and length
									if (byHead[this.lyricsstart + 12] == 0 && byHead[this.lyricsstart + 13] == 0) {
										// Example: start 100, length 60; when bytes +12 and +13
										// are both zero the start becomes 126 and the length 50,
										// otherwise 121 and 55, since 10 - aftersize is 5.
										this.lyricsstart += 10 + intLenStart + aftersize;
										this.lyricslength -= 10;
									}
									else
									{
										this.lyricsstart += 10 + intLenStart;
										this.lyricslength -= 10 - aftersize;
									}

									//Reset flag if no lyrics data
									if (lyricslength < 0)
									{
										// Only a negative length clears the flag; a zero length
										// still produces an empty Lyrics.txt.
										this.haslyrics = false;
									}
								}
								// Comment frames get the same start and length adjustment as
								// lyrics frames.
								this.commstart = ID3v2.GetTagStart("COMM", byHead);
								if(this.commstart > 0)
								{
									this.hascomments = true;
									byte[] arr = new byte[4];
									arr[0] = byHead[this.commstart];
									arr[1] = byHead[this.commstart + 1];
									arr[2] = byHead[this.commstart + 2];
									arr[3] = byHead[this.commstart + 3];
									this.commlength = ID3v2.GetDataLength(arr);
									//If we come across an existing mp3file with tag & padding correct - readjust start and length	
									if (byHead[this.commstart + 12] == 0 && byHead[this.commstart + 13] == 0) {
										this.commstart += 10 + intLenStart + aftersize;
										this.commlength -= 10;
									} else {
										this.commstart += 10 + intLenStart;
										this.commlength -= 10 - aftersize;
									}

									//Reset flag if no comments data
									if (commlength < 0)
									{
										this.hascomments = false;
									}
								}
								this.imagestart = ID3v2.GetTagStart(TAG_IMAGE, byHead);
								if(this.imagestart > 0)
								{
									byte[] arr = new byte[4];
									arr[0] = byHead[this.imagestart];
									arr[1] = byHead[this.imagestart + 1];
									arr[2] = byHead[this.imagestart + 2];
									arr[3] = byHead[this.imagestart + 3];
									this.imagelength = ID3v2.GetDataLength(arr);

									int imageAfterSize = 2;
									int imageLenStart = 4;
									// Moves past 7 bytes, then reads 9 ASCII bytes to detect the
									// MIME type, e.g. "image/jpe" or "image/png".
									this.imagestart += 1 + imageLenStart + imageAfterSize;
									this.imagelength -= 1;
									int intLenImageTypeStart = 9;
									string strImageType = "";
									strImageType += System.Text.Encoding.ASCII.GetString(byHead, this.imagestart, intLenImageTypeStart);

									if (strImageType.ToLower().IndexOf("jpe") > -1) {
										// Skips the MIME string's length, 10 for JPEG or 9 for
										// PNG, then TAG_IMAGE_TYPE_PAD more bytes below.
										this.imagestart += TAG_IMAGE_TYPE_JPG.Length;// Skip over end of TAG [0];
										this.imagelength -= TAG_IMAGE_TYPE_JPG.Length;// Skip over end of TAG [0];
										this.hasimage = true;
										this.isjpgimage = true;
									}
									if (strImageType.ToLower().IndexOf("png") > -1) {
										this.imagestart += TAG_IMAGE_TYPE_PNG.Length;// Skip over end of TAG [0];
										this.imagelength -= TAG_IMAGE_TYPE_PNG.Length;// Skip over end of TAG [0];
										this.hasimage = true;
										this.isjpgimage = false;
									}
									if (this.hasimage) {
										this.imagestart += TAG_IMAGE_TYPE_PAD;// Skip it over the TAG_IMAGE_TYPE_PAD
										this.imagelength -= TAG_IMAGE_TYPE_PAD;// Skip it over the TAG_IMAGE_TYPE_PAD
									}
								}
							}
						}
						catch (OverflowException)
						{
							// Only reported; parsing continues with whatever extras were already
							// set.
							MessageBox.Show("OverFlow Error: " + dAudioStart, "Overflow Error");
						}
					}
				}

				// From here 1000 becomes the cap on bytes the scans below may read from the
				// current position.
				dAudioStart = dByteLimit;

				byte0 = 0;
				byte1 = 0;
				byte2 = 0;
				byte3 = 0;
				byte4 = 0;
				byte5 = 0;
				byte6 = 0;
				double inLoop = 0;
				double fileend = str.Length;

				if (iBlank == 8358 || iBlank == 9999)
				{
					if (iBlank == 8358)
					{
						// Reads until the last five window bytes match the pattern, or 1000 bytes
						// have been read, or the count reaches the file length minus 10.
						while ((byte1 != 255) | (byte2 != 251) | (byte3 != 144) | (byte4 != 0) | (byte5 != 0))
						{
							byte1 = byte2;
							byte2 = byte3;
							byte3 = byte4;
							byte4 = byte5;

							byte5 = binread.ReadByte();

							inLoop += 1;

							if (inLoop == dAudioStart | inLoop == fileend - 10)
							{
								break;
							}
						}

						// Fixed skip after the scan; with MakeitOnev1 iMajorVersion is still 2
						// from the previous filter, so the frame-length override below does not
						// replace it.
						iPos = 8353;
					}
					else
					{
						// Looks at most 34 bytes ahead for the 4-byte pattern shown below.
						int iQ = 34;
						long posn = binread.BaseStream.Position;
						while ( (byte1 != 91) |
								(byte2 != 93) |
								(byte3 != 91) |
								(byte4 != 93))
						{
							//]][[    >  total 18 byte header
							byte1 = byte2;
							byte2 = byte3;
							byte3 = byte4;
							byte4 = binread.ReadByte();

							inLoop += 1;
							if (inLoop == iQ)
							{
								break;
							}
						}
						if (inLoop < iQ)
						{
							// When the pattern is found within the limit, rewinds to where the
							// scan began so the track count is read from there; otherwise the
							// stream stays 34 bytes further on.
							binread.BaseStream.Position = posn;
						}
					}
				}
				else
				{
					// -1 means no bitrate matched.
					iReadBitrate = -1;
					// Searching for the beginning of the audio stream.
					while ((byte1 != 0) | (byte2 != 255) | (byte3 != 0) | (byte4 != 255) | (byte5 != 255))
					{
						byte1 = byte2;
						byte2 = byte3;
						byte3 = byte4;
						byte4 = byte5;

						// Reads one byte from the input stream.
						byte5 = binread.ReadByte();

						inLoop += 1;
						if (inLoop == dAudioStart | inLoop == fileend - 10)
						{
							break;
						}

					}
					if (iMajorVersion == 2)
					{
						// The first byte after the pattern is discarded; the second is the one
						// matched against strReadbitrates.
						byte0 = binread.ReadByte();
						byte0 = binread.ReadByte();
						for (int iT = 0; iT < strbitrates.Length; ++iT)
						{
							if (strReadbitrates[iT] == byte0.ToString())
							{
								iReadBitrate = iT;
							}
						}
						int iBlankLength;
						if (iReadBitrate != -1)
						{
							iBlankLength = iBlankFileLengths[iReadBitrate];
						}
						else
						{
							iBlankLength = 12222;
						}

						// Example: byte0 of 160 matches index 3, giving 10075 and a skip of 10072
						// bytes.
						iPos = iBlankLength - 3;
					}
				}
				MP3Header mpObj = new MP3Header();
				if (this.iMajorVersion > 2)
				{
					mpObj.ReadMP3Information(str_source);
					int myframelen = mpObj.intFrameLength;
					// Skips ten frames less one byte; a frame length of 418 gives 4179.
					iPos = 10 * myframelen - 1;
				}

				// ALBW2 skips nothing more here, since its scan has already placed the stream.
				if (iBlank != 9999)
				{
					byHead = new byte[iPos];
					byHead = binread.ReadBytes(iPos);
				}
			}
			else
			{
				// Reads a tag
				byHead = binread.ReadBytes(iPos);
			}
			// The track count is read from wherever the chosen header handling left the stream.
			iPos = iFileCount;
			// Reads a tag
			byHead = binread.ReadBytes(iPos);

			int iX = 0;

			string strTrackCount = "";


			for (iX = 0; iX < byHead.Length; ++iX)
			{
				// Each byte becomes the char with the same code, without decoding.
				strTrackCount += System.Convert.ToChar(byHead[iX]);
			}

			int iNoOfTracks = 0;
			string[] strFileNames = new string[0];

			bool bErrorSeg = false;
			try
			{
				strTrackCount = strTrackCount.Trim();

				bool bNumber = true;
				for (int iQ = 0; iQ < strTrackCount.Length; ++iQ)
				{
					bool bDigit = char.IsNumber(strTrackCount.Trim(), iQ);
					if (bDigit == false)
					{
						bNumber = false;
					}
				}
				// Accepts one to five numeric characters after trimming, e.g. "   12" gives 12;
				// anything else marks the segment as bad.
				if (bNumber && (strTrackCount.Length != 0) && strTrackCount.Length < 6)
				{
					iNoOfTracks = int.Parse(strTrackCount.Trim());
				}
				else
				{
					bErrorSeg = true;
				}
			}
			catch (Exception)
			{
				bErrorSeg = true;
			}

			if (bErrorSeg)
			{
				//File does not seem to be right, but could be corrupt, try it a different way?
				str.Close();
				binread.Close();
				str = null;
				binread = null;
				if (iNoOfTracks == 0)
				{
					// iNoOfTracks is still 0 on this path, so bError is set and an empty array is
					// returned, which makes read_Album try the next filter.
					bError = true;
				}
				return strFileNames;
			}
			else
			{
				this.adFileLength = new double[iNoOfTracks];
				this.adFileStart = new double[iNoOfTracks];
				strFileNames = new string[iNoOfTracks];
			}

			for (int iY = 0; iY < iNoOfTracks; ++iY)
			{
				iPos = iFileNameSpace;


				// iPos defines the number of bytes to retrives.
				// Each entry is 501 bytes of UTF-8, padded with spaces.
				chrFileBuffer = Encoding.UTF8.GetChars(binread.ReadBytes(iPos));


				strFileDetailsBinary = "";

				// loop to write the number of bytes indicated in the position variable.
				for (iX = 0; iX < chrFileBuffer.Length; ++iX)
				{
					strFileDetailsBinary = strFileDetailsBinary + chrFileBuffer[iX];
				}

				char[] delimiter = new char[2];
				delimiter[0] = '[';
				delimiter[1] = ']';
				// Field 0 holds the length, field 4 the start and field 8 the file name.
				string[] strFileDetails = strFileDetailsBinary.Split(delimiter);

				//We are assuming that filenames could container ][ chars
				if (strFileDetails.Length > 9)
				{
					// Rebuilds a name that contained brackets: "a[b]c" splits into fields 8, 9 and
					// 10 as "a", "b" and "c" and is rejoined as "a[b]c".
					for (int iv = 9; iv < strFileDetails.Length - 1; ++iv)
					{
						strFileDetails[8] = strFileDetails[8] + "[" + strFileDetails[iv] + "]";
					}
					strFileDetails[8] = strFileDetails[8] + strFileDetails[strFileDetails.Length - 1];
				}

				try
				{
					string strLength = strFileDetails[0];
					int ix = -1;
					if (strLength.IndexOf(",") > -1)
					{
						//Replace , with . by default
						strLength = strLength.Replace(",", ".");
					}
					ix = strLength.LastIndexOf(".");
					int iDPx = 0;
					string strFileLocal = strLength;

					// Drops the decimal point and counts the digits after it.
					if (ix != -1)
					{
						iDPx = strLength.Length - ix - 1;
						strFileLocal = strLength.Remove(ix, 1);
					}

					if (iDPx < 4)
					{
						// Pads to four decimal digits: "123.45" becomes "1234500" and "123"
						// becomes "1230000"; with more than four decimals nothing is added.
						int iTest = 4 - iDPx;
						for (int iA = 0; iA < iTest; ++iA)
						{
							strFileLocal += "0";
						}
					}

					adFileLength[iY] = System.Convert.ToDouble(strFileLocal);

					string strVal = strFileDetails[4];
					if (strVal.IndexOf(",") > -1)
					{
						//Replace , with . by default
						strVal = strVal.Replace(",", ".");
					}
					//Specifically set to the InvariantCulture to be able to accomodate
					//all possible Locale's.
					adFileStart[iY] = double.Parse(strVal, System.Globalization.CultureInfo.InvariantCulture);

					//set additional found bytes in string array
					string strBytes = strFileDetails[8];
					strBytes = strBytes.Trim();
					strFileNames[iY] = strBytes;

					//re-initialize to mark historgraph garbage
					byHead = null;
					strVal = null;
					strBytes = null;
				}
				catch (FormatException)
				{
					// Setting the count to 0 ends the entry loop and the copy loop; names already
					// parsed stay in the returned array.
					iNoOfTracks = 0;
					bError = true;
				}
			}
			// Recorded before any track data is read, so it marks where the first track starts.
			lTracksStart = binread.BaseStream.Position;
			// Preview returns the names without writing any file.
			if (bPreview == false)
			{
				if (pbCopy != null)
				{
					pbCopy.Value = 0;
				}

				double dPVal = 0;
				double dTotal = 0;
				// Total of all lengths, the denominator for the overall progress bar.
				foreach (double td_Length in adFileLength)
				{
					dPVal += td_Length;
				}

				// Tracks follow one another in the stream, so each one is read even when it is not
				// written, to keep later tracks aligned.
				for (int iCount = 0; iCount < iNoOfTracks; ++iCount)
				{
					int iLength = 0;
					int iToGo = 0;


					// Rounded to int; the byte count this track reads.
					iLength = System.Convert.ToInt32(adFileLength[iCount]);
					dTotal += iLength;
					iToGo = iLength;

					bool bextract = true;
					if (lstunSource != null)
						bextract = lstunSource.GetSelected(iCount);

					try
					{
						if (System.IO.Directory.Exists(str_dest) == false)
						{
							System.IO.Directory.CreateDirectory(str_dest);
						}
					}
					catch (Exception)
					{
						MessageBox.Show("Unable to create path:" + '\n' + str_dest + '\n' + "please enter a legal path that is not read-only and try again", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						str.Close();
						binread.Close();
						return strFileNames;
					}
					str_dest_path = Path.Combine(str_dest, strFileNames[iCount]);
					// Names that resolve outside str_dest, e.g. through ".." or a rooted path, are
					// still read but not written.
					if (bextract && !IsInsideFolder(str_dest, str_dest_path))
					{
						bextract = false;
					}
					FileStream fs = null;
					BinaryWriter bw = null;
					if (bextract)
					{
						fs = new FileStream(str_dest_path, FileMode.Create, FileAccess.Write);
						bw = new BinaryWriter(fs);
					}

					iPos = iByteChunk;
					int iTot = 0;
					// Example: 150000 bytes are read as 65335, 65335 and 19330.
					while (iToGo != 0)
					{
						// This line allows the code to process before it is applicable to do so.
						if (iPos > iToGo)
						{
							iPos = iToGo;
						}
						byHead = new byte[iPos];

						byHead = binread.ReadBytes(iPos);
						try
						{
							if (bw != null)
							{
								bw.Write(byHead);
							}
							iTot += iPos;
							iToGo = iLength - iTot;
							double dProg = System.Convert.ToDouble(iTot) / System.Convert.ToDouble(iLength) * 100;
							if (pbFile != null)
							{
								pbFile.Value = System.Convert.ToInt32(dProg);
							}
							// Lets the UI process pending messages between chunks.
							Application.DoEvents();
						}
						catch (IOException)
						{
							MessageBox.Show("disk write error, check you have enough disk space and access to the specified disk", "Disk Write Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
							bAbort = true;
						}

						// Closes and deletes the partial file, then leaves only this track's loop;
						// the outer loop goes on to the next track.
						if (bAbort)
						{
							if (bw != null)
							{
								bw.Close();
							}
							if (fs != null)
							{
								fs.Close();
							}
							//Delete the file if written into
							if (bextract)
							{
								System.IO.File.Delete(str_dest_path);
							}
							break;
						}
					}
					if (bw != null)
					{
						bw.Close();
					}

					if (fs != null)
					{
						fs.Close();
					}

					fs = null;
					bw = null;
					// Example: with tracks of 100 and 300 bytes, overall progress is 25 after the
					// first.
					double dAlbPct = dTotal / dPVal * 100;
					if (pbCopy != null)
					{
						pbCopy.Value = (int)dAlbPct;
					}
					if (pbFile != null)
					{
						pbFile.Value = 0;
					}
				}

				// Extras go into undest_root, created if missing; each write failure is only
				// printed to the console.
				if (bExtractExtras)
				{
					//Check dest dir exists, if not create it
					if (System.IO.Directory.Exists(undest_root) == false)
					{
						System.IO.Directory.CreateDirectory(undest_root);
					}
					//Extract image if exists
					//Write out file AlbumArt.jpg or AlbumArt.png
					if (hasimage)
					{
						try {
							string imagetodisk = "AlbumArt";
							if(isJPGImage) {
								imagetodisk += ".jpg";
							} else {
								imagetodisk += ".png";
							}
							string itemp = Path.Combine(undest_root, imagetodisk);
							FileStream fsout = new FileStream(itemp, FileMode.Create, FileAccess.Write);
							BinaryWriter bwout = new BinaryWriter(fsout);
							// ImageStart already includes TAG_LENGTH, so this is a file offset.
							int ilen = this.ImageLength;
							int istart = this.ImageStart;
							byte[] by = new Byte[ilen];
							//Seek to image data
							str.Seek(istart, SeekOrigin.Begin);//SeekOrigin
							str.Read(by, 0, ilen);
							//read it now write it out to file
							bwout.Write(by, 0, ilen);
							bwout.Close();
							fsout.Close();
						} catch (Exception e) {
							Console.WriteLine(e.Message);
						}

					}
					//Extract txt lyrics if exists
					//Write out file Lyrics.txt
					if (haslyrics)
					{
						try {
							string stngtemp = "Lyrics";
							stngtemp += ".txt";
							string itemp = Path.Combine(undest_root, stngtemp);
							FileStream fsout = new FileStream(itemp, FileMode.Create, FileAccess.Write);
							BinaryWriter bwout = new BinaryWriter(fsout);
							int ilen = this.lyricslength;
							int istart = this.lyricsstart;
							byte[] by = new Byte[ilen];
							//Seek to lyrics data
							str.Seek(istart, SeekOrigin.Begin);//SeekOrigin
							str.Read(by, 0, ilen);
							//read it now write it out to file
							bwout.Write(by, 0, ilen);
							bwout.Close();
							fsout.Close();
						} catch (Exception e) {
							Console.WriteLine(e.Message);
						}
					}
					//Extract txt comments if exists
					//Write out file Comments.txt
					if (hascomments)
					{
						try {
							string stngtemp = "Comments";
							stngtemp += ".txt";
							string itemp = Path.Combine(undest_root, stngtemp);
							FileStream fsout = new FileStream(itemp, FileMode.Create, FileAccess.Write);
							BinaryWriter bwout = new BinaryWriter(fsout);
							int ilen = this.commlength;
							int istart = this.commstart;
							byte[] by = new Byte[ilen];
							//Seek to comments data
							str.Seek(istart, SeekOrigin.Begin);//SeekOrigin
							str.Read(by, 0, ilen);
							//read it now write it out to file
							bwout.Write(by, 0, ilen);
							bwout.Close();
							fsout.Close();
						} catch (Exception e) {
							Console.WriteLine(e.Message);
						}

					}
				}
			}


			// Closing binary reader.
			str.Close();
			binread.Close();
			str = null;
			binread = null;

			// The source file is deleted only when a button is given, deletion was asked for,
			// nothing aborted, and the button text is not "Go"; bAbort is then set to true.
			if (btnunPack != null)
			{
				if (bDeleteAlbum)
				{
					if (bAbort == false)
					{
						if (btnunPack.Text != strGo)
						{
							try
							{
								System.IO.File.Delete(str_source);
							}
							catch (Exception)
							{
								MessageBox.Show("Unable to delete:" + '\n' + str_source, "File Delete Error");
							}
							bAbort = true;
						}
					}
				}
			}

			return strFileNames;

		}

		private static bool IsInsideFolder(string folder, string path)
		{
			try
			{
				// Normalizes the folder to end with exactly one separator, so "C:\out" does not
				// match "C:\outx\a.mp3".
				string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
				string full = Path.GetFullPath(path);
				// Requires a longer path, so the folder itself is rejected; "C:\out\..\a.mp3"
				// resolves to "C:\a.mp3" and fails. Any exception gives false.
				return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public int ImageStart {
			// Adds the 10 bytes read before byHead, making the offset usable with Seek from the
			// file's start.
			get { return this.imagestart + TAG_LENGTH; }
		}
		public int ImageLength {
			get { return this.imagelength; }
		}
		public bool isJPGImage {
			get { return this.isjpgimage; }
		}
		public bool hasImage {
			get { return this.hasimage; }
		}

		//change filter for ID3handling
		private void update_cboFilters(string _strFilter)
		{
			// iBlank is reset for every filter, but iMajorVersion is assigned only by default and
			// MakeitOnev2, so the other filters inherit it.
			iBlank = 0;
			switch (_strFilter)
			{
				case "default":
					iID3Headtag = iMy;
					iMajorVersion = 3;
					break;
				case "MakeitOnev2":
					iID3Headtag = iMy;
					iMajorVersion = 2;
					break;
				case "MakeitOnev1":
					iID3Headtag = iMy;
					iBlank = 8358;
					break;
				case "ALBW":
					iID3Headtag = iALBW;
					break;
				case "ALBW2":
					iID3Headtag = iMy;
					iBlank = 9999;
					break;

				case "winamp1":
					iID3Headtag = iALBW1winamp;
					break;
				case "winamp2":
					iID3Headtag = iALBW2winamp;
					break;
				default:
					iID3Headtag = iMy;
					iMajorVersion = 3;
					break;
			}
		}



	}
}
