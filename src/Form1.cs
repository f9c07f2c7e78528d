/*
 * Runs a Windows Forms window that packs a list of MP3 tracks into one album file and unpacks such
 * albums again. Packing starts in add_file_to_list, which fills the albSourceTracks table bound to
 * the track list; for the first track, update_Auto takes the blank frame, bitrate, artist, album
 * and output name. Start_Pack then checks the target, and file_Join writes an ID3v2.3 tag, a block
 * of blank frames, a track count, a fixed-width table of sizes, offsets and names, and then the
 * raw track bytes. Unpacking hands the chosen album to AlbumReader twice: first for a preview that
 * fills the list and proposes artist, album and folder, then for the extraction itself. Both sides
 * share bAbort and a Go button whose text turns it into an Abort button while work runs on the UI
 * thread. Command-line arguments can start scripted pack or unpack runs that log to a file and
 * exit, and the album prefix and suffix are kept in a settings file under APPDATA.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;
using SELRARIA;
using SELRARIA.Utility;
using System.Threading;
using System.Data;
using System.Globalization;

namespace AlbumMaker
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Written into the WXXX frame of every packed album and opened by the home link.
        /// </summary>
        const string strURL = "http://www.taltalor.example/";
        /// <summary>
        /// Shown in lblVersion and put into the donation link text.
        /// </summary>
        const string strVersion = "v3.52";
        /// <summary>
        /// Name of the subfolder under APPDATA that holds the settings file; -sendto also looks for
        /// the shortcut in a Start Menu folder of this name.
        /// </summary>
        const string AppDataMit = "TaltaLor";
        /// <summary>
        /// A relative name used twice: as a default copy in the working directory, and as the file
        /// name inside the APPDATA subfolder.
        /// </summary>
        string settingsfile = "AlbumMakerSettings.mos";
        /// <summary>
        /// Stays empty until CheckPaths finds or creates the APPDATA subfolder; while it is empty,
        /// reading and saving settings fail into their catch blocks.
        /// </summary>
        string settingspath = "";
        Settings settings = new Settings();
        /// <summary>
        /// Number of blank-frame-sized slots written after the tag in file_Join.
        /// </summary>
        const int iBlankRepeat = 10;
        /// <summary>
        /// When set, tag text uses the ANSI code page instead of ISO-8859-1.
        /// </summary>
        bool useASCIITags = false;
        /// <summary>
        /// Default album prefix, replaced by the stored one in GetSettings; the unpack side also
        /// strips it from album file names.
        /// </summary>
        string strPrefix = "(audio) ";
        const string strBlank_prefix = "MP3AlbumMaker";
        const int iALBW1winamp = 1071;
        const int iALBW2winamp = 1690;
        const int iALBW = 1326;
        const int iMy = 0;
        const int iHeadFile = 1121;
        const int iID3Head = 0;
        /// <summary>
        /// Width in bytes of the space-padded decimal track count written before the track table.
        /// </summary>
        const int iFileCount = 12;
        /// <summary>
        /// Array of numbers used as they stand.
        /// </summary>
        int[] iBlankFileLengths = { 5809, 6844, 7877, 10075, 12222, 14431, 16575, 20880 };
        /// <summary>
        /// Width in bytes of each track table entry; file_Join's offsets count this many bytes per
        /// track.
        /// </summary>
        const int iFileNameSpace = 501;
        /// <summary>
        /// Largest number of bytes read from a track and written to the album in one step of the
        /// copy loop.
        /// </summary>
        const int iByteChunk = 65335;
        const string strFileType = ".mp3";
        const string strFileTypeName = "MP3";
        /// <summary>
        /// Stripped from the end of an album name, case-insensitively, when unpack names are
        /// proposed.
        /// </summary>
        const string strSuffixALBW = "_ALBW";
        const string strBitrateLabel = "Album Bitrate set to:";
        /// <summary>
        /// Searched for in the first preview line; a match at a position above 0 marks the input as
        /// something other than an album.
        /// </summary>
        const string strInvalid = "does not appear to be a valid";

        /// <summary>
        /// Four-character frame IDs; tag_writer and tag_writer_Image copy exactly the first four
        /// characters into the frame header.
        /// </summary>
        const string TAG_TITLE = "TIT2";
        const string TAG_ARTIST = "TPE1";
        const string TAG_ALBUM = "TALB";
        const string TAG_HTTP = "WXXX";
        const string TAG_IMAGE = "APIC";
        const string TAG_IMAGE_TYPE_JPG = "image/jpeg";
        const string TAG_IMAGE_TYPE_PNG = "image/png";
        /// <summary>
        /// Size of an ID3v2.3 frame header: four ID bytes, four size bytes and two flag bytes.
        /// </summary>
        const int TAG_LENGTH = 10;
        /// <summary>
        /// Bytes counted in a text frame's size beyond the text: the single encoding byte, left at
        /// 0 for ISO-8859-1.
        /// </summary>
        const int TAG_TITLE_PAD = 1;
        const int TAG_ARTIST_PAD = 1;
        const int TAG_ALBUM_PAD = 1;
        /// <summary>
        /// For WXXX the two bytes are the encoding byte and the terminator of an empty description,
        /// both left at 0.
        /// </summary>
        const int TAG_HTTP_PAD = 2;
        /// <summary>
        /// Encoding byte of the picture frame, left at 0.
        /// </summary>
        const int TAG_IMAGE_HEAD_PAD = 1;
        /// <summary>
        /// Three zero bytes after the MIME type: its terminator, picture type 0 and the terminator
        /// of an empty description.
        /// </summary>
        const int TAG_IMAGE_TYPE_PAD = 3;

        /// <summary>
        /// Scratch buffer reused for each block file_Join writes, and cleared by both Clear
        /// methods.
        /// </summary>
        byte[] byteFileBuffer;
        char[] chrFileBuffer;
        /// <summary>
        /// Every tag_writer method fills and returns this same field, so a caller must use one
        /// result before making the next call.
        /// </summary>
        byte[] byteTagBuffer;
        char[] chrTagBuffer;
        /// <summary>
        /// Frame taken from the first track's MP3 header by update_Auto; file_Join repeats it to
        /// build the blank block.
        /// </summary>
        byte[] byteBlankFrame;
        /// <summary>
        /// Set together with byteBlankFrame; when present, it takes the first slot of the blank
        /// block.
        /// </summary>
        byte[] byteVBRBlankFrame;
        /// <summary>
        /// Target file of the next pack; set from the automatic name or the manual destination,
        /// depending on which mode is checked.
        /// </summary>
        string strwritePath;
        string strAutoFolder;
        string strAutoArtist;
        string strAutoAlbum;
        string strAutoSuffix;
        /// <summary>
        /// Full automatic output path, built as folder, prefix, artist, " - ", album, suffix and
        /// ".mp3".
        /// </summary>
        string strAutoOut;
        string strAutoPrefix;
        /// <summary>
        /// Path of the cover picture; when null or empty, no picture frame is written.
        /// </summary>
        string strAlbumCoverPack;
        /// <summary>
        /// Bare command-line switch that sets bUseArtistFolderName.
        /// </summary>
        const string UseArtistFolderName = "-artist";

        /// <summary>
        /// Bitrate read from the first track's header, used for the label only.
        /// </summary>
        double dCurrentBitrate;

        //Global settings for the whole script
        string strSuffix = "_TaltaLor";
        /// <summary>
        /// Artist, album and full output folder proposed for the current unpack.
        /// </summary>
        string strunAutoArtist;
        string strunAutoAlbum;
        string strunAutoOut;
        /// <summary>
        /// Album chosen for unpacking; null when nothing is open.
        /// </summary>
        string strunreadPath;
        /// <summary>
        /// Unpack destination root, kept across albums until Clear_unPack.
        /// </summary>
        string strunAutoFolder = "";
        /// <summary>
        /// Shared stop flag: the Abort click sets it, file_Join checks it on each chunk, and it is
        /// passed by reference into AlbumReader.
        /// </summary>
        bool bAbort;
        /// <summary>
        /// When set, update_Auto takes the output folder from txtAutoFolder instead of from the
        /// first track's folder.
        /// </summary>
        bool bFixedOutputFolder;
	    /// <summary>
	    /// Put the artist into the unpack output path, and if the second flag is set, use the
	    /// artist as a parent folder.
	    /// </summary>
	    bool bIncludeArtistUnPack = false;
	    bool bArtistAsParentUnPack = false;
	    /// <summary>
	    /// Passed as the last argument of the interactive unpack call.
	    /// </summary>
	    bool bExtractExtras = true;
		/// <summary>
		/// Set only after the user confirms a Yes/No prompt; they control deleting the sources
		/// after a pack and the album after an unpack.
		/// </summary>
		bool bDeleteSource;
		bool bDeleteAlbum;

		// MainForm Controls
		string strGo = "Go";
		/// <summary>
		/// Last folder used for adding tracks; opens the next file dialog and the cover dialog
		/// there.
		/// </summary>
		string strCurrentSourceFolder = "";
		/// <summary>
		/// Last folder used for the destination or for an opened album; the dialogs start there.
		/// </summary>
		string strCurrentDestination = "";
		string strunCurrentDestination = "";
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnDest;
		private System.Windows.Forms.TextBox txtDest;
		private System.Windows.Forms.StatusBar stbCopy;
		private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.CheckBox chkMan;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSetFolder;
        private System.Windows.Forms.TextBox txtAutoFolder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAutoArtist;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtAutoAlbum;
        private System.Windows.Forms.TextBox txtAutoOut;
        private System.Windows.Forms.TextBox txtAutoSuffix;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtunSource;
        private System.Windows.Forms.ListBox lstunSource;
        private System.Windows.Forms.Button btnunSource;
        private System.Windows.Forms.TextBox txtunAutoOut;
        private System.Windows.Forms.TextBox txtunAutoAlbum;
        private System.Windows.Forms.TextBox txtunAutoArtist;
        private System.Windows.Forms.Button btnunSetFolder;
        private System.Windows.Forms.TextBox txtunAutoFolder;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnunClear;
        private System.Windows.Forms.Label lblOffset;
        private System.Windows.Forms.Label lblAutoOut;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnPack;
        public System.Windows.Forms.Button btnunPack;
        private System.Windows.Forms.Button btnOpenFolder;
        private System.Windows.Forms.LinkLabel urlHome;
        private System.Windows.Forms.LinkLabel urlPayPal;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblAutoPrefix;
        private System.Windows.Forms.TextBox txtAutoPrefix;
        private System.Windows.Forms.Label lblBitrate;
        private System.Windows.Forms.CheckBox chkFixDestFolder;
        private System.Windows.Forms.CheckBox chkDelete;
        private System.Windows.Forms.CheckBox chkDeleteAlbum;
        private ComboBox cboFilters;
        private CheckBox checkBoxUseArtist;
        private Button btnCoverPack;
        private PictureBox pictureBoxCoverPack;
        private Panel panelCoverPack;
        private ListBox listBoxSourceTracks;
        private ProgressBar pbTotal;
        private Label label7;
        /// <summary>
        /// Typed data set whose Tracks table is the list box's data source; the row order is the
        /// order in which tracks are packed.
        /// </summary>
        private Album albSourceTracks;
        private ProgressBar pbTrack;
        private CheckBox checkBoxUnIncludeArtist;
        private Button btnRandomize;
        private CheckBox checkBoxArtistAsParent;
        private Button btnSelectAll;
        private Button btnSelectNone;
        private CheckBox checkBoxExtras;
        private Button buttonUp;
        private Button buttonDown;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds the window, loads settings and then handles any command-line arguments.
		/// </summary>
		public Form1(string[] Args)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Settings errors are ignored, so the built-in prefix and suffix stay.
            try
            {
                CheckPaths();
                GetSettings();
            }
            catch { }
            // Setting the boxes fires their TextChanged handlers, which copy the values into
            // strAutoSuffix and strAutoPrefix; with no tracks yet, no name is built.
            txtAutoSuffix.Text = strSuffix;
            txtAutoPrefix.Text = strPrefix;
            strAutoOut = "";
            txtAutoOut.Text = "";

            Resize_Form();
            // Command_Line can call Environment.Exit and end the process before the window ever
            // shows.
            if (Args.Length > 0)
            {
                Command_Line(Args);
            }
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.btnPack = new System.Windows.Forms.Button();
			this.btnOpen = new System.Windows.Forms.Button();
			this.txtDest = new System.Windows.Forms.TextBox();
			this.btnDest = new System.Windows.Forms.Button();
			this.stbCopy = new System.Windows.Forms.StatusBar();
			this.pbTrack = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.checkBoxUseArtist = new System.Windows.Forms.CheckBox();
			this.chkFixDestFolder = new System.Windows.Forms.CheckBox();
			this.lblBitrate = new System.Windows.Forms.Label();
			this.lblAutoPrefix = new System.Windows.Forms.Label();
			this.txtAutoPrefix = new System.Windows.Forms.TextBox();
			this.lblAutoOut = new System.Windows.Forms.Label();
			this.txtAutoOut = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtAutoAlbum = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtAutoArtist = new System.Windows.Forms.TextBox();
			this.btnSetFolder = new System.Windows.Forms.Button();
			this.txtAutoFolder = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtAutoSuffix = new System.Windows.Forms.TextBox();
			this.chkAuto = new System.Windows.Forms.CheckBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chkMan = new System.Windows.Forms.CheckBox();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.buttonDown = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.btnRandomize = new System.Windows.Forms.Button();
			this.panelCoverPack = new System.Windows.Forms.Panel();
			this.pictureBoxCoverPack = new System.Windows.Forms.PictureBox();
			this.btnCoverPack = new System.Windows.Forms.Button();
			this.btnOpenFolder = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.chkDelete = new System.Windows.Forms.CheckBox();
			this.listBoxSourceTracks = new System.Windows.Forms.ListBox();
			this.albSourceTracks = new AlbumMaker.Album();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.btnSelectNone = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.lblOffset = new System.Windows.Forms.Label();
			this.cboFilters = new System.Windows.Forms.ComboBox();
			this.btnunClear = new System.Windows.Forms.Button();
			this.txtunSource = new System.Windows.Forms.TextBox();
			this.lstunSource = new System.Windows.Forms.ListBox();
			this.btnunSource = new System.Windows.Forms.Button();
			this.btnunPack = new System.Windows.Forms.Button();
			this.tabControl3 = new System.Windows.Forms.TabControl();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.checkBoxExtras = new System.Windows.Forms.CheckBox();
			this.checkBoxArtistAsParent = new System.Windows.Forms.CheckBox();
			this.checkBoxUnIncludeArtist = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtunAutoOut = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtunAutoAlbum = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtunAutoArtist = new System.Windows.Forms.TextBox();
			this.btnunSetFolder = new System.Windows.Forms.Button();
			this.txtunAutoFolder = new System.Windows.Forms.TextBox();
			this.chkDeleteAlbum = new System.Windows.Forms.CheckBox();
			this.urlHome = new System.Windows.Forms.LinkLabel();
			this.urlPayPal = new System.Windows.Forms.LinkLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblVersion = new System.Windows.Forms.Label();
			this.pbTotal = new System.Windows.Forms.ProgressBar();
			this.label7 = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.panelCoverPack.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.albSourceTracks)).BeginInit();
			this.tabPage4.SuspendLayout();
			this.tabControl3.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnPack
			// 
			this.btnPack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPack.Location = new System.Drawing.Point(272, 472);
			this.btnPack.Name = "btnPack";
			this.btnPack.Size = new System.Drawing.Size(104, 24);
			this.btnPack.TabIndex = 16;
			this.btnPack.Text = "Go";
			this.btnPack.Click += new System.EventHandler(this.btnPack_Click);
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(2, 11);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(76, 24);
			this.btnOpen.TabIndex = 1;
			this.btnOpen.Tag = "";
			this.btnOpen.Text = "Add File(s)";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// txtDest
			// 
			this.txtDest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDest.BackColor = System.Drawing.Color.White;
			this.txtDest.ForeColor = System.Drawing.Color.Black;
			this.txtDest.Location = new System.Drawing.Point(8, 58);
			this.txtDest.Name = "txtDest";
			this.txtDest.Size = new System.Drawing.Size(496, 20);
			this.txtDest.TabIndex = 8;
			this.txtDest.Text = "";
			this.txtDest.TextChanged += new System.EventHandler(this.txtDest_TextChanged);
			// 
			// btnDest
			// 
			this.btnDest.Location = new System.Drawing.Point(8, 29);
			this.btnDest.Name = "btnDest";
			this.btnDest.Size = new System.Drawing.Size(112, 24);
			this.btnDest.TabIndex = 7;
			this.btnDest.Text = "Destination File";
			this.btnDest.Click += new System.EventHandler(this.btnDest_Click);
			// 
			// stbCopy
			// 
			this.stbCopy.Location = new System.Drawing.Point(0, 534);
			this.stbCopy.Name = "stbCopy";
			this.stbCopy.Size = new System.Drawing.Size(547, 24);
			this.stbCopy.TabIndex = 5;
			this.stbCopy.Text = "Track";
			// 
			// pbTrack
			// 
			this.pbTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pbTrack.Location = new System.Drawing.Point(34, 537);
			this.pbTrack.Name = "pbTrack";
			this.pbTrack.Size = new System.Drawing.Size(128, 16);
			this.pbTrack.TabIndex = 6;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(3, 248);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(525, 216);
			this.tabControl1.TabIndex = 5;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage1.Controls.Add(this.checkBoxUseArtist);
			this.tabPage1.Controls.Add(this.chkFixDestFolder);
			this.tabPage1.Controls.Add(this.lblBitrate);
			this.tabPage1.Controls.Add(this.lblAutoPrefix);
			this.tabPage1.Controls.Add(this.txtAutoPrefix);
			this.tabPage1.Controls.Add(this.lblAutoOut);
			this.tabPage1.Controls.Add(this.txtAutoOut);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.txtAutoAlbum);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.txtAutoArtist);
			this.tabPage1.Controls.Add(this.btnSetFolder);
			this.tabPage1.Controls.Add(this.txtAutoFolder);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.txtAutoSuffix);
			this.tabPage1.Controls.Add(this.chkAuto);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(517, 190);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Auto";
			// 
			// checkBoxUseArtist
			// 
			this.checkBoxUseArtist.Enabled = false;
			this.checkBoxUseArtist.Location = new System.Drawing.Point(240, 34);
			this.checkBoxUseArtist.Name = "checkBoxUseArtist";
			this.checkBoxUseArtist.Size = new System.Drawing.Size(118, 16);
			this.checkBoxUseArtist.TabIndex = 9;
			this.checkBoxUseArtist.Text = "Use artist folder";
			this.toolTip1.SetToolTip(this.checkBoxUseArtist, "adds a subfolder of artist name");
			this.checkBoxUseArtist.Click += new System.EventHandler(this.checkBoxUseArtist_Click);
			// 
			// chkFixDestFolder
			// 
			this.chkFixDestFolder.Location = new System.Drawing.Point(122, 34);
			this.chkFixDestFolder.Name = "chkFixDestFolder";
			this.chkFixDestFolder.Size = new System.Drawing.Size(118, 16);
			this.chkFixDestFolder.TabIndex = 8;
			this.chkFixDestFolder.Text = "Fixed output folder";
			this.toolTip1.SetToolTip(this.chkFixDestFolder, "keep the output folder to output all albums to the same folder regardless of when" +
					" the tracks come from");
			this.chkFixDestFolder.Click += new System.EventHandler(this.chkFixDestFolder_Click);
			// 
			// lblBitrate
			// 
			this.lblBitrate.Location = new System.Drawing.Point(368, 34);
			this.lblBitrate.Name = "lblBitrate";
			this.lblBitrate.Size = new System.Drawing.Size(136, 16);
			this.lblBitrate.TabIndex = 15;
			this.lblBitrate.Text = "bitrate";
			// 
			// lblAutoPrefix
			// 
			this.lblAutoPrefix.Location = new System.Drawing.Point(248, 126);
			this.lblAutoPrefix.Name = "lblAutoPrefix";
			this.lblAutoPrefix.Size = new System.Drawing.Size(100, 16);
			this.lblAutoPrefix.TabIndex = 14;
			this.lblAutoPrefix.Text = "Album Prefix";
			// 
			// txtAutoPrefix
			// 
			this.txtAutoPrefix.BackColor = System.Drawing.Color.White;
			this.txtAutoPrefix.ForeColor = System.Drawing.Color.Black;
			this.txtAutoPrefix.Location = new System.Drawing.Point(248, 142);
			this.txtAutoPrefix.Name = "txtAutoPrefix";
			this.txtAutoPrefix.Size = new System.Drawing.Size(104, 20);
			this.txtAutoPrefix.TabIndex = 13;
			this.txtAutoPrefix.Text = "";
			this.toolTip1.SetToolTip(this.txtAutoPrefix, "use this if you want to prefix the album with a type such as (audio)");
			this.txtAutoPrefix.TextChanged += new System.EventHandler(this.txtAutoPrefix_TextChanged);
			// 
			// lblAutoOut
			// 
			this.lblAutoOut.Location = new System.Drawing.Point(8, 152);
			this.lblAutoOut.Name = "lblAutoOut";
			this.lblAutoOut.Size = new System.Drawing.Size(100, 16);
			this.lblAutoOut.TabIndex = 12;
			this.lblAutoOut.Text = "Final Output";
			// 
			// txtAutoOut
			// 
			this.txtAutoOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtAutoOut.Location = new System.Drawing.Point(8, 168);
			this.txtAutoOut.Name = "txtAutoOut";
			this.txtAutoOut.ReadOnly = true;
			this.txtAutoOut.Size = new System.Drawing.Size(496, 20);
			this.txtAutoOut.TabIndex = 15;
			this.txtAutoOut.Text = "";
			this.txtAutoOut.TextChanged += new System.EventHandler(this.txtAutoOut_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(248, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Album";
			// 
			// txtAutoAlbum
			// 
			this.txtAutoAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtAutoAlbum.BackColor = System.Drawing.Color.White;
			this.txtAutoAlbum.ForeColor = System.Drawing.Color.Black;
			this.txtAutoAlbum.Location = new System.Drawing.Point(248, 100);
			this.txtAutoAlbum.Name = "txtAutoAlbum";
			this.txtAutoAlbum.Size = new System.Drawing.Size(232, 20);
			this.txtAutoAlbum.TabIndex = 12;
			this.txtAutoAlbum.Text = "";
			this.txtAutoAlbum.TextChanged += new System.EventHandler(this.txtAutoAlbum_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 84);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 8;
			this.label2.Text = "Artist";
			// 
			// txtAutoArtist
			// 
			this.txtAutoArtist.BackColor = System.Drawing.Color.White;
			this.txtAutoArtist.ForeColor = System.Drawing.Color.Black;
			this.txtAutoArtist.Location = new System.Drawing.Point(8, 100);
			this.txtAutoArtist.Name = "txtAutoArtist";
			this.txtAutoArtist.Size = new System.Drawing.Size(232, 20);
			this.txtAutoArtist.TabIndex = 11;
			this.txtAutoArtist.Text = "";
			this.txtAutoArtist.TextChanged += new System.EventHandler(this.txtAutoArtist_TextChanged);
			// 
			// btnSetFolder
			// 
			this.btnSetFolder.Location = new System.Drawing.Point(8, 29);
			this.btnSetFolder.Name = "btnSetFolder";
			this.btnSetFolder.Size = new System.Drawing.Size(112, 24);
			this.btnSetFolder.TabIndex = 7;
			this.btnSetFolder.Text = "Destination Folder";
			this.btnSetFolder.Click += new System.EventHandler(this.btnSetFolder_Click);
			// 
			// txtAutoFolder
			// 
			this.txtAutoFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtAutoFolder.Location = new System.Drawing.Point(8, 58);
			this.txtAutoFolder.Name = "txtAutoFolder";
			this.txtAutoFolder.ReadOnly = true;
			this.txtAutoFolder.Size = new System.Drawing.Size(496, 20);
			this.txtAutoFolder.TabIndex = 10;
			this.txtAutoFolder.Text = "";
			this.txtAutoFolder.TextChanged += new System.EventHandler(this.txtAutoFolder_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(360, 126);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Album Suffix";
			// 
			// txtAutoSuffix
			// 
			this.txtAutoSuffix.BackColor = System.Drawing.Color.White;
			this.txtAutoSuffix.ForeColor = System.Drawing.Color.Black;
			this.txtAutoSuffix.Location = new System.Drawing.Point(360, 142);
			this.txtAutoSuffix.Name = "txtAutoSuffix";
			this.txtAutoSuffix.Size = new System.Drawing.Size(104, 20);
			this.txtAutoSuffix.TabIndex = 14;
			this.txtAutoSuffix.Text = "";
			this.txtAutoSuffix.TextChanged += new System.EventHandler(this.txtAutoSuffix_TextChanged);
			// 
			// chkAuto
			// 
			this.chkAuto.Checked = true;
			this.chkAuto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAuto.Location = new System.Drawing.Point(8, 8);
			this.chkAuto.Name = "chkAuto";
			this.chkAuto.Size = new System.Drawing.Size(176, 16);
			this.chkAuto.TabIndex = 6;
			this.chkAuto.Text = "Automatic file name";
			this.toolTip1.SetToolTip(this.chkAuto, "let TaltaLor choose the filename");
			this.chkAuto.Click += new System.EventHandler(this.chkAuto_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage2.Controls.Add(this.chkMan);
			this.tabPage2.Controls.Add(this.btnDest);
			this.tabPage2.Controls.Add(this.txtDest);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(517, 190);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Manual";
			// 
			// chkMan
			// 
			this.chkMan.Location = new System.Drawing.Point(8, 8);
			this.chkMan.Name = "chkMan";
			this.chkMan.Size = new System.Drawing.Size(176, 16);
			this.chkMan.TabIndex = 6;
			this.chkMan.Text = "Choose file name  manually";
			this.toolTip1.SetToolTip(this.chkMan, "choose the output filename manually");
			this.chkMan.Click += new System.EventHandler(this.chkMan_Click);
			// 
			// tabControl2
			// 
			this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl2.Controls.Add(this.tabPage3);
			this.tabControl2.Controls.Add(this.tabPage4);
			this.tabControl2.Location = new System.Drawing.Point(3, 2);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.ShowToolTips = true;
			this.tabControl2.Size = new System.Drawing.Size(544, 526);
			this.tabControl2.TabIndex = 11;
			this.tabControl2.Tag = "";
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage3.Controls.Add(this.buttonDown);
			this.tabPage3.Controls.Add(this.buttonUp);
			this.tabPage3.Controls.Add(this.btnRandomize);
			this.tabPage3.Controls.Add(this.panelCoverPack);
			this.tabPage3.Controls.Add(this.btnCoverPack);
			this.tabPage3.Controls.Add(this.btnOpenFolder);
			this.tabPage3.Controls.Add(this.btnClear);
			this.tabPage3.Controls.Add(this.btnOpen);
			this.tabPage3.Controls.Add(this.btnPack);
			this.tabPage3.Controls.Add(this.tabControl1);
			this.tabPage3.Controls.Add(this.chkDelete);
			this.tabPage3.Controls.Add(this.listBoxSourceTracks);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(536, 500);
			this.tabPage3.TabIndex = 0;
			this.tabPage3.Text = "Make Album";
			// 
			// buttonDown
			// 
			this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDown.Location = new System.Drawing.Point(404, 19);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(27, 23);
			this.buttonDown.TabIndex = 23;
			this.buttonDown.Text = "Dn";
			this.buttonDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.buttonDown, "move the selected track Down");
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// buttonUp
			// 
			this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonUp.Location = new System.Drawing.Point(376, 19);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(27, 23);
			this.buttonUp.TabIndex = 22;
			this.buttonUp.Text = "Up";
			this.buttonUp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.buttonUp, "move the selected track Up");
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// btnRandomize
			// 
			this.btnRandomize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRandomize.Location = new System.Drawing.Point(432, 19);
			this.btnRandomize.Name = "btnRandomize";
			this.btnRandomize.Size = new System.Drawing.Size(96, 23);
			this.btnRandomize.TabIndex = 21;
			this.btnRandomize.Text = "Randomize List";
			this.toolTip1.SetToolTip(this.btnRandomize, "randomize the track list");
			this.btnRandomize.Click += new System.EventHandler(this.randomize_list);
			// 
			// panelCoverPack
			// 
			this.panelCoverPack.Controls.Add(this.pictureBoxCoverPack);
			this.panelCoverPack.Location = new System.Drawing.Point(2, 88);
			this.panelCoverPack.Name = "panelCoverPack";
			this.panelCoverPack.Size = new System.Drawing.Size(76, 76);
			this.panelCoverPack.TabIndex = 20;
			// 
			// pictureBoxCoverPack
			// 
			this.pictureBoxCoverPack.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxCoverPack.Name = "pictureBoxCoverPack";
			this.pictureBoxCoverPack.Size = new System.Drawing.Size(76, 76);
			this.pictureBoxCoverPack.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxCoverPack.TabIndex = 19;
			this.pictureBoxCoverPack.TabStop = false;
			// 
			// btnCoverPack
			// 
			this.btnCoverPack.Location = new System.Drawing.Point(2, 48);
			this.btnCoverPack.Name = "btnCoverPack";
			this.btnCoverPack.Size = new System.Drawing.Size(76, 24);
			this.btnCoverPack.TabIndex = 18;
			this.btnCoverPack.Tag = "";
			this.btnCoverPack.Text = "Add Cover";
			this.btnCoverPack.Click += new System.EventHandler(this.btnCoverPack_Click);
			// 
			// btnOpenFolder
			// 
			this.btnOpenFolder.Location = new System.Drawing.Point(85, 11);
			this.btnOpenFolder.Name = "btnOpenFolder";
			this.btnOpenFolder.Size = new System.Drawing.Size(76, 24);
			this.btnOpenFolder.TabIndex = 2;
			this.btnOpenFolder.Text = "Add Folder";
			this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClear.Location = new System.Drawing.Point(424, 472);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(104, 24);
			this.btnClear.TabIndex = 17;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// chkDelete
			// 
			this.chkDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.chkDelete.Location = new System.Drawing.Point(176, 16);
			this.chkDelete.Name = "chkDelete";
			this.chkDelete.Size = new System.Drawing.Size(168, 16);
			this.chkDelete.TabIndex = 3;
			this.chkDelete.Text = "Delete source file(s)";
			this.toolTip1.SetToolTip(this.chkDelete, "delete the source file(s) after packing...");
			this.chkDelete.Click += new System.EventHandler(this.chkDelete_Click);
			// 
			// listBoxSourceTracks
			// 
			this.listBoxSourceTracks.AllowDrop = true;
			this.listBoxSourceTracks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxSourceTracks.BackColor = System.Drawing.Color.White;
			this.listBoxSourceTracks.DataSource = this.albSourceTracks.Tracks;
			this.listBoxSourceTracks.DisplayMember = "TrackName";
			this.listBoxSourceTracks.ForeColor = System.Drawing.Color.Black;
			this.listBoxSourceTracks.HorizontalScrollbar = true;
			this.listBoxSourceTracks.Location = new System.Drawing.Point(84, 43);
			this.listBoxSourceTracks.Name = "listBoxSourceTracks";
			this.listBoxSourceTracks.Size = new System.Drawing.Size(444, 199);
			this.listBoxSourceTracks.TabIndex = 4;
			this.listBoxSourceTracks.ValueMember = "TrackLength";
			this.listBoxSourceTracks.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listBoxSourceTracks_KeyPress);
			this.listBoxSourceTracks.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBoxSourceTracks_DragDrop);
			this.listBoxSourceTracks.DragEnter += new System.Windows.Forms.DragEventHandler(this.listBoxSourceTracks_DragEnter);
			this.listBoxSourceTracks.SelectedIndexChanged += new System.EventHandler(this.listBoxSourceTracks_SelectedIndexChanged);
			// 
			// albSourceTracks
			// 
			this.albSourceTracks.DataSetName = "Album";
			this.albSourceTracks.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// tabPage4
			// 
			this.tabPage4.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage4.Controls.Add(this.btnSelectNone);
			this.tabPage4.Controls.Add(this.btnSelectAll);
			this.tabPage4.Controls.Add(this.lblOffset);
			this.tabPage4.Controls.Add(this.cboFilters);
			this.tabPage4.Controls.Add(this.btnunClear);
			this.tabPage4.Controls.Add(this.txtunSource);
			this.tabPage4.Controls.Add(this.lstunSource);
			this.tabPage4.Controls.Add(this.btnunSource);
			this.tabPage4.Controls.Add(this.btnunPack);
			this.tabPage4.Controls.Add(this.tabControl3);
			this.tabPage4.Controls.Add(this.chkDeleteAlbum);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(536, 500);
			this.tabPage4.TabIndex = 1;
			this.tabPage4.Text = "Unpack Album";
			// 
			// btnSelectNone
			// 
			this.btnSelectNone.Location = new System.Drawing.Point(2, 192);
			this.btnSelectNone.Name = "btnSelectNone";
			this.btnSelectNone.Size = new System.Drawing.Size(76, 24);
			this.btnSelectNone.TabIndex = 21;
			this.btnSelectNone.Text = "Select None";
			this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Location = new System.Drawing.Point(2, 216);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(76, 24);
			this.btnSelectAll.TabIndex = 20;
			this.btnSelectAll.Text = "Select All";
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// lblOffset
			// 
			this.lblOffset.Location = new System.Drawing.Point(0, 40);
			this.lblOffset.Name = "lblOffset";
			this.lblOffset.Size = new System.Drawing.Size(72, 16);
			this.lblOffset.TabIndex = 19;
			this.lblOffset.Text = "Offset Filter";
			this.lblOffset.Visible = false;
			// 
			// cboFilters
			// 
			this.cboFilters.BackColor = System.Drawing.Color.White;
			this.cboFilters.ForeColor = System.Drawing.Color.Black;
			this.cboFilters.Items.AddRange(new object[] {
            "default",
            "TaltaLorv2",
            "TaltaLorv1",
            "ALBW",
            "winamp1",
            "winamp2"});
			this.cboFilters.Location = new System.Drawing.Point(1, 56);
			this.cboFilters.Name = "cboFilters";
			this.cboFilters.Size = new System.Drawing.Size(79, 21);
			this.cboFilters.TabIndex = 4;
			this.cboFilters.Text = "default";
			this.cboFilters.Visible = false;
			this.cboFilters.SelectedIndexChanged += new System.EventHandler(this.cboFilters_SelectedIndexChanged);
			// 
			// btnunClear
			// 
			this.btnunClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnunClear.Location = new System.Drawing.Point(424, 472);
			this.btnunClear.Name = "btnunClear";
			this.btnunClear.Size = new System.Drawing.Size(104, 24);
			this.btnunClear.TabIndex = 12;
			this.btnunClear.Text = "Clear";
			this.btnunClear.Click += new System.EventHandler(this.btnunClear_Click);
			// 
			// txtunSource
			// 
			this.txtunSource.AllowDrop = true;
			this.txtunSource.Location = new System.Drawing.Point(84, 12);
			this.txtunSource.Name = "txtunSource";
			this.txtunSource.ReadOnly = true;
			this.txtunSource.Size = new System.Drawing.Size(350, 20);
			this.txtunSource.TabIndex = 2;
			this.txtunSource.Text = "";
			this.txtunSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtunSource_DragDrop);
			this.txtunSource.TextChanged += new System.EventHandler(this.txtunSource_TextChanged);
			this.txtunSource.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtunSource_DragEnter);
			// 
			// lstunSource
			// 
			this.lstunSource.AllowDrop = true;
			this.lstunSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lstunSource.BackColor = System.Drawing.Color.White;
			this.lstunSource.ForeColor = System.Drawing.Color.Black;
			this.lstunSource.Location = new System.Drawing.Point(84, 43);
			this.lstunSource.Name = "lstunSource";
			this.lstunSource.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstunSource.Size = new System.Drawing.Size(444, 199);
			this.lstunSource.TabIndex = 5;
			this.lstunSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstunSource_DragDrop);
			this.lstunSource.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstunSource_DragEnter);
			// 
			// btnunSource
			// 
			this.btnunSource.Location = new System.Drawing.Point(2, 11);
			this.btnunSource.Name = "btnunSource";
			this.btnunSource.Size = new System.Drawing.Size(76, 24);
			this.btnunSource.TabIndex = 1;
			this.btnunSource.Text = "Open Album";
			this.btnunSource.Click += new System.EventHandler(this.btnunSource_Click);
			// 
			// btnunPack
			// 
			this.btnunPack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnunPack.Location = new System.Drawing.Point(272, 472);
			this.btnunPack.Name = "btnunPack";
			this.btnunPack.Size = new System.Drawing.Size(104, 24);
			this.btnunPack.TabIndex = 11;
			this.btnunPack.Text = "Go";
			this.btnunPack.Click += new System.EventHandler(this.btnunPack_Click);
			// 
			// tabControl3
			// 
			this.tabControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl3.Controls.Add(this.tabPage5);
			this.tabControl3.Location = new System.Drawing.Point(3, 248);
			this.tabControl3.Name = "tabControl3";
			this.tabControl3.SelectedIndex = 0;
			this.tabControl3.Size = new System.Drawing.Size(525, 216);
			this.tabControl3.TabIndex = 5;
			// 
			// tabPage5
			// 
			this.tabPage5.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage5.Controls.Add(this.checkBoxExtras);
			this.tabPage5.Controls.Add(this.checkBoxArtistAsParent);
			this.tabPage5.Controls.Add(this.checkBoxUnIncludeArtist);
			this.tabPage5.Controls.Add(this.label6);
			this.tabPage5.Controls.Add(this.txtunAutoOut);
			this.tabPage5.Controls.Add(this.label4);
			this.tabPage5.Controls.Add(this.txtunAutoAlbum);
			this.tabPage5.Controls.Add(this.label5);
			this.tabPage5.Controls.Add(this.txtunAutoArtist);
			this.tabPage5.Controls.Add(this.btnunSetFolder);
			this.tabPage5.Controls.Add(this.txtunAutoFolder);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(517, 190);
			this.tabPage5.TabIndex = 0;
			this.tabPage5.Text = "Auto";
			// 
			// checkBoxExtras
			// 
			this.checkBoxExtras.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxExtras.Checked = true;
			this.checkBoxExtras.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxExtras.Location = new System.Drawing.Point(416, 8);
			this.checkBoxExtras.Name = "checkBoxExtras";
			this.checkBoxExtras.Size = new System.Drawing.Size(95, 24);
			this.checkBoxExtras.TabIndex = 16;
			this.checkBoxExtras.Text = "Extract extras";
			this.toolTip1.SetToolTip(this.checkBoxExtras, "extracts extras such as Albumn Art, Comment and Lyrics");
			this.checkBoxExtras.CheckedChanged += new System.EventHandler(this.checkBoxExtras_CheckedChanged);
			// 
			// checkBoxArtistAsParent
			// 
			this.checkBoxArtistAsParent.Enabled = false;
			this.checkBoxArtistAsParent.Location = new System.Drawing.Point(248, 122);
			this.checkBoxArtistAsParent.Name = "checkBoxArtistAsParent";
			this.checkBoxArtistAsParent.Size = new System.Drawing.Size(240, 16);
			this.checkBoxArtistAsParent.TabIndex = 15;
			this.checkBoxArtistAsParent.Text = "Create Album folder as a subfolder of Artist";
			this.toolTip1.SetToolTip(this.checkBoxArtistAsParent, "creates a folder for Album as a subfolder of Artist");
			this.checkBoxArtistAsParent.CheckedChanged += new System.EventHandler(this.checkBoxArtistAsParent_CheckedChanged);
			// 
			// checkBoxUnIncludeArtist
			// 
			this.checkBoxUnIncludeArtist.Location = new System.Drawing.Point(8, 122);
			this.checkBoxUnIncludeArtist.Name = "checkBoxUnIncludeArtist";
			this.checkBoxUnIncludeArtist.Size = new System.Drawing.Size(232, 16);
			this.checkBoxUnIncludeArtist.TabIndex = 14;
			this.checkBoxUnIncludeArtist.Text = "Use Artist folder";
			this.toolTip1.SetToolTip(this.checkBoxUnIncludeArtist, "prefixes the output folder name with the artist");
			this.checkBoxUnIncludeArtist.CheckedChanged += new System.EventHandler(this.checkBoxUnIncludeArtist_CheckedChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 16);
			this.label6.TabIndex = 13;
			this.label6.Text = "Final Output";
			// 
			// txtunAutoOut
			// 
			this.txtunAutoOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtunAutoOut.Location = new System.Drawing.Point(8, 168);
			this.txtunAutoOut.Name = "txtunAutoOut";
			this.txtunAutoOut.ReadOnly = true;
			this.txtunAutoOut.Size = new System.Drawing.Size(496, 20);
			this.txtunAutoOut.TabIndex = 10;
			this.txtunAutoOut.Text = "";
			this.txtunAutoOut.TextChanged += new System.EventHandler(this.txtunAutoOut_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(248, 84);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 10;
			this.label4.Text = "Album";
			// 
			// txtunAutoAlbum
			// 
			this.txtunAutoAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtunAutoAlbum.BackColor = System.Drawing.Color.White;
			this.txtunAutoAlbum.Location = new System.Drawing.Point(248, 100);
			this.txtunAutoAlbum.Name = "txtunAutoAlbum";
			this.txtunAutoAlbum.Size = new System.Drawing.Size(232, 20);
			this.txtunAutoAlbum.TabIndex = 9;
			this.txtunAutoAlbum.Text = "";
			this.txtunAutoAlbum.TextChanged += new System.EventHandler(this.txtunAutoAlbum_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 84);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Artist";
			// 
			// txtunAutoArtist
			// 
			this.txtunAutoArtist.Location = new System.Drawing.Point(8, 100);
			this.txtunAutoArtist.Name = "txtunAutoArtist";
			this.txtunAutoArtist.ReadOnly = true;
			this.txtunAutoArtist.Size = new System.Drawing.Size(232, 20);
			this.txtunAutoArtist.TabIndex = 8;
			this.txtunAutoArtist.Text = "";
			this.txtunAutoArtist.TextChanged += new System.EventHandler(this.txtunAutoArtist_TextChanged);
			// 
			// btnunSetFolder
			// 
			this.btnunSetFolder.Location = new System.Drawing.Point(8, 29);
			this.btnunSetFolder.Name = "btnunSetFolder";
			this.btnunSetFolder.Size = new System.Drawing.Size(112, 24);
			this.btnunSetFolder.TabIndex = 6;
			this.btnunSetFolder.Text = "Destination Folder";
			this.btnunSetFolder.Click += new System.EventHandler(this.btnunSetFolder_Click);
			// 
			// txtunAutoFolder
			// 
			this.txtunAutoFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtunAutoFolder.Location = new System.Drawing.Point(8, 58);
			this.txtunAutoFolder.Name = "txtunAutoFolder";
			this.txtunAutoFolder.ReadOnly = true;
			this.txtunAutoFolder.Size = new System.Drawing.Size(496, 20);
			this.txtunAutoFolder.TabIndex = 7;
			this.txtunAutoFolder.Text = "";
			this.txtunAutoFolder.TextChanged += new System.EventHandler(this.txtunAutoFolder_TextChanged);
			// 
			// chkDeleteAlbum
			// 
			this.chkDeleteAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chkDeleteAlbum.Location = new System.Drawing.Point(440, 16);
			this.chkDeleteAlbum.Name = "chkDeleteAlbum";
			this.chkDeleteAlbum.Size = new System.Drawing.Size(90, 16);
			this.chkDeleteAlbum.TabIndex = 3;
			this.chkDeleteAlbum.Text = "Delete album";
			this.toolTip1.SetToolTip(this.chkDeleteAlbum, "delete the source album after unpacking...");
			this.chkDeleteAlbum.Click += new System.EventHandler(this.chkDeleteAlbum_Click);
			// 
			// urlHome
			// 
			this.urlHome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.urlHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlHome.Location = new System.Drawing.Point(336, 536);
			this.urlHome.Name = "urlHome";
			this.urlHome.Size = new System.Drawing.Size(144, 16);
			this.urlHome.TabIndex = 14;
			this.urlHome.TabStop = true;
			this.urlHome.Text = "TaltaLor Homepage";
			this.urlHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlHome_LinkClicked);
			// 
			// urlPayPal
			// 
			this.urlPayPal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.urlPayPal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlPayPal.Location = new System.Drawing.Point(392, 0);
			this.urlPayPal.Name = "urlPayPal";
			this.urlPayPal.Size = new System.Drawing.Size(144, 16);
			this.urlPayPal.TabIndex = 15;
			this.urlPayPal.TabStop = true;
			this.urlPayPal.Text = "make a PayPal Donation";
			this.urlPayPal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlPayPal_LinkClicked);
			// 
			// lblVersion
			// 
			this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVersion.Location = new System.Drawing.Point(480, 538);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(40, 16);
			this.lblVersion.TabIndex = 16;
			this.lblVersion.Text = "v";
			// 
			// pbTotal
			// 
			this.pbTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pbTotal.Location = new System.Drawing.Point(207, 537);
			this.pbTotal.Name = "pbTotal";
			this.pbTotal.Size = new System.Drawing.Size(128, 16);
			this.pbTotal.TabIndex = 17;
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label7.Location = new System.Drawing.Point(168, 540);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(38, 16);
			this.label7.TabIndex = 18;
			this.label7.Text = "Album";
			// 
			// Form1
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(547, 558);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.pbTotal);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.urlPayPal);
			this.Controls.Add(this.urlHome);
			this.Controls.Add(this.tabControl2);
			this.Controls.Add(this.pbTrack);
			this.Controls.Add(this.stbCopy);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(555, 585);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = ".:MP3 Album Maker";
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Activated += new System.EventHandler(this.Form1_Activated);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.panelCoverPack.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.albSourceTracks)).EndInit();
			this.tabPage4.ResumeLayout(false);
			this.tabControl3.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// args reach the constructor, where Command_Line may run a whole scripted job before
			// the message loop starts.
			Application.Run(new Form1(args));
		}
        /// <summary>
        /// Sets settingspath to the settings file inside the APPDATA subfolder, creating the folder
        /// when needed; it leaves the path empty if APPDATA is unset or the folder can't be made.
        /// </summary>
        private void CheckPaths()
        {
            // An unset or empty APPDATA skips everything, so settingspath stays empty.
            if (Environment.GetEnvironmentVariable("APPDATA") != null && !Environment.GetEnvironmentVariable("APPDATA").Equals(""))
            {
                string strAppDataPath = Environment.GetEnvironmentVariable("APPDATA");
                string strMitPath = Path.Combine(strAppDataPath, AppDataMit);
                if (!Directory.Exists(strMitPath))
                {
                    try
                    {
                        // A failed create is ignored; the next check decides whether the path is
                        // used.
                        Directory.CreateDirectory(strMitPath);
                    }
                    catch {}
                }
                if (Directory.Exists(strMitPath))
                {
                    settingspath = Path.Combine( strMitPath, settingsfile);
                }
            }
        }
        /// <summary>
        /// Makes sure a default settings file exists in the working directory where it can be
        /// written, copies it to the APPDATA location on first run, then loads the prefix and suffix
        /// from there. Any failure keeps the built-in values. Without APPDATA, settingspath stays
        /// empty and the read fails into the catch.
        /// </summary>
        private void GetSettings()
        {
            try
            {
                // The first run writes a default file into the working directory, holding the
                // built-in prefix and suffix; a failed write is ignored here.
                if (!File.Exists(settingsfile))
                {
                    Settings.generalRow row = settings.general.NewgeneralRow();
                    row.prefix = strPrefix;
                    row.suffix = strSuffix;
                    settings.general.AddgeneralRow(row);
                    try
                    {
                        settings.WriteXml(settingsfile);
                    }
                    catch {}
                }
                // The default copy is placed in APPDATA only when no stored file exists, so stored
                // changes are never overwritten.
                if (!File.Exists(settingspath))
                {
                    string strAppDataPath = Environment.GetEnvironmentVariable("APPDATA");
                    if (Directory.Exists(strAppDataPath))
                    {
                        string strMitPath = Path.Combine(strAppDataPath, AppDataMit);
                        if (Directory.Exists(strMitPath))
                        {
                            File.Copy(settingsfile, settingspath);
                        }
                    }
                }
                // The seed row is dropped first, so that row 0 is the stored one.
                settings.general.Clear();
                // The schema comes from the typed data set, so elements it doesn't know are
                // skipped.
                settings.ReadXml(settingspath, System.Data.XmlReadMode.IgnoreSchema);
                // A file with no general row makes the indexer throw, and the catch keeps the
                // defaults.
                if (settings.general[0].prefix != null)
                {
                    strPrefix = settings.general[0].prefix;
                }
                if (settings.general[0].suffix != null)
                {
                    strSuffix = settings.general[0].suffix;
                }
            }
            catch {}
        }

        /// <summary>
        /// Stores the prefix and suffix boxes in row 0 and writes the file to settingspath; if
        /// there is no row or no path, the catch drops the save.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                if (settings.general[0] != null)
                {
                    // Takes the current box values, not the fields, so edits made in the window
                    // are what gets kept.
                    settings.general[0].suffix = txtAutoSuffix.Text;
                    settings.general[0].prefix = txtAutoPrefix.Text;
                    settings.WriteXml(settingspath);
                }
            }
            catch {}
        }

        /// <summary>
        /// -script is a bare flag; -list, -style, -output and -input take a value after "=", as in
        /// -style=pack.
        /// </summary>
        const string strScriptSwitch = "-script";
        const string strListSwitch = "-list";
        const string strStyleSwitch = "-style";
        const string strScriptedOutSwitch = "-output";
        const string strScriptedInSwitch = "-input";
        /// <summary>
        /// Shown before exit code 123 when the log can't be written next to the list or output.
        /// </summary>
        const string strFileAccessError = "Unable to write the log file, please ensure the script location is writable";
        const string strAlbumErrorLine1 = "this does not appear to be a valid album";
        const string strAlbumErrorLine2 = "none of the built-in Filters can process this file";

        /// <summary>
        /// Filled by Command_Line and parse_Switch; the script handlers read them.
        /// </summary>
        bool bScript = false;
        bool bList = false;
        string strList = "";
        bool bStyle = false;
        string strStyle = "";
        bool bScriptedOut = false;
        string strScriptedOut = "";
        bool bScriptedIn = false;
        string strScriptedIn = "";

        /// <summary>
        /// Sorts arguments into switches and inputs and starts the matching job; most paths end in
        /// Environment.Exit.
        /// </summary>
        private void Command_Line(string[] args)
        {
            // Two or more arguments take the switch path; a single argument is handled below as
            // -sendto, an album file or a folder.
            if (args.Length > 1)
            {
                ArrayList arrInputs = new ArrayList();
                ArrayList arrSwitches = new ArrayList();
                for (int i = 0; i < args.Length; i++)
                {
                    // Any argument starting with "-" counts as a switch, known or not.
                    if (args[i].StartsWith("-"))
                    {
                        arrSwitches.Add(args[i]);
                            // Only the text between the first and second "=" becomes the value, so
                            // -list=a=b keeps "a".
                            string[] strSplitSwitch = args[i].Split('=');
                            if (strSplitSwitch.Length > 1)
                            {
                                parse_Switch(strSplitSwitch);
                            }
                            else
                            {
                                if (args[i].Equals(strScriptSwitch))
                                {
                                    bScript = true;
                                }
                                if (args[i].Equals(UseArtistFolderName))
                                {
                                    bUseArtistFolderName = true;
                                }
                            }
                    }
                    else
                    {
                        arrInputs.Add(args[i]);
                    }
                }
                // If any switch is present, plain inputs are ignored; if no job condition below
                // matches, nothing runs and the window opens as usual.
                if (arrSwitches.Count != 0)
                {
                    // The list file must exist; for example -script -list=jobs.txt -style=unpack
                    // unpacks every album named in jobs.txt.
                    if (bScript && bList && File.Exists(strList) && bStyle && strStyle.Equals("unpack"))
                    {
                        handle_ScriptedUnPack();
                    }
                    // Each handler ends with Environment.Exit, so when several conditions hold,
                    // only the first matching one runs.
                    if (bScript && bScriptedIn && bScriptedOut)
                    {
                        handle_ScriptedSimpleUnPack();
                    }
                    if (bScript && bList && File.Exists(strList) && bStyle && strStyle.Equals("pack"))
                    {
                        handle_ScriptedPack();

                    }
                }
                else
                {
                    // Inputs without switches go straight to packing.
                    handle_Non_Scripting(arrInputs);
                }
            }
            else
            {
                string strInput = args[0];
                // Copies the program's Start Menu shortcut into the user's SendTo folder, then
                // exits without showing the window.
                if (strInput.ToLower().StartsWith("-sendto"))
                {
                    string strAlbumMakerLinkFileName = "MP3AlbumMaker.lnk";
                    string strAllUsersFromRegistry = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), Path.Combine(AppDataMit, strAlbumMakerLinkFileName));
                    string strAllUsersDestination = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SendTo), strAlbumMakerLinkFileName);
                    if (File.Exists(strAllUsersFromRegistry))
                    {
                        try { File.Copy(strAllUsersFromRegistry, strAllUsersDestination, true); }
                        catch {}
                    }
                    else
                    {
                        // Rebuilds the all-users Start Menu path: the Programs path from
                        // "microsoft" on, such as Microsoft\Windows\Start Menu\Programs, is put
                        // under ALLUSERSPROFILE.
                        string strAllUserProfileFolderName = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
                        string strStartMenuFolderName = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
                        int idxC = strStartMenuFolderName.ToLower().IndexOf("microsoft");
                        string strRelativeFolderToAllUsers = "";
                        if (idxC > -1)
                        {
                            strRelativeFolderToAllUsers = strStartMenuFolderName.Substring(idxC, strStartMenuFolderName.Length - idxC);
                        }
                        else
                        {
                            // Without "microsoft" in the path, the USERPROFILE part is cut off and
                            // the rest is used as the relative folder.
                            strRelativeFolderToAllUsers = strStartMenuFolderName.ToLower().Replace((Environment.GetEnvironmentVariable("USERPROFILE").ToLower() + "\\"), "");
                        }
                        strAllUsersFromRegistry = Path.Combine(Path.Combine(strAllUserProfileFolderName, strRelativeFolderToAllUsers), Path.Combine(AppDataMit, strAlbumMakerLinkFileName));
                        if (File.Exists(strAllUsersFromRegistry))
                        {
                            try { File.Copy(strAllUsersFromRegistry, strAllUsersDestination, true); }
                            catch {}
                        }
                    }
                    Environment.Exit(0);
                    return;
                }
                // A single album file opens the unpack tab; setting the source text runs the
                // preview, and the window then stays open.
                if (File.Exists(strInput))
                {
                    tabControl2.SelectedTab = tabPage4;
                    strunreadPath = strInput;
                    txtunSource.Text = strunreadPath;
                    return;
                }
                // A single folder is packed as one album with the automatic name, and the process
                // exits; an argument that is neither a file nor a folder does nothing.
                if (Directory.Exists(strInput))
                {
                    string[] inputfile = Directory.GetFiles(strInput);
                    add_file_to_list(inputfile);
                    Start_Pack(null);
                    Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// Packs inputs that were given without switches: files become one album, and each folder
        /// becomes its own album.
        /// </summary>
        private void handle_Non_Scripting(ArrayList arrInputs)
        {
            bool bFolderOption = false;
            bool bFileOption = false;
            // Inputs are all files or all folders; a mix of the two exits without packing.
            for (int q = 0; q < arrInputs.Count; q++)
            {
                string strInput = arrInputs[q].ToString();
                bFolderOption = bFolderOption || Directory.Exists(strInput);
                bFileOption = bFileOption || File.Exists(strInput);
            }
            // A mix of files and folders ends the process at once, without packing.
            if (bFileOption)
            {
                if (bFolderOption)
                {
                    Environment.Exit(0);
                }
            }
            // The files are added in the order given; the first one decides the artist, album and
            // output name through update_Auto.
            if (bFileOption)
            {
                string[] arrInputFiles = new string[arrInputs.Count];
                int m = 0;
                foreach (string strInputFile in arrInputs)
                {
                    arrInputFiles[m] = strInputFile;
                    m++;
                }
                add_file_to_list(arrInputFiles);
                Start_Pack(null);
                Environment.Exit(0);
            }
            if (bFolderOption)
            {
                // Progress window counting finished folders; each folder's copy progress goes to
                // its pb2 bar.
                ScriptProgress spTotal = new ScriptProgress();
                spTotal.Message = "Tasks Completed";
                spTotal.Show();
                spTotal.Progress = 0;
                spTotal.setMax(arrInputs.Count);
                foreach (string strInputFolder in arrInputs)
                {
                    string[] inputfile = Directory.GetFiles(strInputFolder);
                    add_file_to_list(inputfile);
                    spTotal.FromLabel = "From: " + strInputFolder;
                    spTotal.ToLabel = "To: " + txtAutoOut.Text;
                    // The "To" label is read after add_file_to_list, so it shows the name built
                    // from this folder's first track.
                    Start_Pack(spTotal.pb2);
                    // Clearing empties the track table, so the next folder's first file runs
                    // update_Auto again.
                    Clear_Pack();
                    spTotal.Progress++;
                }
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Unpacks one album given by -input straight into the -output folder, logs errors there,
        /// and exits.
        /// </summary>
        private void handle_ScriptedSimpleUnPack()
        {
            // The log name carries the day, month, year, hour and minute, so runs started in the
            // same minute share one log.
            string strDate = DateTime.Now.ToString("dd-MM-yyyy_HH-mm");
            string strLogFileName = strScriptedOut + "\\Mp3AlbumMaker-" + strDate + ".log";
            StreamWriter log = null;
            // A writable output folder is proved by creating, closing and deleting the log; a
            // failure shows strFileAccessError and exits with code 123.
            try
            {
                if (!Directory.Exists(strScriptedOut))
                {
                    Directory.CreateDirectory(strScriptedOut);
                }
                log = new StreamWriter(strLogFileName, false);
                log.Close();
                File.Delete(strLogFileName);
            }
            catch (Exception)
            {
                MessageBox.Show(strFileAccessError, "File Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(123);
            }

            // Reopened in append mode for the real run.
            log = new StreamWriter(strLogFileName, true);
            if (File.Exists(strScriptedIn))
            {
                {
                    FileInfo inputfile = new FileInfo(strScriptedIn);

                    {
                        //move to the unpack tab
                        tabControl2.SelectedTab = tabPage4;
                        //add this album to the source list
                        strunreadPath = strScriptedIn;
                        // Setting this text runs get_Preview, which fills lstunSource and the
                        // proposed names before the next line.
                        txtunSource.Text = strunreadPath;
                        // The result is not used here; the unpack still runs.
                        check_PathLengths();
                        // Expects the preview to have put at least one line in the list; a file
                        // marked invalid is copied unchanged into the output folder, and CopyTo
                        // fails if that name already exists.
                        if (lstunSource.Items[0].ToString().IndexOf(strInvalid) > 0)
                        {
                            inputfile.CopyTo(Path.Combine(strScriptedOut, inputfile.Name), false);
                        }
                        //start the unpack and give the output
                        disable_controls();
                        btnunPack.Text = strGo;
                        AlbumReader ar = new AlbumReader();
                        // The destination is strScriptedOut itself, not an artist/album subfolder,
                        // and no progress bars are passed.
                        ar.read_Album(strunreadPath, strScriptedOut, false, ref bAbort, bDeleteAlbum, null, btnunPack, lstunSource, null, true);
                        if (ar.bError)
                        {
                            lstunSource.Items.Add(strAlbumErrorLine1);
                            lstunSource.Items.Add(strAlbumErrorLine2);
                            log.WriteLine(strunreadPath + " this does not appear to be a valid MP3 album ");
                        }
                        btnunPack.Text = strGo;
                        enable_controls();
                        if (bDeleteAlbum && !bAbort && btnunPack.Text != strGo)
                        {
                            Clear_unPack();
                        }
                    }
                }
            }
            else
            {
                log.WriteLine("File does not exist: " + strScriptedIn);
            }
            log.Close();
            Environment.Exit(0);

        }

        /// <summary>
        /// Unpacks each album listed one per line in the -list file, into artist\album under the
        /// list's folder or under -output, logging next to the list.
        /// </summary>
        private void handle_ScriptedUnPack()
        {
            FileInfo listfile = new FileInfo(strList);
            string strTargetFolder = listfile.Directory.FullName;
            string strDate = DateTime.Now.ToString("dd-MM-yyyy_HH-mm");
            string strLogFileName = strTargetFolder + "\\Mp3AlbumMaker-" + strDate + ".log";

            StreamWriter log = null;
            try
            {
                // Proves the log can be written in the list's folder, replacing an existing log of
                // the same name.
                log = new StreamWriter(strLogFileName, false);
                log.Close();
            }
            catch (Exception)
            {
                MessageBox.Show(strFileAccessError, "File Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(123);
            }

            // get the number of lines in the file
            StreamReader srList = new StreamReader(strList);
            // Counts the final null read too, so a list of 3 lines gives 4; the loop below also
            // runs 4 times, so the progress bar reaches its maximum.
            int iCount = 0;
            string strFileFromCountlist = "";
            while (strFileFromCountlist != null)
            {
                strFileFromCountlist = srList.ReadLine();
                iCount++;
            }
            srList.Close();

            // read the file again ;-)
            strFileFromCountlist = "";
            srList = new StreamReader(strList);
            ScriptProgress spTotal = new ScriptProgress();
            spTotal.Show();
            spTotal.Progress = 0;
            spTotal.setMax(iCount);
            string strFileFromlist = "";
            while (strFileFromlist != null)
            {
                // The log is opened per line and closed at the end of each pass, so every line's
                // entry reaches disk before the next album starts.
                log = new StreamWriter(strLogFileName, true);
                strFileFromlist = srList.ReadLine();
                // The last pass reads null, which fails this test and logs an empty missing-file
                // line.
                if (File.Exists(strFileFromlist) )
                {
                    // is there an output folder set in the case of a -output switch it overrides the directory of the file
                    string lineOutputFolder = null;
                    // A valid -output folder replaces each album's own folder as the root.
                    if (bScriptedOut && strScriptedOut != "" && Directory.Exists(strScriptedOut))
                    {
                        lineOutputFolder = strScriptedOut;
                    }
                    else
                    {
                        listfile = new FileInfo(strFileFromlist);
                        lineOutputFolder = listfile.Directory.FullName;
                    }
                        //move to the unpack tab
                    tabControl2.SelectedTab = tabPage4;
                        //add this album to the source list
                        strunreadPath = strFileFromlist;
                        txtunSource.Text = strunreadPath;
                        check_PathLengths();

                        // An album marked invalid is logged, but the unpack below is still tried.
                        if (lstunSource.Items[0].ToString().IndexOf(strInvalid) > 0)
                        {
                            log.WriteLine(strunreadPath + " this does not appear to be a valid MP3 album ");
                        }

                        //start the unpack and give the output
                        string albartist = TrimStringFromString.TrimFrom(strunAutoArtist, strPrefix, false);
                        string strDestinationAutoOut = lineOutputFolder + "\\" + albartist + "\\" + strunAutoAlbum;
                        spTotal.FromLabel = "From: " + strunreadPath;
                        spTotal.ToLabel = "To: " + strDestinationAutoOut;
                        disable_controls();
                        btnunPack.Text = strGo;
                        AlbumReader ar = new AlbumReader();
                        // Track progress goes to pbTrack and file progress to the progress
                        // window's bar.
                        ar.read_Album(strunreadPath, strDestinationAutoOut, false, ref bAbort, bDeleteAlbum, pbTrack, btnunPack, lstunSource, spTotal.pb2, true);
                        if (ar.bError)
                        {
                            lstunSource.Items.Add(strAlbumErrorLine1);
                            lstunSource.Items.Add(strAlbumErrorLine2);
                            log.WriteLine(strunreadPath + " this does not appear to be a valid MP3 album ");
                        }
                        btnunPack.Text = strGo;
                        enable_controls();
                        if (bDeleteAlbum && !bAbort && btnunPack.Text != strGo)
                        {
                            Clear_unPack();
                        }
                }
                else
                {
                    log.WriteLine("File does not exist: " + strFileFromlist);
                }
                spTotal.Progress++;
                log.Close();
            }
            log.Close();
            Environment.Exit(0);
        }

        /// <summary>
        /// Packs each folder listed one per line in the -list file into its own album, logging
        /// missing folders next to the list.
        /// </summary>
        private void handle_ScriptedPack()
        {
            FileInfo listfile = new FileInfo(strList);
            string strTargetFolder = listfile.Directory.FullName;
            string strDate = DateTime.Now.ToString("dd-MM-yyyy_HH-mm");
            string strLogFileName = strTargetFolder + "\\Mp3AlbumMaker-" + strDate + ".log";
            //now check of the log can be written
            StreamWriter logfile = null;
            try
            {
                // Proves the log can be written, replacing an existing log of the same name; a
                // failure exits with code 123.
                logfile = new StreamWriter(strLogFileName, false);
                logfile.Close();
            }
            catch (Exception)
            {
                MessageBox.Show(strFileAccessError, "File Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(123);
            }
            logfile.Close();

            // get the number of lines in the file
            StreamReader srList = new StreamReader(strList);
            // Gives lines + 1, because the final null read is counted; the loop below makes the
            // same number of passes.
            int iCount = 0;
            string strFileFromCountlist = "";
            while (strFileFromCountlist != null)
            {
                strFileFromCountlist = srList.ReadLine();
                iCount++;
            }
            srList.Close();

            // read the file again ;-
            strFileFromCountlist = "";
            srList = new StreamReader(strList);
            ScriptProgress spTotal = new ScriptProgress();
            spTotal.Show();
            spTotal.Progress = 0;
            spTotal.setMax(iCount);
            string strFileFromlist = "";
            while (strFileFromlist != null)
            {
                logfile = new StreamWriter(strLogFileName, true);
                strFileFromlist = srList.ReadLine();
                // A null or missing folder is logged and skipped, but it still advances the
                // progress count.
                if (Directory.Exists(strFileFromlist))
                {
                    // is there an output folder set in the case of a -output switch it overrides the directory of the file
                    if (bScriptedOut && strScriptedOut != "" && Directory.Exists(strScriptedOut))
                    {
                        // This must run before add_file_to_list, because update_Auto reads
                        // txtAutoFolder when the first track arrives; with -artist each album goes
                        // into an artist subfolder.
                        bFixedOutputFolder = true;
                        txtAutoFolder.Text = strScriptedOut;
                    }

                    //add all the files in this folder to the list
                    string[] inputfile = Directory.GetFiles(strFileFromlist);
                    add_file_to_list(inputfile);
                    spTotal.FromLabel = "From: " + strFileFromlist;
                    // Read after the tracks are added, so it shows the automatic output name.
                    spTotal.ToLabel = "To: " + txtAutoOut.Text;
                    Start_Pack(spTotal.pb2);
                    // With a fixed folder, Clear_Pack keeps the folder text for the next list
                    // line.
                    Clear_Pack();
                }
                else
                {
                    logfile.WriteLine("Directoty does not exist: " + strFileFromlist);
                }
                spTotal.Progress++;
                logfile.Close();
            }
            logfile.Close();
            Environment.Exit(0);
        }

        /// <summary>
        /// Stores the value of one of the four value switches; any other name is ignored.
        /// </summary>
        private void parse_Switch(string[] strSplitSwitch)
        {
            switch (strSplitSwitch[0])
            {
                case strListSwitch:
                    bList = true;
                    strList = strSplitSwitch[1];
                    break;
                case strStyleSwitch:
                    bStyle = true;
                    strStyle = strSplitSwitch[1];
                    break;
                case strScriptedOutSwitch:
                    bScriptedOut = true;
                    strScriptedOut = strSplitSwitch[1];
                    break;
                case strScriptedInSwitch:
                    bScriptedIn = true;
                    strScriptedIn = strSplitSwitch[1];
                    break;
            }
        }

        /// <summary>
        /// Builds only a frame header plus tagpad zero bytes; the frame's text comes from
        /// tag_writer_text, and the two results must be written one after the other.
        /// </summary>
        private byte[] tag_writer(string strTagHead, string strTag, int tagpad)
        {
            chrTagBuffer = new char[strTag.Length];
            for (int i = 0; i < strTag.Length; i++)
            {
                chrTagBuffer[i] = strTag[i];
            }
            // ISO-8859-1, as the frame's encoding byte 0 declares.
            Encoding encoder = Encoding.GetEncoding("ISO-8859-1");
            // In ISO-8859-1 each character is one byte, so the count equals the string length.
            int howManyBytesTag = encoder.GetByteCount(strTag);
            int howManyBytesThis = howManyBytesTag + tagpad;
            // The pad bytes are left at 0; for a text frame that is the encoding byte.
            byteTagBuffer = new byte[TAG_LENGTH + tagpad];
            // Only characters up to 255 convert; a higher one makes Convert.ToByte throw.
            for (int i = 0; i < 4; i++)
            {
                byteTagBuffer[i] = Convert.ToByte(strTagHead[i]);
            }
            // With ANSI tags the size is the ANSI byte count plus one, whatever tagpad is.
            if (useASCIITags)
            {
                howManyBytesThis = Encoding.Default.GetByteCount(strTag) + 1;
            }
            // The size is split base 128 into bytes 6 and 7: album "Live" gives 4 + 1 = 5, so 0
            // and 5; sizes from 32768 up make Convert.ToByte throw.
            byteTagBuffer[6] = Convert.ToByte(howManyBytesThis / 128);
            byteTagBuffer[7] = Convert.ToByte(howManyBytesThis % 128);
            return byteTagBuffer;
        }

        /// <summary>
        /// Returns the text bytes with no terminator: ISO-8859-1, or the ANSI code page when
        /// useASCIITags is set. This must agree with the count tag_writer used for the same string.
        /// </summary>
        private byte[] tag_writer_text(string strTag)
        {
            Encoding encoder = Encoding.GetEncoding("ISO-8859-1");
            int howManyBytesThis = encoder.GetByteCount(strTag);
            if (useASCIITags)
            {
                howManyBytesThis = Encoding.Default.GetByteCount(strTag);
            }

            chrTagBuffer = new char[howManyBytesThis];
            for (int i = 0; i < strTag.Length; i++)
            {
                chrTagBuffer[i] = strTag[i];
            }
            // These are the bytes that follow the header from tag_writer in the album.
            byteTagBuffer = encoder.GetBytes(strTag);
            if (useASCIITags)
            {
                byteTagBuffer = Encoding.Default.GetBytes(strTag);
            }
            return byteTagBuffer;
        }

        /// <summary>
        /// Builds a complete WXXX frame in one buffer: a header, two zero pad bytes and the URL
        /// characters, one byte each.
        /// </summary>
        private byte[] tag_writer_URL(string strTagHead, string strTag)
        {
            byteTagBuffer = new byte[TAG_LENGTH + TAG_HTTP_PAD + strTag.Length];
            for (int i = 0; i < 4; i++)
            {
                byteTagBuffer[i] = Convert.ToByte(strTagHead[i]);
            }
            // For a 20-character URL the buffer is 32 bytes and the size is 22, written as 0 and
            // 22.
            int iByteSize = strTag.Length + TAG_HTTP_PAD;
            byteTagBuffer[6] = Convert.ToByte(iByteSize / 128);
            byteTagBuffer[7] = Convert.ToByte(iByteSize % 128);

            for (int i = 0; i < strTag.Length; i++)
            {
                byteTagBuffer[i + TAG_LENGTH + TAG_HTTP_PAD] = Convert.ToByte(strTag[i]);
            }
            return byteTagBuffer;
        }

        /// <summary>
        /// Splits intSize into four base-range digits, most significant first; 128 gives the 7-bit
        /// bytes the ID3v2 tag header needs, and 256 gives a plain big-endian number.
        /// </summary>
        private byte[] GetByteLengthFromInt(int intSize, int range)
        {
            byte[] byteChunk = new byte[4];
            int total = range * range * range;
            int group = range * range;
            int lump = range;
            // For 300 with range 128: j = 0, k = 0, l = 2 and m = 44, so the bytes are 0, 0, 2,
            // 44; a j above 255 makes Convert.ToByte throw.
            int j = intSize / total;
            intSize = intSize - (j * total);
            int k = intSize / group;
            intSize = intSize - (k * group);
            int l = intSize / lump;
            int m = intSize % lump;
            byteChunk[0] = Convert.ToByte(j);
            byteChunk[1] = Convert.ToByte(k);
            byteChunk[2] = Convert.ToByte(l);
            byteChunk[3] = Convert.ToByte(m);

            return byteChunk;
        }

        /// <summary>
        /// Builds a complete APIC frame from strAlbumCoverPack: a header, encoding byte 0, the MIME
        /// type, three zero bytes and then the picture bytes.
        /// </summary>
        private byte[] tag_writer_Image()
        {
            FileInfo imageFileInfo = new FileInfo(strAlbumCoverPack);
            string ext = imageFileInfo.Extension;
            string type = TAG_IMAGE_TYPE_JPG;
            // ".jpg" and ".jpeg" contain "jp" and are tagged as JPEG; any other extension is
            // tagged as PNG.
            if (ext.ToLower().IndexOf("jp") == -1)
            {
                type = TAG_IMAGE_TYPE_PNG;
            }
            // Convert.ToInt32 throws for pictures of 2 GB or more.
            int imageLength = Convert.ToInt32(imageFileInfo.Length);
            byteTagBuffer = new byte[TAG_LENGTH + TAG_IMAGE_HEAD_PAD + type.Length + TAG_IMAGE_TYPE_PAD + imageLength];
            for (int i = 0; i < 4; i++)
            {
                byteTagBuffer[i] = Convert.ToByte(TAG_IMAGE[i]);
            }
            // The size excludes the 10-byte header: a 1000-byte JPEG gives 1 + 10 + 3 + 1000 =
            // 1014, written as 0, 0, 3, 246.
            int iByteSize = TAG_IMAGE_HEAD_PAD + type.Length + TAG_IMAGE_TYPE_PAD + imageLength;
            byte[] byteChunk = GetByteLengthFromInt(iByteSize, 256);
            byteTagBuffer[4] = byteChunk[0];
            byteTagBuffer[5] = byteChunk[1];
            byteTagBuffer[6] = byteChunk[2];
            byteTagBuffer[7] = byteChunk[3];
            for (int i = 0; i < type.Length; i++)
            {
                byteTagBuffer[i + TAG_LENGTH + TAG_IMAGE_HEAD_PAD] = Convert.ToByte(type[i]);
            }
            // file_Join calls this method twice, once to measure and once to write, so the picture
            // is read twice per pack.
            FileStream imageFile = new FileStream(strAlbumCoverPack, FileMode.Open, FileAccess.Read);
            BinaryReader binReader = new BinaryReader(imageFile);
            byte[] bBuffer = binReader.ReadBytes(imageLength);
            for (int i = 0; i < imageLength; i++)
            {
                byteTagBuffer[i + TAG_LENGTH + TAG_IMAGE_HEAD_PAD + type.Length + TAG_IMAGE_TYPE_PAD] = bBuffer[i];
            }
            imageFile.Close();
            return byteTagBuffer;
        }

		/// <summary>
		/// Writes the album to writeFile: tag, marker bytes, blank frames, count, track table and
		/// then each track's bytes, updating the progress bars on the way.
		/// </summary>
		private void file_Join(string writeFile, ProgressBar pbFiles)
		{
			if (pbTotal != null)
			{
				pbTotal.Value = 0;
			}
            double dTotal = 0;
            double dDone = 0;
			// The album total comes from the sizes stored in the rows, and the per-track progress
			// from the real stream lengths.
			foreach (Album.TracksRow tr in this.albSourceTracks.Tracks)
			{
				dTotal += tr.TrackLength;
			}

			int iByteChunk = Form1.iByteChunk;
			// FileMode.Create empties an existing file of the same name.
			FileStream fs = new FileStream(writeFile, FileMode.Create, FileAccess.Write);
			BinaryWriter bw = new BinaryWriter(fs);
            // A failure below, such as a track that was moved or deleted, ends the pack as Abort
            // does: the partial album is closed and deleted and the window is given back.
            try
            {

            // ID3 tag header: "ID3", major version 3, revision 0, flags 0, then four size bytes.
            byteFileBuffer = new byte[TAG_LENGTH];
            byteFileBuffer[0] = (byte)'I';		// Start ID3 tag at byte 0
            byteFileBuffer[1] = (byte)'D';
            byteFileBuffer[2] = (byte)'3';
            byteFileBuffer[3] = 3;	// Version
            byteFileBuffer[4] = 0;	// Subversion
            int iImageSize = 0;
            // The picture frame is built here only to learn its length for the tag size.
            if (strAlbumCoverPack != null && !strAlbumCoverPack.Equals(string.Empty))
            {
                byte[] bImage = tag_writer_Image();
                iImageSize = bImage.Length;
            }
            int iByteSize = 0;
            // The tag size must equal the frames written below, in the same order; the title frame
            // and the album frame both carry strAutoAlbum.
            iByteSize += tag_writer(TAG_TITLE, strAutoAlbum, TAG_TITLE_PAD).Length + tag_writer_text(strAutoAlbum).Length;
            iByteSize += tag_writer(TAG_ALBUM, strAutoAlbum, TAG_ALBUM_PAD).Length + tag_writer_text(strAutoAlbum).Length;
            iByteSize += tag_writer(TAG_ARTIST, strAutoArtist, TAG_ARTIST_PAD).Length + tag_writer_text(strAutoArtist).Length;
            iByteSize += tag_writer(TAG_HTTP, strURL, TAG_HTTP_PAD).Length + tag_writer_text(strURL).Length;
            iByteSize += iImageSize;
            // The size excludes the 10-byte tag header and uses 7 bits per byte; for example, 300
            // bytes of frames give 0, 0, 2, 44.
            byte[] byteTagSize = GetByteLengthFromInt(iByteSize, 128);
            byteFileBuffer[6] = byteTagSize[0];
            byteFileBuffer[7] = byteTagSize[1];
            byteFileBuffer[8] = byteTagSize[2];
            byteFileBuffer[9] = byteTagSize[3];
            bw.Write(byteFileBuffer);

            byteFileBuffer = null;
            // Each frame is a header from tag_writer followed at once by its text from
            // tag_writer_text.
            byteFileBuffer = tag_writer(TAG_TITLE, strAutoAlbum, TAG_TITLE_PAD);
            bw.Write(byteFileBuffer);
            byteFileBuffer = tag_writer_text(strAutoAlbum);
            bw.Write(byteFileBuffer);
            byteTagBuffer = null;
            chrTagBuffer = null;

            byteFileBuffer = tag_writer(TAG_ALBUM, strAutoAlbum, TAG_ALBUM_PAD);
            bw.Write(byteFileBuffer);
            byteFileBuffer = tag_writer_text(strAutoAlbum);
            bw.Write(byteFileBuffer);
            byteTagBuffer = null;
            chrTagBuffer = null;

            byteFileBuffer = tag_writer(TAG_ARTIST, strAutoArtist, TAG_ARTIST_PAD);
            bw.Write(byteFileBuffer);
            byteFileBuffer = tag_writer_text(strAutoArtist);
            bw.Write(byteFileBuffer);
            byteTagBuffer = null;
            chrTagBuffer = null;

            byteFileBuffer = tag_writer(TAG_HTTP, strURL, TAG_HTTP_PAD);
            bw.Write(byteFileBuffer);
            byteFileBuffer = tag_writer_text(strURL);
            bw.Write(byteFileBuffer);
            byteTagBuffer = null;

            if (iImageSize > 0)
            {
                byteFileBuffer = tag_writer_Image();
                bw.Write(byteFileBuffer);
            }
        
            // These five bytes follow the frames but are not counted in the tag size, so they are
            // the first bytes after the tag.
            byteFileBuffer = new byte[5];
            byteFileBuffer[0] = 255;		// Flag junk
            byteFileBuffer[1] = 0;		// Flag junk
            byteFileBuffer[2] = 255;		// Flag junk
            byteFileBuffer[3] = 0;		// Flag junk
            byteFileBuffer[4] = 255;		// Flag junk
            bw.Write(byteFileBuffer);
            byteFileBuffer = null;

			// Write ABLW junk to allow winamp to read the file.
            if (byteBlankFrame == null)
            {
                // The catch below turns this into a "Pack Error" message and deletes the partial
                // album.
                throw new InvalidDataException("The first track has no MP3 frame header that can be read.");
            }
			// The block is ten slots the size of the blank frame; for a 418-byte frame that is
			// 4180 bytes.
			int iLengthBlank = iBlankRepeat * byteBlankFrame.Length;
			int iByteCounter = 0;
			byteFileBuffer = new byte[iLengthBlank];

            // byteBlankFrame is set only by update_Auto from the first track's header. It is null
            // before that, or when that header can't be read, and the pack then stops above.
            // Without a VBR frame this block holds ten copies of the blank frame. With one, it
            // holds the VBR frame, which is as long as a blank frame, followed by nine blank frames.
            if (byteVBRBlankFrame == null)
            {
                for (int j = 0; j < iBlankRepeat; j++)
                {
                    for (int i = 0; i < byteBlankFrame.Length; i++)
                    {
                        byteFileBuffer[iByteCounter] = byteBlankFrame[i];
                        iByteCounter++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < byteVBRBlankFrame.Length; i++)
                {
                    byteFileBuffer[iByteCounter] = byteVBRBlankFrame[i];
                    iByteCounter++;
                }
                for (int j = 1; j < iBlankRepeat; j++)
                {
                    for (int i = 0; i < byteBlankFrame.Length; i++)
                    {
                        byteFileBuffer[iByteCounter] = byteBlankFrame[i];
                        iByteCounter++;
                    }
                }
            }

            bw.Write(byteFileBuffer);
			byteFileBuffer = null;

			// The track count is written as ASCII digits from the left, padded with spaces to 12
			// bytes; 7 tracks give "7" and eleven spaces.
			byteFileBuffer = new byte[iFileCount];
			for (int i = 0; i < byteFileBuffer.Length; i++)
			{
				byteFileBuffer[i] = (byte)' ';
			}
			string strCount = albSourceTracks.Tracks.Count.ToString();
			for (int i = 0; i < strCount.Length; i++)
			{
				byteFileBuffer[i] = Convert.ToByte(strCount[i]);
			}
			bw.Write(byteFileBuffer);
			byteFileBuffer = null;
            
			// Write file length table, first set up the length of each file
			double dOffset = Convert.ToDouble(iFileCount + (albSourceTracks.Tracks.Count * iFileNameSpace)) / 10000;
			double[] fileSizes = new double[albSourceTracks.Tracks.Count];
			int i2;
			for (i2 = 0; i2 < albSourceTracks.Tracks.Count; i2++)
			{
				string albumFile = albSourceTracks.Tracks[i2].TrackFullName;
				byteFileBuffer = new byte[iFileNameSpace];
				chrFileBuffer = new char[iFileNameSpace];
				for (int i = 0; i < byteFileBuffer.Length; i++)
				{
					byteFileBuffer[i] = (byte)' ';
					chrFileBuffer[i] = ' ';
				}
				FileInfo fi = new FileInfo(albumFile);

				// Example with two tracks of 30000 and 50000 bytes: the start offset is (12 +
				// 1002) / 10000 = 0.1014, entry 0 reads 3[][]0.1014[][]a.mp3, and entry 1 reads
				// 5[][]3.1014[][]b.mp3.
				fileSizes[i2] = Convert.ToDouble(fi.Length) / 10000;
				if (i2 != 0)
				{
					dOffset = dOffset + fileSizes[i2 - 1];
				}
                // en-US formatting makes the decimal separator a point, whatever the user's
                // culture.
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
				string strInput = fileSizes[i2].ToString(nfi) + "[][]" + dOffset.ToString(nfi) + "[][]" + fi.Name;

				// Text longer than the 501-character entry overruns the buffer; the outer catch
				// then ends the pack.
				for (int j = 0; j < strInput.Length; j++)
				{
					chrFileBuffer[j] = strInput[j];
				}
				// The offsets count 501 bytes per entry, so the entry is written as its first 501
				// bytes of UTF-8: the text, then the space padding.
				bw.Write(Encoding.UTF8.GetBytes(chrFileBuffer), 0, iFileNameSpace);
				byteFileBuffer = null;
				fi = null;
			}

			// Tracks are copied in table order, the same order as in the table entries above.
			for (i2 = 0; i2 < this.albSourceTracks.Tracks.Count; i2++)
			{
				iByteChunk = Form1.iByteChunk;
				string albumFile = this.albSourceTracks.Tracks[i2].TrackFullName;
				// Selecting the row being copied shows the current track in the list.
				if (this.listBoxSourceTracks.Items.Count > 0)
				{
					this.listBoxSourceTracks.SelectedIndex = i2;
				}
				FileStream fsRead = new FileStream(albumFile, FileMode.Open, FileAccess.Read);
				BinaryReader binReader = new BinaryReader(fsRead);
				int iByteRead = 0;
				this.pbTrack.Value = 0;
				if (pbFiles != null)
				{
					pbFiles.Value = 0;
				}
				// Convert.ToInt32 throws for tracks of 2 GB or more; the outer catch ends the
				// pack.
				int iByteLength = Convert.ToInt32(fsRead.Length);
                dDone += iByteLength;
				int iBytesLeft = iByteLength;
				while (iBytesLeft != 0)
				{
					// Closes and deletes the partial album; bAbort stays set, so each later
					// track's loop also stops at once.
					if (this.bAbort == true)
					{
						fs.Close();
						File.Delete(writeFile);
						break;
					}
					// The last chunk is cut to what is left: 150000 bytes are copied as 65335,
					// 65335 and 19330.
					if (iByteChunk > iBytesLeft)
					{
						iByteChunk = iBytesLeft;
					}
					byteFileBuffer = binReader.ReadBytes(iByteChunk);
					try
					{
						// A failed write leaves the remaining count unchanged, so the next pass
						// reaches the abort check.
						bw.Write(byteFileBuffer);
						iByteRead = iByteRead + iByteChunk;
						iBytesLeft = iByteLength - iByteRead;
						Double dPercent = (Convert.ToDouble(iByteRead) / Convert.ToDouble(iByteLength)) * 100;
						pbTrack.Value = Convert.ToInt32(dPercent);
						if (pbFiles != null)
						{
							pbFiles.Value = Convert.ToInt32(dPercent);
						}
                        // Work runs on the UI thread; pumping messages here lets the Abort click
                        // reach Start_Pack and set bAbort.
                        System.Windows.Forms.Application.DoEvents();
					}
					catch (System.IO.IOException)
					{
						MessageBox.Show(this, "disk write error, check you have enough disk space and" +
							" access to the specified disk", "Disk Write Error", MessageBoxButtons.OK,
							MessageBoxIcon.Error);
						// Stops the copy at the abort check of the next pass.
						this.bAbort = true;
					}
				}
                Double dAlbPct = (dDone / dTotal) * 100;
                if (pbTotal != null)
                {
                    pbTotal.Value = (int)dAlbPct;
                }
				fsRead.Close();
				binReader.Close();
				fsRead = null;
				binReader = null;
			}
			}
            catch (Exception ePack)
            {
                // Any failure, including a missing track or a missing blank frame, deletes the
                // partial album and marks the run as aborted.
                MessageBox.Show(this, "Unable to pack the album:\n" + ePack.Message, "Pack Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fs.Close();
                File.Delete(writeFile);
                this.bAbort = true;
            }
			bw.Close();
			fs.Close();
			bw = null;
			fs = null;

			// Sources are deleted only after a run that was not aborted; each failed delete is
			// reported, and the list is emptied afterwards.
			if (this.bDeleteSource && !this.bAbort)
			{
				for (int i2 = 0; i2 < this.albSourceTracks.Tracks.Count; i2++)
				{
					string albumFile = this.albSourceTracks.Tracks[i2].TrackFullName;
					try
					{
						File.Delete(albumFile);
					}
					catch (Exception)
					{
						MessageBox.Show(this, "Unable to delete:\n" + this.albSourceTracks.Tracks[i2].TrackName,
							"File Delete Error");
					}
				}
				this.albSourceTracks.Clear();
			}
			// Puts the button back to Go and re-enables the controls, whatever the outcome.
			this.btnPack.Text = strGo;
			this.pbTrack.Value = 0;
			if (pbFiles != null)
			{
				pbFiles.Value = 0;
			}
			enable_controls();
		}

		private void btnPack_Click(object sender, System.EventArgs e)
		{
			Start_Pack(null);
		}

		/// <summary>
		/// Starts a pack to strwritePath, or asks a running pack to stop if the button currently
		/// reads Abort Copy.
		/// </summary>
		private void Start_Pack(System.Windows.Forms.ProgressBar pbFiles)
		{
            bool bOutputFileInSourceList = false;
            // The output path is compared to each track case-insensitively; a match blocks the
            // pack, with a message.
            for (int i = 0; i < this.albSourceTracks.Tracks.Count; i++)
            {
                string albumFile = this.albSourceTracks.Tracks[i].TrackFullName;
                if (strwritePath != null && albumFile.ToLower() == strwritePath.ToLower())
                {
                    bOutputFileInSourceList = true;
                    MessageBox.Show("You have a file in the list which is the same as the output file\n\tplease remove it from the list");
                }
            }
			// With no tracks, no target, or a clash, the method returns without any message except
			// the clash warning.
			if (this.albSourceTracks.Tracks.Count != 0 && strwritePath != null && bOutputFileInSourceList == false)
			{
                string abortCopy = "Abort Copy";
                // A click while a pack runs arrives through DoEvents inside file_Join and only
                // sets bAbort.
                if (btnPack.Text == abortCopy)
                {
                    bAbort = true;
                }
                else
                {
                    bool bErrorFile = false;
                    try
                    {
                        // Creating the target proves the path is legal and writable; it also
                        // truncates an existing file.
                        FileStream fsWritable = new FileStream(strwritePath, FileMode.Create, FileAccess.Write);
                        fsWritable.Close();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(null, "Unable to create path:\n" + strwritePath + "\nplease enter a legal path that is not read-only and try again", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bErrorFile = true;
                    }
                    check_DiskSpace();

                    if (!bErrorFile)
                    {
                        bAbort = false;
                        btnPack.Text = abortCopy;
                        // btnPack is left enabled so that it can serve as the Abort button.
                        disable_controls();
                        this.btnPack.Refresh();
                        file_Join(strwritePath, pbFiles);
                    
                    }
                }
			}
		}

        private void check_DiskSpace()
        {
        }		

		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			source_Open();
		}

		/// <summary>
		/// Adds the chosen MP3 files to the track list.
		/// </summary>
		private void source_Open()
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.Filter = "MP3 Files (*.mp3)|*.mp3";
			openFileDialog1.Multiselect = true;
            if (strCurrentSourceFolder != "")
            {
                openFileDialog1.InitialDirectory = strCurrentSourceFolder;
            }
			openFileDialog1.ShowDialog();
			string[] strSourceFile = openFileDialog1.FileNames;
			// Sorted by full path, so the tracks are added in alphabetical order; a cancelled
			// dialog gives no names and adds nothing.
			Array.Sort(strSourceFile);
			add_file_to_list(strSourceFile);
		}

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            source_OpenFolder();
        }

        /// <summary>
        /// Adds the top-level files of a chosen folder, in the order Directory.GetFiles returns
        /// them; add_file_to_list keeps only .mp3 files.
        /// </summary>
        private void source_OpenFolder()
        {
            FolderBrowser fb = new FolderBrowser(strCurrentSourceFolder);
            strCurrentSourceFolder = fb.GetFolder();
            if (fb.GotFolder())
            {
                string[] files = Directory.GetFiles(strCurrentSourceFolder);
                add_file_to_list(files);
            }
        }

        private void btnDest_Click(object sender, System.EventArgs e)
		{
			dest_Open();
		}

		/// <summary>
		/// Asks for a manual album file name; the target is cleared first, so a cancelled dialog
		/// leaves no target.
		/// </summary>
		private void dest_Open()
		{
			strwritePath = null;
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();

			saveFileDialog1.Filter = "MP3 Files (*.mp3)|*.mp3";
            if (strCurrentDestination != "")
            {
                saveFileDialog1.InitialDirectory = strCurrentDestination;
            }
			saveFileDialog1.ShowDialog();
			if (saveFileDialog1.FileName != "")
			{
				strwritePath = saveFileDialog1.FileName;
				txtDest.Text = strwritePath;
			}
		}

		/// <summary>
		/// Sets the button texts, the version label, the tooltips and the first layout.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			btnPack.Text = strGo;
            btnunPack.Text = strGo;
            this.Text = ".:MP3 Album Maker by TaltaLor";
            lblBitrate.Text = "";
            lblVersion.Text = strVersion;
			toolTip1.SetToolTip(this.btnOpen, "add a file or a selection of files to the list");
			toolTip1.SetToolTip(this.btnOpenFolder, "add a whole folder of files to the list");
			toolTip1.SetToolTip(this.btnSetFolder, "set the destination folder for the new album");
			toolTip1.SetToolTip(this.btnPack, "start the packing process");
			toolTip1.SetToolTip(this.chkAuto, "the destination file name and location will be built for" +
				"\nfrom the first track Artists and the Parent Folder");
			toolTip1.SetToolTip(this.chkMan, "the destination file name and location will be preset by you");
			toolTip1.SetToolTip(this.chkFixDestFolder, "check this if you want the destination folder to remain the " +
				"same after pressing Clear");
			toolTip1.SetToolTip(this.urlHome, "go to the TaltaLor homepage");
			toolTip1.SetToolTip(this.txtAutoFolder, "destination folder");
			toolTip1.SetToolTip(this.txtunAutoFolder, "destination folder" +
				"\nthis remains the same until you click Clear");
			toolTip1.SetToolTip(this.urlPayPal, "MP3 Album Maker is freeware" +
				"\nif you wish you can make a donation using PayPal");
			toolTip1.SetToolTip(this.txtAutoArtist, "this will be the prefix to the album");
			toolTip1.SetToolTip(this.txtAutoAlbum, "this will added to the album name");
			toolTip1.SetToolTip(this.txtAutoSuffix, "this is used to identify the album package - better to leave to the "+
				"default");
			toolTip1.SetToolTip(this.listBoxSourceTracks, "drag and drop your MP3's here, or whole folders" +
				"\nyou can remove items by selecting them and pressing Backspace");
			toolTip1.SetToolTip(this.btnunSource, "open an album you want to check or unpack");
			toolTip1.SetToolTip(this.lstunSource, "drag your album here");
			toolTip1.SetToolTip(this.btnunSetFolder, "set the destination folder or" +
				"\nuse the automatically generated one");
			toolTip1.SetToolTip(this.btnPack, "start packing this album");
            toolTip1.SetToolTip(this.btnunPack, "start unpacking this album");
			toolTip1.SetToolTip(this.btnClear, "clear this form ready for the next album");
			toolTip1.SetToolTip(this.btnunClear, "clear this form" +
				"\nonly needed if you want to change the destination folder");
			toolTip1.SetToolTip(this.cboFilters, "change the filter to suit different albums:" +
				"\n\n" + "'default' = MP3AlbumMaker Version 3.x onwards\n" +
				"'TaltaLorv2' = MP3AlbumMaker Version 2.x onwards\n" +
				"'TaltaLorv1' = MP3AlbumMaker Version 1.05 and below\n" +
				"'ALBW' = standard wrapped ALBW albums\n" +
				"'winamp1' = ALBW albums with tags edited by winamp 1st attempt1\n" +
				"'winamp2' = ALBW albums with tags edited by winamp 1st attempt2\n"
				);
			toolTip1.SetToolTip(this.txtunAutoAlbum, "a subfolder will be created with this title");
			toolTip1.SetToolTip(this.btnSetFolder, "set the destination folder for the new album");
            Resize_Form();
		}

		/// <summary>
		/// Repaints the track progress bar once a second.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			this.pbTrack.Refresh();
		}

		private void listBoxSourceTracks_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Dropped files and folders are sorted by path before they are added.
			string[] strSourceFile = (string[])e.Data.GetData(DataFormats.FileDrop);
			Array.Sort(strSourceFile);
			add_file_to_list(strSourceFile);
		}

		/// <summary>
		/// Adds each .mp3 file, or each top-level .mp3 in a folder, as a row, then runs
		/// update_Auto, which acts only while the table holds exactly one row.
		/// </summary>
		private void add_file_to_list(string[] arrlist)
		{
			foreach (string s in arrlist)
			{
				string[] datalist = null;
				if (File.Exists(s))
				{
					datalist = new string[] { s };
				}
				if (Directory.Exists(s))
				{
					datalist = Directory.GetFiles(s);
				}
				if (datalist != null)
				{
					foreach (string foundfiles in datalist)
					{
						FileInfo trackFile = new FileInfo(foundfiles);
						// The extension is matched case-insensitively, so ".MP3" files are
						// accepted.
						if (trackFile.Exists && trackFile.Extension.ToLower() == strFileType)
						{
							Album.TracksRow tr = albSourceTracks.Tracks.NewTracksRow();

							tr.TrackName = trackFile.Name;
							tr.TrackFullName = trackFile.FullName;
							// The stored length is the size at the time of adding; file_Join sums
							// it for the album progress.
							tr.TrackLength = trackFile.Length;
							try
							{
								// A row the table refuses is skipped without a message.
								albSourceTracks.Tracks.AddTracksRow(tr);
							}
							catch{}
							update_Auto();
						}
					}
				}
			}
		}

		private void listBoxSourceTracks_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Auto and manual naming are mutually exclusive: checking one unchecks the other and takes
		/// the target from that mode.
		/// </summary>
		private void chkAuto_Click(object sender, System.EventArgs e)
		{
			if (this.chkAuto.Checked)
			{
				this.chkMan.Checked = false;
				strwritePath = this.strAutoOut;
				enable_auto();
			}
			else
			{
				this.chkMan.Checked = true;
				strwritePath = this.txtDest.Text;
				disable_auto();
			}
		}

		private void chkMan_Click(object sender, System.EventArgs e)
		{
			if (this.chkMan.Checked)
			{
				this.chkAuto.Checked = false;
				strwritePath = this.txtDest.Text;
				disable_auto();
			}
			else
			{
				this.chkAuto.Checked = true;
				strwritePath = this.strAutoOut;
				enable_auto();
			}
		}

		/// <summary>
		/// Manual mode: the folder, prefix and suffix inputs are disabled, and the destination file
		/// input is enabled.
		/// </summary>
		private void disable_auto()
		{
			this.btnSetFolder.Enabled = false;
            txtAutoPrefix.Enabled = false;
			this.txtAutoSuffix.Enabled = false;
			this.btnDest.Enabled = true;
			this.txtDest.Enabled = true;
		}

		private void enable_auto()
		{
			this.btnSetFolder.Enabled = true;
            txtAutoPrefix.Enabled = true; 
            this.txtAutoSuffix.Enabled = true;
			this.btnDest.Enabled = false;
			this.txtDest.Enabled = false;
		}

		/// <summary>
		/// While idle, a selection change reruns update_Auto, which does nothing unless exactly one
		/// track is listed.
		/// </summary>
		private void listBoxSourceTracks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.btnPack.Text == strGo)
			{
				update_Auto();
			}
		}

		/// <summary>
		/// Uses the single first track to set the bitrate label, the blank frames, the folder, the
		/// album, the artist and the automatic output name.
		/// </summary>
		private void update_Auto()
		{
			if (albSourceTracks.Tracks.Count == 1)
			{
				string albumFile = albSourceTracks.Tracks[0].TrackFullName;

				FileInfo oFileInfo = new FileInfo(albumFile);
				this.strCurrentSourceFolder = oFileInfo.DirectoryName;
				// Cleared before the read, so a header that can't be read leaves it null and
				// file_Join refuses to pack.
				byteBlankFrame = null; 

				MP3Header mp3header = new MP3Header();
				bool bHDR = mp3header.ReadMP3Information(albumFile);
				if (bHDR)
				{
					this.dCurrentBitrate = mp3header.intBitRate;
                    if (mp3header.hasVBR)
                    {
                        lblBitrate.Text = strBitrateLabel + " VBR";
                    }
                    else
                    {
                        this.lblBitrate.Text = strBitrateLabel + " " + this.dCurrentBitrate.ToString();
                    }
					this.byteBlankFrame = mp3header.bBlankFrame;
                    this.byteVBRBlankFrame = mp3header.bVBRFrame;
				}
				// The album name is the last segment of the track's folder; clean_folder drops a
				// trailing backslash, as in a drive root.
				strAutoFolder = Convert.ToString(Directory.GetParent(albumFile));
				strAutoFolder = clean_folder(strAutoFolder);

				string[] arrPath = strAutoFolder.Split('\\', Path.DirectorySeparatorChar);
				this.strAutoAlbum = arrPath[arrPath.Length - 1];

				string[] strTrack = albumFile.Split('\\', Path.DirectorySeparatorChar);
				// The artist is the file name up to the delimiter found by Delimiter.GetDelimiter;
				// for example, "Band - Intro.mp3" gives "Band" if the delimiter is " - ".
				this.strAutoArtist = strTrack[strTrack.Length - 1].Trim();
				
		            string strMyDelimiter = Delimiter.GetDelimiter(strAutoArtist);
			    
			    Regex regexp = new Regex(strMyDelimiter);
			    string[] words = regexp.Split(strAutoArtist);
			    strAutoArtist = words[0].Trim ();

				// A leading track number such as "01" or "1" is taken as a compilation.
				if (strAutoArtist == "01" | strAutoArtist == "1")
				{
					this.strAutoArtist = "Various Artists";
				}
				// A name that never split keeps its extension, so ".mp3" is removed here, turning
				// "Intro.mp3" into "Intro".
				if (strAutoArtist.Length > strFileType.Length)
				{
					if (strAutoArtist.Substring(strAutoArtist.Length - strFileType.Length, strFileType.Length).ToLower() == strFileType)
					{
						this.strAutoArtist = strAutoArtist.Substring(0, strAutoArtist.Length - strFileType.Length);
					}
				}

				// A fixed folder replaces the track's folder; with bUseArtistFolderName, an artist
				// subfolder is added and created at once.
				if (bFixedOutputFolder)
				{
                    if (!bUseArtistFolderName)
                    {
                        strAutoFolder = this.txtAutoFolder.Text;
                    }
                    else
                    {
                        strAutoFolder = Path.Combine(txtAutoFolder.Text, strAutoArtist);
                        if (!Directory.Exists(strAutoFolder))
                        {
                            Directory.CreateDirectory(strAutoFolder);
                        }
                    }
				}
				else
				{
					txtAutoFolder.Text = strAutoFolder;
				}

				this.txtAutoArtist.Text = strAutoArtist;
				this.txtAutoAlbum.Text = strAutoAlbum;
                if (!bFixedOutputFolder)
                {
                    this.txtAutoFolder.Text = strAutoFolder;
                }
				// The suffix is taken from its box, so a suffix edited before the first track is
				// used.
				strAutoSuffix = this.txtAutoSuffix.Text;
                string strDelimiter = " - ";
                // With folder D:\Music\Live, prefix "(audio) " and suffix "_x", this gives
                // D:\Music\Live\(audio) Band - Live_x.mp3.
                strAutoOut = strAutoFolder + "\\" + strAutoPrefix + strAutoArtist + strDelimiter + strAutoAlbum + strAutoSuffix + strFileType;
				this.txtAutoOut.Text = strAutoOut;
				// In manual mode the name is shown but does not replace the target.
				if (this.chkAuto.Checked)
				{
					strwritePath = strAutoOut;
				}
			}

		}

		/// <summary>
		/// Picks the pack output folder and shows it; text_Updates rebuilds the name once tracks
		/// are listed.
		/// </summary>
		private void btnSetFolder_Click(object sender, System.EventArgs e)
		{
			FolderBrowser f = new FolderBrowser(strCurrentDestination);
			strAutoFolder = f.GetFolder();
            strCurrentDestination = strAutoFolder;
			if (f.GotFolder())
			{
				strAutoFolder = clean_folder(strAutoFolder);
				this.txtAutoFolder.Text = strAutoFolder;
			}
		}

		/// <summary>
		/// Removes one trailing backslash; the string must not be empty, or Substring throws.
		/// </summary>
		private string clean_folder(string strFolder)
		{
			if (strFolder.Substring(strFolder.Length - 1, 1) == "\\")
			{
				strFolder = strFolder.Substring(0, strFolder.Length - 1);
			}
			return strFolder;
		}

		/// <summary>
		/// The unpack folder dialog starts from the last unpack choice, or from the pack
		/// destination.
		/// </summary>
		private void btnunSetFolder_Click(object sender, System.EventArgs e)
		{
            if (strunCurrentDestination == "")
            {
                strunCurrentDestination = strCurrentDestination;
            }
			FolderBrowser f = new FolderBrowser(strunCurrentDestination);
			strunAutoFolder = f.GetFolder();
            strunCurrentDestination = strunAutoFolder;
			if (f.GotFolder())
			{
				strunAutoFolder = clean_folder(strunAutoFolder);
				txtunAutoFolder.Text = strunAutoFolder;
			}
		}

		private void btnunPack_Click(object sender, System.EventArgs e)
		{
			UnPack();
		}

		/// <summary>
		/// Unpacks the opened album to strunAutoOut, or asks a running unpack to stop; it returns
		/// false only when the path check fails.
		/// </summary>
		private bool UnPack()
		{
            if (!check_PathLengths())
            {
                return false;
            }
			// An empty album name only shows a warning, because the output path needs it.
			if (this.strunreadPath != null && this.strunAutoAlbum != "")
			{
                string abortCopy = "Abort Copy";
                if (btnunPack.Text == abortCopy)
                {
                    bAbort = true;
                }
                else
                {
                    bAbort = false;
                    btnunPack.Text = abortCopy;
                    disable_controls();
                    this.btnunPack.Refresh();
                    disable_controls();
                    AlbumReader ar = new AlbumReader();
                    // Runs to the end on the UI thread; the button stays live so that a second
                    // click can set bAbort.
                    ar.read_Album(strunreadPath, strunAutoOut, false, ref bAbort, bDeleteAlbum, pbTotal, btnunPack, lstunSource, pbTrack, bExtractExtras);
                    if (ar.bError)
                    {
                        lstunSource.Items.Add(strAlbumErrorLine1);
                        lstunSource.Items.Add(strAlbumErrorLine2);
                    }
                    btnunPack.Text = strGo;
                    enable_controls();
                }
			}
			else if (this.strunreadPath != null && this.strunAutoAlbum == "")
			{
				MessageBox.Show(this, "please enter a name for the album", "Album Name Error",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
            return true;
		}
		/// <summary>
		/// Returns false, after a message, if any selected track's output path would be longer than
		/// 259 characters; a 265-character path asks for 6 fewer.
		/// </summary>
		private bool check_PathLengths()
		{
			// loop through the selected tracks and test the length of the final track path
			// if too long cancel the pack - Could override but will cause problems with winamp!
			// Only need to check tracks that have gernated a new file
			string strCheckNewfilePath = "";
			for (int p = 0; p < this.lstunSource.SelectedIndices.Count; p++)
			{
				strCheckNewfilePath = strunAutoOut + "\\" + this.lstunSource.Items[this.lstunSource.SelectedIndices[p]].ToString();
				if (strCheckNewfilePath.Length > 259)
				{
					MessageBox.Show(this, "the file path\n\n" + strCheckNewfilePath + "\n\nspecified is too long you need to change the destination folder" +
						"\nor the album name and reduce the full path length by " + Convert.ToString(strCheckNewfilePath.Length - 259) + " characters",
						"Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}

            return true;
		}

		private void btnunSource_Click(object sender, System.EventArgs e)
		{
            open_unSource();
        }

        /// <summary>
        /// Opens an album for unpacking and remembers its folder for the next dialog.
        /// </summary>
        private bool  open_unSource()
        {
            // Cleared first, so a cancelled dialog leaves no album open.
            strunreadPath = null;
            OpenFileDialog openALBFileDialog1 = new OpenFileDialog();

            openALBFileDialog1.Filter = "MP3 Files (*.mp3)|*.mp3";
            if (strCurrentDestination != "")
            {
                openALBFileDialog1.InitialDirectory = strCurrentDestination;
            }
            openALBFileDialog1.ShowDialog();
            Add_UnSource_File(openALBFileDialog1.FileName);
            if (strunreadPath != null)
            {
                FileInfo fi = new FileInfo(this.strunreadPath);
                strCurrentDestination = fi.DirectoryName;
            }

            return true;
		}
		
		/// <summary>
		/// Takes the path only if it is an existing .mp3; setting the text then starts the preview.
		/// </summary>
		private void Add_UnSource_File (string strunPath)
		{
			if (File.Exists(strunPath))
			{
				FileInfo fiMP3 = new FileInfo(strunPath);
				if (fiMP3.Extension.ToLower() == strFileType)
				{
					strunreadPath = strunPath;
					this.txtunSource.Text = strunreadPath;
				}
			}
		}

		private void txtunSource_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		private void txtunSource_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] strSourceFile = (string[])e.Data.GetData(DataFormats.FileDrop);			
			// Only the first dropped item is used.
			Add_UnSource_File(strSourceFile[0]);
		}

		// the preview is generated when an album is opened
        private void txtunSource_TextChanged(object sender, EventArgs e)
        {
            get_Preview();
           // Moves the caret to the end so that the file name part of a long path stays visible.
           this.txtunSource.SelectionStart = this.txtunSource.Text.Length;
        }
        /// <summary>
        /// Lists the tracks AlbumReader finds without writing anything, selects them all and
        /// proposes the unpack names.
        /// </summary>
        private void get_Preview()
		{
			lstunSource.Items.Clear();
			if (File.Exists(strunreadPath))
			{
				FileInfo fiMp3 = new FileInfo(strunreadPath);
				if (fiMp3.Extension.ToLower() == strFileType)
				{
					lstunSource.Items.Clear();
                    string[] strArray = new string[0];
                    int iFilter = 0;

                    lstunSource.Items.Clear();

                    update_cboFilters(cboFilters.Items[iFilter].ToString());
				    disable_controls();
				       
					AlbumReader ar = new AlbumReader();
					// An empty destination and the preview flag make AlbumReader return the track
					// names; no progress bars or button are passed.
					strArray = ar.read_Album(strunreadPath, "", true, ref bAbort, false, null, null, null, null, false);
                    if (ar.bError)
                    {
                        lstunSource.Items.Add(strAlbumErrorLine1);
                        lstunSource.Items.Add(strAlbumErrorLine2);
                    }
		            btnunPack.Text = strGo;
		            enable_controls();
		            if (bDeleteAlbum && !bAbort && btnunPack.Text != strGo)
		            {
			            Clear_unPack();
		            }
					for (int i = 0; i < strArray.Length; i++)
					{
						lstunSource.Items.Add(strArray[i]);
					}
                    // All tracks start selected, which is what check_PathLengths tests.
                    this.SelectAllUnFiles(true);
					Generate_UnPack_Titles(strArray);
				}
			}
		}

        private void SelectAllUnFiles(bool selected)
        {
            for (int x = 0; x < lstunSource.Items.Count; x++)
            {
                lstunSource.SetSelected(x, selected);
            }
        }
 
		/// <summary>
		/// strunAutoFolder is filled only when empty or cleared, so a folder chosen earlier stays for
		/// later albums until Clear.
		/// </summary>
		private void Generate_UnPack_Titles(string[] astrFileNames)
		{
			// An empty preview leaves the names and the folder as they were.
			if (astrFileNames.Length != 0)
			{
				string folder = Convert.ToString(Directory.GetParent(this.strunreadPath));
				folder = clean_folder(folder);
				if (string.IsNullOrEmpty(this.strunAutoFolder))
				{
					this.strunAutoFolder = folder;
				}
				string[] strTrack = this.strunreadPath.Split('\\', Path.DirectorySeparatorChar);
				// Starts from the album's file name, with the stored prefix removed.
				strunAutoArtist = strTrack[strTrack.Length - 1];
                strunAutoArtist = TrimStringFromString.TrimFrom(strunAutoArtist, strPrefix, false);

                string strMyDelimiter = Delimiter.GetDelimiter(strunAutoArtist);
                
                Regex regexp = new Regex(strMyDelimiter);
                string[] words = regexp.Split(strunAutoArtist);

				strunAutoArtist = words[0].Trim ();
				// The album is taken from the second word only when it is longer than 5
				// characters; a shorter one leaves strunAutoAlbum as it was.
				if (words.Length > 1)
				{
					if (words[1].Length > 5)
					{
						strunAutoAlbum = words[1].Trim();
						// Strips ".mp3", then strSuffixALBW, then strSuffix, each
						// case-insensitively: "Live_ALBW.mp3" becomes "Live_ALBW" and then "Live".
						string strCompare = strunAutoAlbum.Substring(strunAutoAlbum.Length - strFileType.Length, strFileType.Length);
						if (strCompare.ToLower() == strFileType)
						{
							strunAutoAlbum = strunAutoAlbum.Substring(0, strunAutoAlbum.Length - strFileType.Length).Trim();
						}
                        if (strunAutoAlbum.Length > strSuffixALBW.Length)
                        {
                            strCompare = strunAutoAlbum.Substring(strunAutoAlbum.Length - strSuffixALBW.Length, strSuffixALBW.Length);
                            if (strCompare.ToLower() == strSuffixALBW.ToLower())
                            {
                                strunAutoAlbum = strunAutoAlbum.Substring(0, strunAutoAlbum.Length - strSuffixALBW.Length).Trim();
                            }
                        }
						if (strunAutoAlbum.Length > strSuffix.Length)
						{
							strCompare =  strunAutoAlbum.Substring(strunAutoAlbum.Length - strSuffix.Length, strSuffix.Length);
							if (strCompare.ToLower() == strSuffix.ToLower())
							{
								strunAutoAlbum = strunAutoAlbum.Substring(0, strunAutoAlbum.Length - strSuffix.Length).Trim();
							}
						}
					}
				}
				else // no delimiter
				{
					// With no delimiter, the whole name becomes the album, with the extension,
					// suffixes and prefix trimmed, and the artist stays empty.
					strunAutoAlbum = strunAutoArtist;
					strunAutoArtist = "";
                    strunAutoAlbum = TrimStringFromString.TrimFrom(strunAutoAlbum, strFileType,true); 
                    strunAutoAlbum = TrimStringFromString.TrimFrom(strunAutoAlbum, strSuffix, true); 
                    strunAutoAlbum = TrimStringFromString.TrimFrom(strunAutoAlbum, strSuffixALBW, true); 
                    strunAutoAlbum = TrimStringFromString.TrimFrom(strunAutoAlbum, strPrefix, false); 
				}

				// These assignments fire the TextChanged handlers that rebuild strunAutoOut; the
				// explicit call makes sure it ends up built.
				this.txtunAutoArtist.Text = strunAutoArtist;
				this.txtunAutoAlbum.Text = strunAutoAlbum;
				txtunAutoFolder.Text = strunAutoFolder;
				update_unAutoArtist();
			}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			Clear_Pack();
		}

		/// <summary>
		/// Resets the pack side for a new album; a fixed output folder survives.
		/// </summary>
		private void Clear_Pack()
		{
            if (bFixedOutputFolder)
            {
                strAutoFolder = this.txtAutoFolder.Text;
            }
            else
            {
                // Without a fixed folder, the next first track sets the folder again.
                strAutoFolder = null;
                this.txtAutoFolder.Text = null;
            }
			byteFileBuffer = null;
			strwritePath = null;
			strAutoArtist = null;
			strAutoAlbum = null;
			strAutoSuffix = null;
            strAlbumCoverPack = null;
            this.pictureBoxCoverPack.Image = null;
			txtAutoAlbum.Text = null;
			txtAutoArtist.Text = null;
			txtDest.Text = null;
			this.albSourceTracks.Clear();
            // The suffix box goes back to the stored suffix, and its handler updates
            // strAutoSuffix.
            txtAutoSuffix.Text = strSuffix;
            this.strAutoOut = null;
            this.txtAutoOut.Text = null;
            lblBitrate.Text = "";
		}

		private void btnunClear_Click(object sender, System.EventArgs e)
		{
			Clear_unPack();
		}

		/// <summary>
		/// Resets the unpack side, including the destination root; it also empties the pack track
		/// list.
		/// </summary>
		private void Clear_unPack()
		{
			byteFileBuffer = null;
			this.strunAutoFolder = null;
			this.strunAutoArtist = null;
			this.strunAutoAlbum = null;
			this.strunAutoOut = null;
			this.strunreadPath = null;
			txtunAutoAlbum.Text = null;
			txtunAutoArtist.Text = null;
			txtunAutoFolder.Text = null;
			txtunAutoOut.Text = null;
			txtunSource.Text = null;
			this.lstunSource.Items.Clear();
            this.albSourceTracks.Clear();
        }

		/// <summary>
		/// Locks the inputs while a pack or unpack runs; btnPack and btnunPack stay enabled to act
		/// as Abort.
		/// </summary>
		private void disable_controls()
		{
			txtAutoAlbum.Enabled = false;
			txtAutoArtist.Enabled = false;
            txtAutoPrefix.Enabled = false;
			txtAutoSuffix.Enabled = false;
			txtDest.Enabled = false;
            this.btnOpenFolder.Enabled = false;
			chkAuto.Enabled = false;
			chkMan.Enabled = false;
            chkFixDestFolder.Enabled = false;
			chkDelete.Enabled = false;
            chkDeleteAlbum.Enabled = false;
			btnDest.Enabled = false;
			btnSetFolder.Enabled = false;
			txtunAutoAlbum.Enabled = false;
			txtunSource.Enabled = false;
			btnunSource.Enabled = false;
            this.cboFilters.Enabled = false;
			this.listBoxSourceTracks.Enabled = false;
            this.lstunSource.Enabled = false;
            this.btnClear.Enabled = false;
            this.btnDest.Enabled = false;
            this.btnOpen.Enabled = false;
            this.btnunClear.Enabled = false;
            this.btnunSetFolder.Enabled = false;
            this.btnRandomize.Enabled = false;
            this.checkBoxUnIncludeArtist.Enabled = false;
            this.checkBoxArtistAsParent.Enabled = false;
            this.txtunAutoArtist.Enabled = false;
            this.btnCoverPack.Enabled = false;
            this.btnSelectAll.Enabled = false ;
            this.btnSelectNone.Enabled = false;
            this.checkBoxExtras.Enabled = false;
    }

        private void enable_controls()
		{
			txtAutoAlbum.Enabled = true;
			txtAutoArtist.Enabled = true;
            txtAutoPrefix.Enabled = true;
			txtAutoSuffix.Enabled = true;
			txtDest.Enabled = true;
			txtunAutoAlbum.Enabled = true;
            this.btnOpenFolder.Enabled = true;
			chkAuto.Enabled = true;
			chkMan.Enabled = true;
            chkFixDestFolder.Enabled = true;
			chkDelete.Enabled = true;
            chkDeleteAlbum.Enabled = true;
			btnDest.Enabled = true;
			btnSetFolder.Enabled = true;
			txtunSource.Enabled = true;
			btnunSource.Enabled = true;
            cboFilters.Enabled = true;
			this.listBoxSourceTracks.Enabled = true;
            this.lstunSource.Enabled = true;
            this.btnClear.Enabled = true;
            this.btnDest.Enabled = true;
            this.btnOpen.Enabled = true;
            this.btnunClear.Enabled = true;
            this.btnunSetFolder.Enabled = true;
            this.btnRandomize.Enabled = true;
            this.checkBoxUnIncludeArtist.Enabled = true;
            // The unpack artist box and the parent-folder option come back only when artist
            // folders are turned on.
            this.txtunAutoArtist.Enabled = bIncludeArtistUnPack;
            this.checkBoxArtistAsParent.Enabled = bIncludeArtistUnPack;
            this.btnCoverPack.Enabled = true;
            this.btnSelectAll.Enabled = true;
            this.btnSelectNone.Enabled = true;
            this.checkBoxExtras.Enabled = true;
		}
        private void   update_cboFilters(string _strFilter)
        {
        }

        private void cboFilters_SelectedIndexChanged(object sender, EventArgs e)
		{
            update_cboFilters(this.cboFilters.Text);
		}

		private void Set_Out_Delimit(string strInfo)
		{
		}

		/// <summary>
		/// Any change of root folder rebuilds the unpack output path.
		/// </summary>
		private void txtunAutoFolder_TextChanged(object sender, System.EventArgs e)
		{
			strunAutoFolder = txtunAutoFolder.Text;
			update_unAutoArtist();
            this.txtunAutoFolder.SelectionStart = this.txtunAutoFolder.Text.Length;
 		}

		private void txtunAutoArtist_TextChanged(object sender, System.EventArgs e)
		{
            update_unAutoArtist();
		}

        /// <summary>
        /// Builds the unpack output from the folder, the artist box and the album: E:\Out\Band\Live
        /// as a parent folder, E:\Out\Band - Live with the artist only, otherwise E:\Out\Live.
        /// </summary>
        private void update_unAutoArtist()
        {
            strunAutoArtist = txtunAutoArtist.Text;
            Set_Out_Delimit(strunAutoArtist);
            if (bIncludeArtistUnPack)
            {
                if (bArtistAsParentUnPack)
                {
                    strunAutoOut = strunAutoFolder + "\\" + strunAutoArtist + "\\" + strunAutoAlbum;
                }
                else
                {
                    strunAutoOut = strunAutoFolder + "\\" + strunAutoArtist + " - " + strunAutoAlbum;
                }
            }
            else
            {
                strunAutoOut = strunAutoFolder + "\\" + strunAutoAlbum;
            }
            txtunAutoOut.Text = strunAutoOut;
        }

		private void txtunAutoAlbum_TextChanged(object sender, System.EventArgs e)
		{
			strunAutoAlbum = txtunAutoAlbum.Text;
            Set_Out_Delimit(strunAutoAlbum);
			update_unAutoArtist();
		}

		/// <summary>
		/// The edited artist is stored, and the output name is rebuilt only once tracks are listed.
		/// </summary>
		private void txtAutoArtist_TextChanged(object sender, System.EventArgs e)
		{
			strAutoArtist = txtAutoArtist.Text;
            if (listBoxSourceTracks.Items.Count > 0)
            {
                text_Updates();
            }
        }

		private void txtAutoAlbum_TextChanged(object sender, System.EventArgs e)
		{
			strAutoAlbum = txtAutoAlbum.Text;
            if (listBoxSourceTracks.Items.Count > 0)
            {
                text_Updates();
            }
		}

		private void txtAutoSuffix_TextChanged(object sender, System.EventArgs e)
		{
			strAutoSuffix = txtAutoSuffix.Text;
            if (listBoxSourceTracks.Items.Count > 0)
            {
                text_Updates();
            }
		}

		private void txtAutoFolder_TextChanged(object sender, System.EventArgs e)
		{
            if (listBoxSourceTracks.Items.Count > 0)
            {
                text_Updates();
            }
            this.txtAutoFolder.SelectionStart = this.txtAutoFolder.Text.Length;
		}

		/// <summary>
		/// Every edit, including one made by the dialog or by Clear_Pack, becomes the pack target.
		/// </summary>
		private void txtDest_TextChanged(object sender, System.EventArgs e)
		{
			strwritePath = txtDest.Text;
		}

		private void listBoxSourceTracks_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Backspace removes the selected track's row, and the bound list follows.
			if (e.KeyChar == 8) //backspace
			{
				if (this.listBoxSourceTracks.Items.Count > 0)
				{
					if (this.listBoxSourceTracks.SelectedIndex != -1)
					{
						this.albSourceTracks.Tracks.RemoveTracksRow(albSourceTracks.Tracks[this.listBoxSourceTracks.SelectedIndex]);
					}
				}
			}
		}

		private void Form1_Resize(object sender, System.EventArgs e)
		{
			Resize_Form();
		}

		/// <summary>
		/// Sizes the unpack source box to fit beside the delete checkbox, with a 30-pixel margin.
		/// </summary>
		private void Resize_Form()
		{
			txtunSource.Width = tabControl2.Width - txtunSource.Left - 30 - chkDeleteAlbum.Width;
            // Keeps the track progress bar drawn over the status bar, which covers the same strip.
            pbTrack.BringToFront();
		}

        private void lstunSource_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void lstunSource_DragDrop(object sender, DragEventArgs e)
        {
            string[] strSourceFile = (string[])e.Data.GetData(DataFormats.FileDrop);			
            // Only the first dropped file is used.
            Add_UnSource_File(strSourceFile[0]);
        }

        private void urlHome_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the address with the shell's default handler.
            Process.Start(strURL);
        }

        private void urlPayPal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the donation page, with the version in the item name.
            Process.Start(string.Format("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=donate@taltalor.example&item_name=TaltaLor Donation {0}&no_note=1&currency_code=USD&tax=0", strVersion));
        }

        private void txtAutoPrefix_TextChanged(object sender, EventArgs e)
        {
            strAutoPrefix = txtAutoPrefix.Text;
            if (listBoxSourceTracks.Items.Count > 0)
            {
                text_Updates();
            }
        }
        /// <summary>
        /// Rebuilds the automatic output name after an edit; the " - " is dropped when the artist
        /// or album is an empty string, so an empty artist gives "D:\x\(audio) Live_x.mp3".
        /// </summary>
        private void text_Updates()
        {
            string strDelimiter = " - ";
            if (strAutoArtist == "" || strAutoAlbum == "")
            {
                strDelimiter = "";
            }
            this.strAutoOut = strAutoFolder + "\\" + strAutoPrefix + strAutoArtist + strDelimiter + strAutoAlbum + strAutoSuffix + strFileType;
            txtAutoOut.Text = strAutoOut;
            // The target follows the name only in auto mode.
            if (this.chkAuto.Checked)
            {
                strwritePath = strAutoOut;
            }

        }

        private void txtAutoOut_TextChanged(object sender, EventArgs e)
        {
            // Keeps the end of a long path in view.
            this.txtAutoOut.SelectionStart = this.txtAutoOut.Text.Length;
        }
        private void txtunAutoOut_TextChanged(object sender, EventArgs e)
        {
            this.txtunAutoOut.SelectionStart = this.txtunAutoOut.Text.Length;
        }
        private void Form1_Activated(object sender, EventArgs e)
        {
            Resize_Form();
        }

        /// <summary>
        /// Fixing the folder needs a folder already shown; otherwise the box unchecks itself.
        /// </summary>
        private void chkFixDestFolder_Click(object sender, EventArgs e)
        {
            if (this.txtAutoFolder.Text != "" && this.txtAutoFolder.Text != null)
            {
                if (chkFixDestFolder.Checked)
                {
                    // While fixed, the folder button is off and the artist subfolder option
                    // becomes available.
                    bFixedOutputFolder = true;
                    btnSetFolder.Enabled = false;
                    checkBoxUseArtist.Enabled = true;
                }
                else
                {
                    bFixedOutputFolder = false;
                    btnSetFolder.Enabled = true;
                    checkBoxUseArtist.Enabled = false;
                }
            }
            else
            {
                chkFixDestFolder.Checked = false;
            }
        }

        /// <summary>
        /// Source deletion turns on only after a Yes; No also unchecks the box.
        /// </summary>
        private void chkDelete_Click(object sender, EventArgs e)
        {
            if (this.chkDelete.Checked)
            {
                DialogResult rSure = MessageBox.Show(this, "Are you sure you want to delete the source file(s) after packing?",
                    "Delete Source Files", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (rSure == DialogResult.Yes)
                {
                    bDeleteSource = true;
                }
                else
                {
                    bDeleteSource = false;
                    chkDelete.Checked = false;
                }
            }
            else
            {
                bDeleteSource = false;
            }
        }

        /// <summary>
        /// Album deletion turns on only after a Yes; No also unchecks the box.
        /// </summary>
        private void chkDeleteAlbum_Click(object sender, EventArgs e)
        {
            if (this.chkDeleteAlbum.Checked)
            {
                DialogResult rSure = MessageBox.Show(this, "Are you sure you want to delete the source album after unpacking?",
                    "Delete Source Album", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (rSure == DialogResult.Yes)
                {
                    bDeleteAlbum = true;
                }
                else
                {
                    bDeleteAlbum = false;
                    chkDeleteAlbum.Checked = false;
                }
            }
            else
            {
                bDeleteAlbum = false;
            }
        }


        /// <summary>
        /// Set by the checkbox or by the -artist switch; update_Auto reads it only when the output
        /// folder is fixed.
        /// </summary>
        bool bUseArtistFolderName = false;
        /// <summary>
        /// Both states clear the pack list, so the new layout takes effect with the next first
        /// track.
        /// </summary>
        private void checkBoxUseArtist_Click(object sender, EventArgs e)
        {
            if (checkBoxUseArtist.Checked)
            {
                bUseArtistFolderName = true;
				Clear_Pack();
            }
            else
            {
                bUseArtistFolderName = false;
				Clear_Pack();
            }
        }

        private void Form1_Closing(object sender, CancelEventArgs e)
        {
            // Stores the current prefix and suffix when the window closes.
            SaveSettings();
        }

        private void btnCoverPack_Click(object sender, EventArgs e)
        {
            Open_Cover();
        }

        /// <summary>
        /// Lets the user pick a cover; a cancelled dialog sets an empty path, so no picture frame
        /// is written.
        /// </summary>
        private void Open_Cover()
        {
            OpenFileDialog openCoverFileDialog1 = new OpenFileDialog();

            openCoverFileDialog1.Filter = "image files (*.jpg *.jpeg *.png)|*.jpg; *.jpeg; *.png";
            openCoverFileDialog1.Multiselect = false;
            if (this.strCurrentSourceFolder != "")
            {
                openCoverFileDialog1.InitialDirectory = this.strCurrentSourceFolder;
            }
            openCoverFileDialog1.ShowDialog();
            strAlbumCoverPack = openCoverFileDialog1.FileName;
            SetPictureBox(strAlbumCoverPack, pictureBoxCoverPack, this.panelCoverPack);
        }
        /// <summary>
        /// The picture is decoded into a bitmap of its own, so that the file can be closed. Load
        /// errors only go to the console, and the picture stays as it was.
        /// </summary>
        private void SetPictureBox(string filename, PictureBox p, Control parent)
        {
            if (filename != null && !filename.Equals(string.Empty))
            {
                FileInfo file = new FileInfo(filename);
                if (file.Exists && file.Length > 0)
                {
                    try
                    {
                        FileStream fsImage = new FileStream(filename, FileMode.Open, FileAccess.Read);
                        Image imageFile;
                        try
                        {
                            using (Image decoded = Image.FromStream(fsImage)) { imageFile = new Bitmap(decoded); }
                        }
                        finally
                        {
                            fsImage.Close();
                        }
                        // PictureBoxSizer fits the box to the image inside the panel before the
                        // picture is shown.
                        p = PictureBoxSizer.SetDimensions(imageFile, p, parent);
                        p.Image = imageFile;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Shuffles the pack list with five moves per track.
        /// </summary>
        private void randomize_list(object sender, EventArgs e)
        {
            shuffleTable(this.albSourceTracks.Tracks, albSourceTracks.Tracks.Count * 5);
        }
        /// <summary>
        /// Uses three moves per row.
        /// </summary>
        public static DataTable shuffleTable(DataTable inputTable)
        {
            return shuffleTable(inputTable, inputTable.Rows.Count * 3);
        }

        private void checkBoxExtras_CheckedChanged(object sender, EventArgs e)
        {
            bExtractExtras = checkBoxExtras.Checked;
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            this.SelectAllUnFiles(false);
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            this.SelectAllUnFiles(true);
        }

        private void checkBoxArtistAsParent_CheckedChanged(object sender, EventArgs e)
        {
            this.bArtistAsParentUnPack = checkBoxArtistAsParent.Checked;
            update_unAutoArtist();
        }

        private void checkBoxUnIncludeArtist_CheckedChanged(object sender, EventArgs e)
        {
            bIncludeArtistUnPack = this.checkBoxUnIncludeArtist.Checked;
            this.txtunAutoArtist.Enabled = bIncludeArtistUnPack;
            this.txtunAutoArtist.ReadOnly = !bIncludeArtistUnPack;
            this.checkBoxArtistAsParent.Enabled = bIncludeArtistUnPack;
            update_unAutoArtist();
        }
        /// <summary>
        /// Each step copies a random row's values to a new row at the end and removes the original;
        /// an empty table gets zero steps.
        /// </summary>
        public static DataTable shuffleTable(DataTable inputTable, int shuffleIterations)
        {
            int randomNumber;
            Random rnd = new Random();
            for (int i = 0; i < shuffleIterations; i++)
            {
                // Next's upper bound is exclusive, so the index picked runs from 0 to Count - 2.
                randomNumber = rnd.Next(0, inputTable.Rows.Count - 1);
                inputTable.Rows.Add(inputTable.Rows[randomNumber].ItemArray);
                inputTable.Rows.RemoveAt(randomNumber);

            }
            return inputTable;
        }

        private void moveRow2(DataTable inputTable, int index, bool movedown)
        {
                int dIndex = index +1;
                if (movedown)
                {
                    dIndex = index - 1;
                }
                DataRow dr = inputTable.NewRow();
                dr.ItemArray = (object[])inputTable.Rows[index].ItemArray.Clone();
                inputTable.Rows.InsertAt(dr, dIndex);
                inputTable.Rows.Remove(inputTable.Rows[index]);
        
        }

        /// <summary>
        /// Swaps the row at index with the one after it by rebuilding the rows behind it; the last
        /// row and -1 are left alone.
        /// </summary>
        private void moveRowDown(DataTable inputTable, int index)
        {
            if (index != inputTable.Rows.Count - 1)
            {
                if (index > -1)
                {
                    if (inputTable.Rows.Count > 0)
                    {
                        // For A,B,C,D at index 1: C is copied to the end (A,B,D,C), then B and D
                        // are rotated to the end in turn, giving A,C,B,D.
                        inputTable.Rows.Add(inputTable.Rows[index + 1].ItemArray);
                        inputTable.Rows.RemoveAt(index + 1); // remove the old one
                        for (int i = index; i < inputTable.Rows.Count - 1; i++)
                        {
                            // Rows are re-created from their values, so DataRow objects held
                            // elsewhere don't follow the move.
                            DataRow dr = inputTable.NewRow();
                            dr.ItemArray = inputTable.Rows[index].ItemArray;
                            inputTable.Rows.RemoveAt(index);
                            inputTable.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the row at index with the one before it; index 0 and -1 are left alone.
        /// </summary>
        private void moveRowUp(DataTable inputTable, int index)
        {
            if (index > 0)
            {
                if (inputTable.Rows.Count > 0)
                {
                    // For A,B,C,D at index 2: C goes to the end (A,B,D,C), then rotation from
                    // index 1 gives A,C,B,D.
                    inputTable.Rows.Add(inputTable.Rows[index].ItemArray); //move the selected row to the end
                    inputTable.Rows.RemoveAt(index); // remove the old one
                    index = index - 1;
                    for (int i = index; i < inputTable.Rows.Count - 1; i++)
                    {
                        DataRow dr = inputTable.NewRow();
                        dr.ItemArray = inputTable.Rows[index].ItemArray;
                        inputTable.Rows.RemoveAt(index);
                        inputTable.Rows.Add(dr);
                    }
                }
            }
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            // The selection is not moved after the swap.
            moveRowUp(this.albSourceTracks.Tracks, this.listBoxSourceTracks.SelectedIndex);

        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            moveRowDown(this.albSourceTracks.Tracks, this.listBoxSourceTracks.SelectedIndex);
            // After the swap, the selection moves down one row, unless it is already on the last
            // row.
            if (this.listBoxSourceTracks.SelectedIndex != this.albSourceTracks.Tracks.Count - 1)
            {
                this.listBoxSourceTracks.SelectedIndex = this.listBoxSourceTracks.SelectedIndex + 1;
            }
        }
	}
}
