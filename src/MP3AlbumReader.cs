/*
 * Joins MP3 tracks into one album file and splits such album files back into tracks, either from
 * the window or from the command line. For packing, add_file_to_list fills the bound
 * albSourceTracks table. Update_Auto and Text_Updates then build the output path in strwritePath
 * from the first track, and Start_Pack and file_Join write an ID3 tag, blank frames, a track index
 * and the raw track bytes. For unpacking, Add_UnSource_File sets the source box, whose change
 * handler runs Get_Preview and Generate_UnPack_Titles, and UnPack hands the album to
 * AlbumReader.read_Album. Both directions share bAbort and treat a button caption other than strGo
 * as a run in progress, with Disable_Controls and Enable_Controls around each run. Command-line
 * paths that pack or unpack end the process with Environment.Exit when done.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using SELRARIA.Utility;
using System.Text.RegularExpressions;
using System.Globalization;

namespace AlbumMaker
{
	public class MP3AlbumReader : System.Windows.Forms.Form
	{
		#region variables - constants

		// constants

		const string strURL = "http://www.taltalor.example/";
        /// <summary>
        /// Shown in the version label when the form loads and passed into the donation link text.
        /// </summary>
        const string strVersion = "v3.61";
		/// <summary>
		/// Folder name under the application data folder, used both for the settings file and as
		/// the source folder of the send-to shortcut.
		/// </summary>
		public const string AppDataMit = "TaltaLor";
		public const string settingsfilename = "AlbumMakerSettings.mos";

        /// <summary>
        /// Number of blank-frame slots written after the tag; when a VBR frame is present it fills
        /// the first slot.
        /// </summary>
        const int  iBlankRepeat = 10;
        const string strBlank_prefix = "MP3AlbumMaker";

        public const int iALBW1winampOffset = 1071; // from end of album art, zero based
        public const int iALBW2winampOffset = 1690; // from end of album art, zero based
        public const int iALBWOffset = 1326; // from end of album art, zero based
        public const int iCALTEVIAOffset = 0;

        private string settingsfilepath = "";
        private CALTEVIASettings miosettings = null;
        private bool useASCIITags = false;
        /// <summary>
        /// Paths of the front and back cover images. string.Empty means no image, and file_Join
        /// then writes no picture frame for that side.
        /// </summary>
        string strAlbumCoverPack = string.Empty;
        string strAlbumCoverPackBack = string.Empty;

        const int iHeadFile = 1121;
        const int iID3HeadOffset = 0;
        /// <summary>
        /// Width in bytes of the space-padded track-count field that starts the album index; it is
        /// also the first term of every offset in file_Join.
        /// </summary>
        const int iFileCount    = 12;
        /// <summary>
        /// Fixed size in bytes of each track's index entry, so the index for n tracks spans n × 501
        /// bytes after the count field.
        /// </summary>
        const int iFileNameSpace = 501;
        /// <summary>
        /// Number of bytes copied per read/write step when appending track data; the last step of a
        /// track uses whatever is left.
        /// </summary>
        const int iByteChunk    = 65335;
        const string strFileExt     = ".mp3";
        const string strFileTypeName = "MP3";
        /// <summary>
        /// Suffix removed, ignoring case, from the end of a proposed unpack album name.
        /// </summary>
        const string strSuffixALBW  = "_ALBW";
        const string strBitrateLabel = "Album Bitrate set to:";
        /// <summary>
        /// Text searched for in the first preview line to tell that an album could not be read.
        /// </summary>
        const string strInvalid     = "does not appear to be a valid";
        /// <summary>
        /// Bare switch that makes packing put each album into a subfolder named after the artist
        /// when the output folder is fixed.
        /// </summary>
        const string UseArtistFolderName = "-artist";

		private int[] iBlankFileLengths = {5809,6844,7877,10075,12222,14431,16575,20880};

		/// <summary>
		/// Scratch buffers reused within file_Join; each is set to null after its data is written,
		/// so nothing depends on their contents between calls.
		/// </summary>
		private byte[] byteFileBuffer;
		private char[]  chrFileBuffer;
		private byte[] byteTagBuffer;
		private char[]  chrTagBuffer;
		/// <summary>
		/// Blank frame bytes taken from the first track's header by Update_Auto. file_Join refuses
		/// to pack while this is null, for example when that header could not be read.
		/// </summary>
		private byte[] byteBlankFrame = null;
        /// <summary>
        /// Optional VBR frame from the same header read; when present it is written in place of the
        /// first blank frame.
        /// </summary>
        private byte[] byteVBRBlankFrame = null;

		/// <summary>
		/// Output album path used by Start_Pack. It comes from the automatic name or from the
		/// manual destination box, depending on which mode is checked.
		/// </summary>
		private string strwritePath = null;

		/// <summary>
		/// Parts of the automatic pack output name, filled from the first track and the text boxes
		/// and joined by Update_Auto and Text_Updates into strAutoOut.
		/// </summary>
		private string strAutoFolder = null;
		private string strAutoArtist = null;
		private string strAutoAlbum  = null;
        private string strAutoSuffix = null;
        private string strAutoOut    = null;
        private string strAutoPrefix = null;

        /// <summary>
        /// Bitrate read from the first track's header, shown in the bitrate label.
        /// </summary>
        private double dCurrentBitrate = 0.0;
        /// <summary>
        /// Parts of the unpack destination: folder, artist and album are combined by
        /// Update_UnAutoArtist into strunAutoOut, and strunreadPath holds the album being read.
        /// </summary>
        private string strunAutoFolder = "";
        private string strunAutoArtist = null;
		private string strunAutoAlbum  = null;
        private string strunAutoOut    = null;
        private string strunreadPath   = null;

        /// <summary>
        /// Set to stop the running pack or unpack. It is passed by reference into read_Album and
        /// checked on each pass of the file_Join copy loop.
        /// </summary>
        private bool bAbort = false;
        /// <summary>
        /// Unpack naming options copied from the two artist check boxes; Update_UnAutoArtist reads
        /// them to choose the folder layout.
        /// </summary>
        private bool bIncludeArtistUnPack = false;
        private bool bArtistAsParentUnPack = false;
		/// <summary>
		/// When true, the pack destination folder survives Clear_Pack, and Update_Auto stops
		/// replacing it with the tracks' own folder.
		/// </summary>
		private bool bFixedOutputFolder = false;
        private bool bDeleteSource = false;
        private bool bDeleteAlbum  = false;
        private bool bExtractExtras = true;
		
        /// <summary>
        /// Idle caption of the pack and unpack buttons. The code compares button text with it and
        /// with "Abort Copy" to tell whether a run is in progress.
        /// </summary>
        private string strGo = "Go";
		private string strCurrentSourceFolder = "";
        private string strCurrentDestination = "";
        private string strunCurrentDestination = "";

        /// <summary>
        /// Makes Update_Auto add an artist-named subfolder under a fixed output folder; set by the
        /// -artist switch or the Use artist folder check box.
        /// </summary>
        private bool  bUseArtistFolderName = false;
        //scripting Variables
        private bool bScript = false;
        private bool bList = false;
        private string strList = "";
        private bool bStyle = false;
        private string strStyle = "";
        private bool bScriptedOut = false;
        private string strScriptedOut = "";
        private bool bScriptedIn = false;
        private string strScriptedIn = "";
        #endregion

		#region windows form designer vars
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
		private System.Windows.Forms.CheckBox chkFixDestFolder;
		private System.Windows.Forms.Label lblBitrate;
		private System.Windows.Forms.CheckBox chkDelete;
		private System.Windows.Forms.CheckBox chkDeleteAlbum;
		private System.Windows.Forms.ComboBox cboFilters;
		private System.Windows.Forms.CheckBox checkBoxUseArtist;

        /// <summary>
        /// Switch names compared exactly, case included, with the text before '=' in parse_Switch.
        /// </summary>
        const string strListSwitch = "-list";
        const string strStyleSwitch = "-style";
        const string strScriptedOutSwitch = "-output";
        const string strScriptedInSwitch = "-input";
        const string strFileAccessError = "Unable to write the log file, please ensure the script location is writable";

		private System.Windows.Forms.Button btnCoverPack;
		private System.Windows.Forms.PictureBox pictureBoxCoverPack;
		private Panel panelCoverPack;
		private const string strScriptSwitch = "-script";
		private ListBox listBoxSourceTracks;
		private ProgressBar pbTotal;
		private Label label7;
		/// <summary>
		/// Typed dataset whose Tracks table is the pack list. listBoxSourceTracks is bound to it,
		/// so row order is both the order shown and the order in which tracks are written.
		/// </summary>
		private Album albSourceTracks;

		private ProgressBar pbTrack;

        /// <summary>
        /// Lines added to the unpack list whenever read_Album reports an error.
        /// </summary>
        const string strAlbumErrorLine1 = "this does not appear to be a valid album"; 
        const string strAlbumErrorLine2 = "none of the built-in Filters can process this file";

        private CheckBox checkBoxUnIncludeArtist;
        private Button btnRandomize;
        private CheckBox checkBoxArtistAsParent;
        private Button btnSelectAll;
        private Button btnSelectNone;
		private CheckBox checkBoxExtras;
		private Button buttonUp;
		private Button buttonDown;
		private ComboBox cboAlbumArtType;
		private Panel panelCoverPackBack;
		private PictureBox pictureBoxCoverPackBack;
        private CheckBox checkBoxSort;
        private System.ComponentModel.IContainer components;
        #endregion

		#region main

		/// <summary>
		/// Controls are built first because loading settings and handling arguments both write into
		/// them.
		/// </summary>
		public MP3AlbumReader(string[] Args)
		{
            

            InitializeComponent();

            // Settings are read from a file under the application data folder; any failure while
            // locating or reading it is swallowed so the window can still open.
            try
            {
                miosettings = new CALTEVIASettings(AppDataMit, settingsfilename);
                settingsfilepath = miosettings.CheckPaths();
                miosettings.GetSettings();
            }
            catch { }

            // The saved suffix and prefix become the defaults for the automatic album name;
            // setting the boxes also fires their change handlers, which copy the values into the
            // name fields.
            txtAutoSuffix.Text = miosettings.strSuffixCALTEVIA;// default suffix
            txtAutoPrefix.Text = miosettings.strPrefixCALTEVIA;

            strAutoOut = "";
            txtAutoOut.Text = "";
            Resize_Form();

			// Arguments are handled inside the constructor, so command-line paths that pack or
			// unpack and then exit end the process before Application.Run shows the window.
			if ( Args.Length > 0 )
			{ Command_Line(Args); }



            
		
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
			public static void Main(string[] args)
		{
			// Runs the message loop until the window closes, unless the constructor has already
			// ended the process.
			Application.Run(new MP3AlbumReader(args));
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposes the designer container, which owns the timer and the tool tip created with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The Make Album tab holds the track list bound to albSourceTracks.Tracks
		/// plus the Auto and Manual naming tabs, and the Unpack Album tab holds the preview list
		/// and its naming tab. Every event handler in this class is wired to its control here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MP3AlbumReader));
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
			this.panelCoverPackBack = new System.Windows.Forms.Panel();
			this.pictureBoxCoverPackBack = new System.Windows.Forms.PictureBox();
			this.cboAlbumArtType = new System.Windows.Forms.ComboBox();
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
			this.albSourceTracks = new Album();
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
			this.checkBoxSort = new System.Windows.Forms.CheckBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.panelCoverPackBack.SuspendLayout();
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
			this.btnPack.Location = new System.Drawing.Point(214, 488);
			this.btnPack.Name = "btnPack";
			this.btnPack.Size = new System.Drawing.Size(125, 25);
			this.btnPack.TabIndex = 16;
			this.btnPack.Click += new System.EventHandler(this.btnPack_Click);
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(2, 8);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(80, 25);
			this.btnOpen.TabIndex = 1;
			this.btnOpen.Tag = "";
			this.btnOpen.Text = "Add File(s)";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// txtDest
			// 
			this.txtDest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDest.BackColor = System.Drawing.Color.White;
			this.txtDest.ForeColor = System.Drawing.Color.Black;
			this.txtDest.Location = new System.Drawing.Point(10, 64);
			this.txtDest.Name = "txtDest";
			this.txtDest.Size = new System.Drawing.Size(488, 20);
			this.txtDest.TabIndex = 8;
			this.txtDest.Text = "";
			this.txtDest.TextChanged += new System.EventHandler(this.txtDest_TextChanged);
			// 
			// btnDest
			// 
			this.btnDest.Location = new System.Drawing.Point(10, 33);
			this.btnDest.Name = "btnDest";
			this.btnDest.Size = new System.Drawing.Size(125, 25);
			this.btnDest.TabIndex = 7;
			this.btnDest.Text = "Destination File";
			this.btnDest.Click += new System.EventHandler(this.btnDest_Click);
			// 
			// stbCopy
			// 
			this.stbCopy.Location = new System.Drawing.Point(0, 543);
			this.stbCopy.Name = "stbCopy";
			this.stbCopy.Size = new System.Drawing.Size(547, 25);
			this.stbCopy.TabIndex = 5;
			this.stbCopy.Text = "Track";
			// 
			// pbTrack
			// 
			this.pbTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pbTrack.Location = new System.Drawing.Point(39, 545);
			this.pbTrack.Name = "pbTrack";
			this.pbTrack.Size = new System.Drawing.Size(120, 18);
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
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(4, 256);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(524, 232);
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
			this.tabPage1.Size = new System.Drawing.Size(516, 206);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Auto";
			// 
			// checkBoxUseArtist
			// 
			this.checkBoxUseArtist.Enabled = false;
			this.checkBoxUseArtist.Location = new System.Drawing.Point(280, 40);
			this.checkBoxUseArtist.Name = "checkBoxUseArtist";
			this.checkBoxUseArtist.Size = new System.Drawing.Size(120, 15);
			this.checkBoxUseArtist.TabIndex = 9;
			this.checkBoxUseArtist.Text = "Use artist folder";
			this.toolTip1.SetToolTip(this.checkBoxUseArtist, "adds a subfolder of artist name");
			this.checkBoxUseArtist.Click += new System.EventHandler(this.checkBoxUseArtist_Click);
			// 
			// chkFixDestFolder
			// 
			this.chkFixDestFolder.Location = new System.Drawing.Point(146, 40);
			this.chkFixDestFolder.Name = "chkFixDestFolder";
			this.chkFixDestFolder.Size = new System.Drawing.Size(126, 15);
			this.chkFixDestFolder.TabIndex = 8;
			this.chkFixDestFolder.Text = "Fixed output folder";
			this.toolTip1.SetToolTip(this.chkFixDestFolder, "keep the output folder to output all albums to the same folder regardless of when the tracks come from");
			this.chkFixDestFolder.Click += new System.EventHandler(this.chkFixDestFolder_Click);
			// 
			// lblBitrate
			// 
			this.lblBitrate.Location = new System.Drawing.Point(408, 40);
			this.lblBitrate.Name = "lblBitrate";
			this.lblBitrate.Size = new System.Drawing.Size(90, 15);
			this.lblBitrate.TabIndex = 15;
			this.lblBitrate.Text = "bitrate";
			// 
			// lblAutoPrefix
			// 
			this.lblAutoPrefix.Location = new System.Drawing.Point(272, 136);
			this.lblAutoPrefix.Name = "lblAutoPrefix";
			this.lblAutoPrefix.Size = new System.Drawing.Size(86, 15);
			this.lblAutoPrefix.TabIndex = 14;
			this.lblAutoPrefix.Text = "Album Prefix";
			// 
			// txtAutoPrefix
			// 
			this.txtAutoPrefix.BackColor = System.Drawing.Color.White;
			this.txtAutoPrefix.ForeColor = System.Drawing.Color.Black;
			this.txtAutoPrefix.Location = new System.Drawing.Point(272, 155);
			this.txtAutoPrefix.Name = "txtAutoPrefix";
			this.txtAutoPrefix.Size = new System.Drawing.Size(110, 20);
			this.txtAutoPrefix.TabIndex = 13;
			this.txtAutoPrefix.Text = "";
			this.toolTip1.SetToolTip(this.txtAutoPrefix, "use this if you want to prefix the album with a type such as (audio)");
			this.txtAutoPrefix.TextChanged += new System.EventHandler(this.txtAutoPrefix_TextChanged);
			// 
			// lblAutoOut
			// 
			this.lblAutoOut.Location = new System.Drawing.Point(10, 160);
			this.lblAutoOut.Name = "lblAutoOut";
			this.lblAutoOut.Size = new System.Drawing.Size(120, 15);
			this.lblAutoOut.TabIndex = 12;
			this.lblAutoOut.Text = "Final Output";
			// 
			// txtAutoOut
			// 
			this.txtAutoOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtAutoOut.Location = new System.Drawing.Point(10, 184);
			this.txtAutoOut.Name = "txtAutoOut";
			this.txtAutoOut.ReadOnly = true;
			this.txtAutoOut.Size = new System.Drawing.Size(492, 20);
			this.txtAutoOut.TabIndex = 15;
			this.txtAutoOut.Text = "";
			this.txtAutoOut.TextChanged += new System.EventHandler(this.txtAutoOut_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(272, 90);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 15);
			this.label3.TabIndex = 10;
			this.label3.Text = "Album";
			// 
			// txtAutoAlbum
			// 
			this.txtAutoAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtAutoAlbum.BackColor = System.Drawing.Color.White;
			this.txtAutoAlbum.ForeColor = System.Drawing.Color.Black;
			this.txtAutoAlbum.Location = new System.Drawing.Point(272, 112);
			this.txtAutoAlbum.Name = "txtAutoAlbum";
			this.txtAutoAlbum.Size = new System.Drawing.Size(230, 20);
			this.txtAutoAlbum.TabIndex = 12;
			this.txtAutoAlbum.Text = "";
			this.txtAutoAlbum.TextChanged += new System.EventHandler(this.txtAutoAlbum_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 15);
			this.label2.TabIndex = 8;
			this.label2.Text = "Artist";
			// 
			// txtAutoArtist
			// 
			this.txtAutoArtist.BackColor = System.Drawing.Color.White;
			this.txtAutoArtist.ForeColor = System.Drawing.Color.Black;
			this.txtAutoArtist.Location = new System.Drawing.Point(10, 112);
			this.txtAutoArtist.Name = "txtAutoArtist";
			this.txtAutoArtist.Size = new System.Drawing.Size(246, 20);
			this.txtAutoArtist.TabIndex = 11;
			this.txtAutoArtist.Text = "";
			this.txtAutoArtist.TextChanged += new System.EventHandler(this.txtAutoArtist_TextChanged);
			// 
			// btnSetFolder
			// 
			this.btnSetFolder.Location = new System.Drawing.Point(10, 32);
			this.btnSetFolder.Name = "btnSetFolder";
			this.btnSetFolder.Size = new System.Drawing.Size(125, 25);
			this.btnSetFolder.TabIndex = 7;
			this.btnSetFolder.Text = "Destination Folder";
			this.btnSetFolder.Click += new System.EventHandler(this.btnSetFolder_Click);
			// 
			// txtAutoFolder
			// 
			this.txtAutoFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtAutoFolder.Location = new System.Drawing.Point(10, 64);
			this.txtAutoFolder.Name = "txtAutoFolder";
			this.txtAutoFolder.ReadOnly = true;
			this.txtAutoFolder.Size = new System.Drawing.Size(492, 20);
			this.txtAutoFolder.TabIndex = 10;
			this.txtAutoFolder.Text = "";
			this.txtAutoFolder.TextChanged += new System.EventHandler(this.txtAutoFolder_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(392, 136);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "Album Suffix";
			// 
			// txtAutoSuffix
			// 
			this.txtAutoSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtAutoSuffix.BackColor = System.Drawing.Color.White;
			this.txtAutoSuffix.ForeColor = System.Drawing.Color.Black;
			this.txtAutoSuffix.Location = new System.Drawing.Point(392, 155);
			this.txtAutoSuffix.Name = "txtAutoSuffix";
			this.txtAutoSuffix.Size = new System.Drawing.Size(110, 20);
			this.txtAutoSuffix.TabIndex = 14;
			this.txtAutoSuffix.Text = "";
			this.txtAutoSuffix.TextChanged += new System.EventHandler(this.txtAutoSuffix_TextChanged);
			// 
			// chkAuto
			// 
			this.chkAuto.Checked = true;
			this.chkAuto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAuto.Location = new System.Drawing.Point(10, 8);
			this.chkAuto.Name = "chkAuto";
			this.chkAuto.Size = new System.Drawing.Size(211, 19);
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
			this.tabPage2.Size = new System.Drawing.Size(510, 206);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Manual";
			// 
			// chkMan
			// 
			this.chkMan.Location = new System.Drawing.Point(10, 8);
			this.chkMan.Name = "chkMan";
			this.chkMan.Size = new System.Drawing.Size(211, 19);
			this.chkMan.TabIndex = 6;
			this.chkMan.Text = "Choose file name  manually";
			this.toolTip1.SetToolTip(this.chkMan, "choose the output filename manually");
			this.chkMan.Click += new System.EventHandler(this.chkMan_Click);
			// 
			// tabControl2
			// 
			this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl2.Controls.Add(this.tabPage3);
			this.tabControl2.Controls.Add(this.tabPage4);
			this.tabControl2.Location = new System.Drawing.Point(4, 2);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.ShowToolTips = true;
			this.tabControl2.Size = new System.Drawing.Size(540, 540);
			this.tabControl2.TabIndex = 11;
			this.tabControl2.Tag = "";
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage3.Controls.Add(this.checkBoxSort);
			this.tabPage3.Controls.Add(this.panelCoverPackBack);
			this.tabPage3.Controls.Add(this.cboAlbumArtType);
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
			this.tabPage3.Size = new System.Drawing.Size(532, 514);
			this.tabPage3.TabIndex = 0;
			this.tabPage3.Text = "Make Album";
			// 
			// panelCoverPackBack
			// 
			this.panelCoverPackBack.Controls.Add(this.pictureBoxCoverPackBack);
			this.panelCoverPackBack.Location = new System.Drawing.Point(8, 168);
			this.panelCoverPackBack.Name = "panelCoverPackBack";
			this.panelCoverPackBack.Size = new System.Drawing.Size(75, 75);
			this.panelCoverPackBack.TabIndex = 26;
			// 
			// pictureBoxCoverPackBack
			// 
			this.pictureBoxCoverPackBack.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxCoverPackBack.Name = "pictureBoxCoverPackBack";
			this.pictureBoxCoverPackBack.Size = new System.Drawing.Size(75, 75);
			this.pictureBoxCoverPackBack.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxCoverPackBack.TabIndex = 19;
			this.pictureBoxCoverPackBack.TabStop = false;
			// 
			// cboAlbumArtType
			// 
			this.cboAlbumArtType.Items.AddRange(new object[] {
            "Front",
            "Back"});
			this.cboAlbumArtType.Location = new System.Drawing.Point(4, 64);
			this.cboAlbumArtType.Name = "cboAlbumArtType";
			this.cboAlbumArtType.Size = new System.Drawing.Size(80, 21);
			this.cboAlbumArtType.TabIndex = 25;
			this.cboAlbumArtType.Text = "Front";
			// 
			// buttonDown
			// 
			this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDown.Location = new System.Drawing.Point(397, 16);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(30, 25);
			this.buttonDown.TabIndex = 23;
			this.buttonDown.Text = "Dn";
			this.buttonDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.buttonDown, "move the selected track Down");
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// buttonUp
			// 
			this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonUp.Location = new System.Drawing.Point(366, 16);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(30, 25);
			this.buttonUp.TabIndex = 22;
			this.buttonUp.Text = "Up";
			this.buttonUp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.buttonUp, "move the selected track Up");
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// btnRandomize
			// 
			this.btnRandomize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRandomize.Location = new System.Drawing.Point(428, 16);
			this.btnRandomize.Name = "btnRandomize";
			this.btnRandomize.Size = new System.Drawing.Size(100, 25);
			this.btnRandomize.TabIndex = 21;
			this.btnRandomize.Text = "Randomize List";
			this.toolTip1.SetToolTip(this.btnRandomize, "randomize the track list");
			this.btnRandomize.Click += new System.EventHandler(this.randomize_list);
			// 
			// panelCoverPack
			// 
			this.panelCoverPack.Controls.Add(this.pictureBoxCoverPack);
			this.panelCoverPack.Location = new System.Drawing.Point(8, 88);
			this.panelCoverPack.Name = "panelCoverPack";
			this.panelCoverPack.Size = new System.Drawing.Size(75, 75);
			this.panelCoverPack.TabIndex = 20;
			// 
			// pictureBoxCoverPack
			// 
			this.pictureBoxCoverPack.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxCoverPack.Name = "pictureBoxCoverPack";
			this.pictureBoxCoverPack.Size = new System.Drawing.Size(75, 75);
			this.pictureBoxCoverPack.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxCoverPack.TabIndex = 19;
			this.pictureBoxCoverPack.TabStop = false;
			// 
			// btnCoverPack
			// 
			this.btnCoverPack.Location = new System.Drawing.Point(2, 40);
			this.btnCoverPack.Name = "btnCoverPack";
			this.btnCoverPack.Size = new System.Drawing.Size(80, 25);
			this.btnCoverPack.TabIndex = 18;
			this.btnCoverPack.Tag = "";
			this.btnCoverPack.Text = "Add Cover";
			this.btnCoverPack.Click += new System.EventHandler(this.btnCoverPack_Click);
			// 
			// btnOpenFolder
			// 
			this.btnOpenFolder.Location = new System.Drawing.Point(88, 8);
			this.btnOpenFolder.Name = "btnOpenFolder";
			this.btnOpenFolder.Size = new System.Drawing.Size(80, 25);
			this.btnOpenFolder.TabIndex = 2;
			this.btnOpenFolder.Text = "Add Folder";
			this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClear.Location = new System.Drawing.Point(403, 488);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(125, 25);
			this.btnClear.TabIndex = 17;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// chkDelete
			// 
			this.chkDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.chkDelete.Location = new System.Drawing.Point(184, 13);
			this.chkDelete.Name = "chkDelete";
			this.chkDelete.Size = new System.Drawing.Size(165, 19);
			this.chkDelete.TabIndex = 3;
			this.chkDelete.Text = "Delete source file(s)";
			this.toolTip1.SetToolTip(this.chkDelete, "delete the source file(s) after packing...");
			this.chkDelete.Click += new System.EventHandler(this.chkDelete_Click);
			// 
			// listBoxSourceTracks
			// 
			this.listBoxSourceTracks.AllowDrop = true;
			this.listBoxSourceTracks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxSourceTracks.BackColor = System.Drawing.Color.White;
			this.listBoxSourceTracks.DataSource = this.albSourceTracks.Tracks;
			this.listBoxSourceTracks.DisplayMember = "TrackName";
			this.listBoxSourceTracks.ForeColor = System.Drawing.Color.Black;
			this.listBoxSourceTracks.HorizontalScrollbar = true;
			this.listBoxSourceTracks.Location = new System.Drawing.Point(88, 40);
			this.listBoxSourceTracks.Name = "listBoxSourceTracks";
			this.listBoxSourceTracks.Size = new System.Drawing.Size(440, 212);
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
			this.tabPage4.Size = new System.Drawing.Size(532, 514);
			this.tabPage4.TabIndex = 1;
			this.tabPage4.Text = "Unpack Album";
			// 
			// btnSelectNone
			// 
			this.btnSelectNone.Location = new System.Drawing.Point(2, 200);
			this.btnSelectNone.Name = "btnSelectNone";
			this.btnSelectNone.Size = new System.Drawing.Size(80, 25);
			this.btnSelectNone.TabIndex = 21;
			this.btnSelectNone.Text = "Select None";
			this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Location = new System.Drawing.Point(2, 224);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(80, 25);
			this.btnSelectAll.TabIndex = 20;
			this.btnSelectAll.Text = "Select All";
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// lblOffset
			// 
			this.lblOffset.Location = new System.Drawing.Point(8, 40);
			this.lblOffset.Name = "lblOffset";
			this.lblOffset.Size = new System.Drawing.Size(72, 19);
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
			this.cboFilters.Location = new System.Drawing.Point(1, 64);
			this.cboFilters.Name = "cboFilters";
			this.cboFilters.Size = new System.Drawing.Size(80, 21);
			this.cboFilters.TabIndex = 4;
			this.cboFilters.Text = "default";
			this.cboFilters.Visible = false;
			this.cboFilters.SelectedIndexChanged += new System.EventHandler(this.cboFilters_SelectedIndexChanged);
			// 
			// btnunClear
			// 
			this.btnunClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnunClear.Location = new System.Drawing.Point(403, 488);
			this.btnunClear.Name = "btnunClear";
			this.btnunClear.Size = new System.Drawing.Size(125, 25);
			this.btnunClear.TabIndex = 12;
			this.btnunClear.Text = "Clear";
			this.btnunClear.Click += new System.EventHandler(this.btnunClear_Click);
			// 
			// txtunSource
			// 
			this.txtunSource.AllowDrop = true;
			this.txtunSource.Location = new System.Drawing.Point(88, 8);
			this.txtunSource.Name = "txtunSource";
			this.txtunSource.ReadOnly = true;
			this.txtunSource.Size = new System.Drawing.Size(320, 20);
			this.txtunSource.TabIndex = 2;
			this.txtunSource.Text = "";
			this.txtunSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtunSource_DragDrop);
			this.txtunSource.TextChanged += new System.EventHandler(this.txtunSource_TextChanged);
			this.txtunSource.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtunSource_DragEnter);
			// 
			// lstunSource
			// 
			this.lstunSource.AllowDrop = true;
			this.lstunSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lstunSource.BackColor = System.Drawing.Color.White;
			this.lstunSource.ForeColor = System.Drawing.Color.Black;
			this.lstunSource.Location = new System.Drawing.Point(88, 40);
			this.lstunSource.Name = "lstunSource";
			this.lstunSource.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstunSource.Size = new System.Drawing.Size(440, 212);
			this.lstunSource.TabIndex = 5;
			this.lstunSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstunSource_DragDrop);
			this.lstunSource.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstunSource_DragEnter);
			// 
			// btnunSource
			// 
			this.btnunSource.Location = new System.Drawing.Point(2, 8);
			this.btnunSource.Name = "btnunSource";
			this.btnunSource.Size = new System.Drawing.Size(80, 25);
			this.btnunSource.TabIndex = 1;
			this.btnunSource.Text = "Open Album";
			this.btnunSource.Click += new System.EventHandler(this.btnunSource_Click);
			// 
			// btnunPack
			// 
			this.btnunPack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnunPack.Location = new System.Drawing.Point(214, 488);
			this.btnunPack.Name = "btnunPack";
			this.btnunPack.Size = new System.Drawing.Size(125, 25);
			this.btnunPack.TabIndex = 11;
			this.btnunPack.Click += new System.EventHandler(this.btnunPack_Click);
			// 
			// tabControl3
			// 
			this.tabControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl3.Controls.Add(this.tabPage5);
			this.tabControl3.Location = new System.Drawing.Point(4, 256);
			this.tabControl3.Name = "tabControl3";
			this.tabControl3.SelectedIndex = 0;
			this.tabControl3.Size = new System.Drawing.Size(524, 232);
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
			this.tabPage5.Size = new System.Drawing.Size(516, 206);
			this.tabPage5.TabIndex = 0;
			this.tabPage5.Text = "Auto";
			// 
			// checkBoxExtras
			// 
			this.checkBoxExtras.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxExtras.Checked = true;
			this.checkBoxExtras.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxExtras.Location = new System.Drawing.Point(395, 8);
			this.checkBoxExtras.Name = "checkBoxExtras";
			this.checkBoxExtras.Size = new System.Drawing.Size(114, 28);
			this.checkBoxExtras.TabIndex = 16;
			this.checkBoxExtras.Text = "Extract extras";
			this.toolTip1.SetToolTip(this.checkBoxExtras, "extracts extras such as Albumn Art, Comment and Lyrics");
			this.checkBoxExtras.CheckedChanged += new System.EventHandler(this.checkBoxExtras_CheckedChanged);
			// 
			// checkBoxArtistAsParent
			// 
			this.checkBoxArtistAsParent.Enabled = false;
			this.checkBoxArtistAsParent.Location = new System.Drawing.Point(256, 128);
			this.checkBoxArtistAsParent.Name = "checkBoxArtistAsParent";
			this.checkBoxArtistAsParent.Size = new System.Drawing.Size(240, 18);
			this.checkBoxArtistAsParent.TabIndex = 15;
			this.checkBoxArtistAsParent.Text = "Create Album folder as a subfolder of Artist";
			this.toolTip1.SetToolTip(this.checkBoxArtistAsParent, "creates a folder for Album as a subfolder of Artist");
			this.checkBoxArtistAsParent.CheckedChanged += new System.EventHandler(this.checkBoxArtistAsParent_CheckedChanged);
			// 
			// checkBoxUnIncludeArtist
			// 
			this.checkBoxUnIncludeArtist.Location = new System.Drawing.Point(10, 128);
			this.checkBoxUnIncludeArtist.Name = "checkBoxUnIncludeArtist";
			this.checkBoxUnIncludeArtist.Size = new System.Drawing.Size(198, 18);
			this.checkBoxUnIncludeArtist.TabIndex = 14;
			this.checkBoxUnIncludeArtist.Text = "Use Artist folder";
			this.toolTip1.SetToolTip(this.checkBoxUnIncludeArtist, "prefixes the output folder name with the artist");
			this.checkBoxUnIncludeArtist.CheckedChanged += new System.EventHandler(this.checkBoxUnIncludeArtist_CheckedChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(10, 160);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(120, 15);
			this.label6.TabIndex = 13;
			this.label6.Text = "Final Output";
			// 
			// txtunAutoOut
			// 
			this.txtunAutoOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtunAutoOut.Location = new System.Drawing.Point(10, 176);
			this.txtunAutoOut.Name = "txtunAutoOut";
			this.txtunAutoOut.ReadOnly = true;
			this.txtunAutoOut.Size = new System.Drawing.Size(494, 20);
			this.txtunAutoOut.TabIndex = 10;
			this.txtunAutoOut.Text = "";
			this.txtunAutoOut.TextChanged += new System.EventHandler(this.txtunAutoOut_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(256, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 15);
			this.label4.TabIndex = 10;
			this.label4.Text = "Album";
			// 
			// txtunAutoAlbum
			// 
			this.txtunAutoAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtunAutoAlbum.BackColor = System.Drawing.Color.White;
			this.txtunAutoAlbum.Location = new System.Drawing.Point(256, 96);
			this.txtunAutoAlbum.Name = "txtunAutoAlbum";
			this.txtunAutoAlbum.Size = new System.Drawing.Size(246, 20);
			this.txtunAutoAlbum.TabIndex = 9;
			this.txtunAutoAlbum.Text = "";
			this.txtunAutoAlbum.TextChanged += new System.EventHandler(this.txtunAutoAlbum_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(10, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 15);
			this.label5.TabIndex = 8;
			this.label5.Text = "Artist";
			// 
			// txtunAutoArtist
			// 
			this.txtunAutoArtist.Location = new System.Drawing.Point(10, 96);
			this.txtunAutoArtist.Name = "txtunAutoArtist";
			this.txtunAutoArtist.ReadOnly = true;
			this.txtunAutoArtist.Size = new System.Drawing.Size(238, 20);
			this.txtunAutoArtist.TabIndex = 8;
			this.txtunAutoArtist.Text = "";
			this.txtunAutoArtist.TextChanged += new System.EventHandler(this.txtunAutoArtist_TextChanged);
			// 
			// btnunSetFolder
			// 
			this.btnunSetFolder.Location = new System.Drawing.Point(10, 16);
			this.btnunSetFolder.Name = "btnunSetFolder";
			this.btnunSetFolder.Size = new System.Drawing.Size(125, 25);
			this.btnunSetFolder.TabIndex = 6;
			this.btnunSetFolder.Text = "Destination Folder";
			this.btnunSetFolder.Click += new System.EventHandler(this.btnunSetFolder_Click);
			// 
			// txtunAutoFolder
			// 
			this.txtunAutoFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtunAutoFolder.Location = new System.Drawing.Point(10, 48);
			this.txtunAutoFolder.Name = "txtunAutoFolder";
			this.txtunAutoFolder.ReadOnly = true;
			this.txtunAutoFolder.Size = new System.Drawing.Size(494, 20);
			this.txtunAutoFolder.TabIndex = 7;
			this.txtunAutoFolder.Text = "";
			this.txtunAutoFolder.TextChanged += new System.EventHandler(this.txtunAutoFolder_TextChanged);
			// 
			// chkDeleteAlbum
			// 
			this.chkDeleteAlbum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chkDeleteAlbum.Location = new System.Drawing.Point(424, 11);
			this.chkDeleteAlbum.Name = "chkDeleteAlbum";
			this.chkDeleteAlbum.Size = new System.Drawing.Size(96, 19);
			this.chkDeleteAlbum.TabIndex = 3;
			this.chkDeleteAlbum.Text = "Delete album";
			this.toolTip1.SetToolTip(this.chkDeleteAlbum, "delete the source album after unpacking...");
			this.chkDeleteAlbum.Click += new System.EventHandler(this.chkDeleteAlbum_Click);
			// 
			// urlHome
			// 
			this.urlHome.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.urlHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.urlHome.Location = new System.Drawing.Point(352, 544);
			this.urlHome.Name = "urlHome";
			this.urlHome.Size = new System.Drawing.Size(128, 21);
			this.urlHome.TabIndex = 14;
			this.urlHome.TabStop = true;
			this.urlHome.Text = "TaltaLor Homepage";
			this.urlHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlHome_LinkClicked);
			// 
			// urlPayPal
			// 
			this.urlPayPal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.urlPayPal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.urlPayPal.Location = new System.Drawing.Point(400, 4);
			this.urlPayPal.Name = "urlPayPal";
			this.urlPayPal.Size = new System.Drawing.Size(141, 18);
			this.urlPayPal.TabIndex = 15;
			this.urlPayPal.TabStop = true;
			this.urlPayPal.Text = "make a PayPal Donation";
			this.urlPayPal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlPayPal_LinkClicked);
			// 
			// lblVersion
			// 
			this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblVersion.Location = new System.Drawing.Point(480, 545);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(37, 20);
			this.lblVersion.TabIndex = 16;
			this.lblVersion.Text = "v";
			// 
			// pbTotal
			// 
			this.pbTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pbTotal.Location = new System.Drawing.Point(224, 545);
			this.pbTotal.Name = "pbTotal";
			this.pbTotal.Size = new System.Drawing.Size(120, 18);
			this.pbTotal.TabIndex = 17;
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label7.Location = new System.Drawing.Point(176, 548);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(45, 19);
			this.label7.TabIndex = 18;
			this.label7.Text = "Album";
			// 
			// checkBoxSort
			// 
			this.checkBoxSort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxSort.Checked = true;
			this.checkBoxSort.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.checkBoxSort.Location = new System.Drawing.Point(424, 256);
			this.checkBoxSort.Name = "checkBoxSort";
			this.checkBoxSort.Size = new System.Drawing.Size(104, 19);
			this.checkBoxSort.TabIndex = 27;
			this.checkBoxSort.Text = "Sort added files";
			this.toolTip1.SetToolTip(this.checkBoxSort, "delete the source file(s) after packing...");
			// 
			// MP3AlbumReader
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(547, 568);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.pbTotal);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.urlPayPal);
			this.Controls.Add(this.urlHome);
			this.Controls.Add(this.tabControl2);
			this.Controls.Add(this.pbTrack);
			this.Controls.Add(this.stbCopy);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(555, 600);
			this.Name = "MP3AlbumReader";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = ".:MP3 Album Maker";
			this.Resize += new System.EventHandler(this.mp3albumreader_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MP3AlbumReader_Closing);
			this.Load += new System.EventHandler(this.MP3AlbumReader_Load);
			this.Activated += new System.EventHandler(this.MP3AlbumReader_Activated);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.panelCoverPackBack.ResumeLayout(false);
			this.panelCoverPack.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.albSourceTracks)).EndInit();
			this.tabPage4.ResumeLayout(false);
			this.tabControl3.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

        
        
        
        
        
        #region scripting actions
        /// <summary>
        /// Stores the current prefix and suffix boxes; the Closing handler calls it, so edits carry
        /// over to the next run.
        /// </summary>
        private void SaveSettings()
        {
            miosettings.SaveSettings(txtAutoPrefix.Text, txtAutoSuffix.Text);
        }

        /// <summary>
        /// Two or more arguments are sorted into switches and plain inputs. A single argument is
        /// either the -sendto request or a path to open or pack.
        /// </summary>
        private void Command_Line(string [] args)
		{
			if ( args.Length > 1 )
			{ 
                
                // set up arrays
                System.Collections.ArrayList arrInput = new System.Collections.ArrayList();
                System.Collections.ArrayList arrSwitch = new System.Collections.ArrayList();


                //split all input into the commands, array, and switched array.
                for (int iA = 0; iA < args.Length; iA++)
                {
                    // An argument starting with '-' is a switch. One containing '=' carries a
                    // value, and any other is a bare flag.
                    if (args[iA].StartsWith("-"))
                    {
                        arrSwitch.Add(args[iA]);
                        string[] strSplitSwitch = args[iA].Split('=');

                        
                        if (strSplitSwitch.Length > 1)
                        {
                            parse_Switch(strSplitSwitch);
                        }
                        else
                        {
                            // Bare switches other than -script and -artist are recorded in
                            // arrSwitch but set nothing.
                            if (args[iA].Equals(strScriptSwitch)) { bScript = true;    }
                            if (args[iA].Equals(UseArtistFolderName)) { bUseArtistFolderName = true; }
                        }
                       
                        
                    }
                    else
                    {
                        arrInput.Add(args[iA]);
                    }
                   
                }
               
                
                // Any switch at all selects scripted mode, so plain inputs given together with a
                // switch are not packed. Each handler below ends the process; if none of their
                // conditions hold, the window opens normally.
                if ( arrSwitch.Count  != 0) // run as burried command line
                {
                    // check for scripting switch
                    if (bScript && bList && File.Exists(strList) && bStyle && strStyle.Equals("unpack"))
                    {
                        // Needs -script, -style=unpack and a -list file that exists; every album
                        // path listed in it is unpacked.
                        handle_ScriptedUnPack();
                    }


                    if (bScript && bScriptedIn && bScriptedOut)
                    {
                        // Needs -script, -input and -output. It unpacks one album and is reached
                        // only when the list-unpack case above did not apply.
                        handle_ScriptedSimpleUnPack();
                        
                    }

                    // Needs -script, -style=pack and an existing -list file; every folder listed
                    // in it is packed.
                    if (bScript && bList && File.Exists(strList) && bStyle && strStyle.Equals("pack"))
                    {
                        handle_ScriptedPack();
                       

                    }
                    
                    
                   
                }
                else //run as simple command line
                {
                    // Without switches, all the given paths are packed directly.
                    handle_Non_Scripting(arrInput);
                    
                }


                
            }



			else
			{
                // With a single argument, a -sendto prefix in any case installs a shortcut, and
                // anything else is treated as a path.
                string strCommand = args[0];
                if (strCommand.ToLower().StartsWith("-sendto"))
                {
                    string strFilename = "MP3AlbumMaker.lnk";

                    // The shortcut is copied from the per-user application data folder into the
                    // user's SendTo folder, overwriting any existing copy; copy errors are
                    // ignored.
                    string strSource = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppDataMit), strFilename);
                    string strdest = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SendTo), strFilename);

                    if (File.Exists(strSource))
                    {
                        try { File.Copy(strSource, strdest, true); }
                        catch { }
                    }
                    else // try back by 1 folder, is it roaming?
                    {
                        string strPathAllUser = System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
                        string strPathAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        int iIndex = strPathAppData.ToLower().IndexOf("microsoft");
                        string strPathApp = "";
                        if (iIndex > -1) 
                        {
                             strPathApp = strPathAppData.Substring(iIndex, strPathAppData.Length - iIndex);
                                      
                        }
                        else
                        {
                            strPathApp =  strPathAppData.ToLower().Replace(System.Environment.GetEnvironmentVariable("USERPROFILE").ToLower() + "\\", "");
                        }


                        strSource = Path.Combine(Path.Combine(strPathAllUser, strPathApp), Path.Combine(AppDataMit, strFilename));
                        

                        if (File.Exists(strSource))
                        {
                            try { File.Copy(strSource, strdest, true); }
                            catch { }
                        }

                    }

                    // The -sendto run ends here whether or not a shortcut was found.
                    System.Environment.Exit(0);
                }
                else
                {
                // An existing file opens in the Unpack tab; setting the source box runs its
                // TextChanged handler, which previews the album.
                if(File.Exists(strCommand))
				{
                    tabControl2.SelectedTab = tabPage4;
					strunreadPath = strCommand;
					txtunSource.Text = strunreadPath;
				}
                
				else if ( Directory.Exists(strCommand))
                {
                    // For a folder, its top-level files are added and packed at once, using the
                    // name built from the first added track, and then the process exits.
                    string [] strGetFiles =   Directory.GetFiles(strCommand);
                    add_file_to_list(strGetFiles); 
                    this.btnPack_Click(null, new EventArgs());
                    System.Environment.Exit(0);
                }
				}
			}

               
         
		}



        /// <summary>
        /// Inputs are all files or all folders; a mix of the two exits without packing.
        /// </summary>
        private void handle_Non_Scripting(System.Collections.ArrayList arrInput)
        {
            // Record whether any input exists as a folder and whether any exists as a file.
            bool IsDir = false;
            bool IsFile = false;

            //check for mix of inputs
            for (int iI = 0; iI < arrInput.Count; iI++)
            {
                string Input = arrInput[iI].ToString();
                IsDir = IsDir || Directory.Exists(Input);
                IsFile = IsFile || File.Exists(Input);
                
            }

            if (IsFile)
            {
                if (IsDir)
                {
                    System.Environment.Exit(0);
                }
            }

            //process input
            if (IsFile)
            {
                // All files go into one album: they are copied into an array for add_file_to_list,
                // packed once under the name from the first track, and then the process exits. If
                // no input exists as a file or folder, neither branch runs and the window opens
                // with an empty list.
                string[] strFilesArray = new string[arrInput.Count];
                int iArrayIndex = 0;
                foreach (string input in arrInput)
                {
                    strFilesArray[iArrayIndex] = input;
                    iArrayIndex++;
                }
                add_file_to_list(strFilesArray);
                Start_Pack(null);
                System.Environment.Exit(0);
            }

            
            if (IsDir)
            {
                // Each folder becomes its own album. The progress window counts folders, and
                // Clear_Pack empties the list between folders so that the next folder's first
                // track sets a new name.
                ScriptProgress sc = new ScriptProgress();
                sc.Message = "Tasks Completed";
                sc.Show();
                sc.Progress = 0;
                sc.setMax(arrInput.Count);
                foreach (string input in arrInput)
                {
                    string[] strFilesArray = System.IO.Directory.GetFiles(input);
                    add_file_to_list(strFilesArray);
                    
                    sc.FromLabel = "From: " + input;
                    // Read after adding, because adding the first track is what fills txtAutoOut.
                    sc.ToLabel = "To: " + txtAutoOut.Text;
                    Start_Pack(sc.pb2);
                    Clear_Pack();
                    sc.Progress += 1;

                }
                System.Environment.Exit(0);
                
                
            }

        }

        private void handle_ScriptedSimpleUnPack()
        {

            // The log name holds day, month, year, hour and minute, so a second run in the same
            // minute reuses the same name.
            string strDate = DateTime.Now.ToString("dd-MM-yyyy_HH-mm");

            string strFullPath = strScriptedOut + "\\Mp3AlbumMaker-" + strDate + ".log";

            System.IO.StreamWriter swLog = null;
           
            // Checks that the output folder is writable: it is created if needed, and the log file
            // is created and then deleted. On failure a message is shown and the process exits
            // with code 123.
            try
            {
                if (!System.IO.Directory.Exists(strScriptedOut))
                { System.IO.Directory.CreateDirectory(strScriptedOut); }

                swLog = new System.IO.StreamWriter(strFullPath, false);
                swLog.Close();
                System.IO.File.Delete(strFullPath);

            }
            catch (Exception)
            {

                System.Windows.Forms.MessageBox.Show(strFileAccessError, "File Write Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                System.Environment.Exit(123);
            }
            // The log is reopened in append mode for the real run.
            swLog = new System.IO.StreamWriter(strFullPath, true);

            if (System.IO.File.Exists(strScriptedIn))
            {
                System.IO.FileInfo fiInput = new System.IO.FileInfo(strScriptedIn);
                string strOutputPath = "";
                if (bScriptedOut)
                {
                    if (System.IO.Directory.Exists(strScriptedOut))
                    {
                        strOutputPath = strScriptedOut;
                    }

                }

                // Selecting the Unpack tab and setting the source box runs Get_Preview, which
                // fills lstunSource with track names and proposes the artist and album.
                tabControl2.SelectedTab = tabPage4;
                strunreadPath = strScriptedIn;
                txtunSource.Text = strunreadPath;
                check_PathLengths();

                // When the first preview line contains the invalid-album text after its first
                // character, the input is copied unchanged into the output folder; CopyTo with
                // false throws if a file of that name is already there.
                if (lstunSource.Items[0].ToString().IndexOf(strInvalid) > 0)
                { fiInput.CopyTo(Path.Combine(strScriptedOut, fiInput.Name), false); }

                Disable_Controls();
                btnunPack.Text = strGo;

                // Unpacks straight into the -output folder, with no artist or album subfolder. The
                // final true takes the place that UnPack fills with the extract-extras option.
                AlbumMaker.AlbumReader unAlbum = new AlbumMaker.AlbumReader();
                unAlbum.read_Album(strunreadPath, strScriptedOut, false, ref bAbort, bDeleteAlbum, null, btnunPack, lstunSource, null, true);

                // An error is added to the list and logged; the run still exits with code 0 below.
                if (unAlbum.bError)
                {
                    lstunSource.Items.Add(strAlbumErrorLine1);
                    lstunSource.Items.Add(strAlbumErrorLine2);
                    swLog.WriteLine(strunreadPath + " this does not appear to be a valid MP3 album ");
                }

                btnunPack.Text = strGo;
                Enable_Controls();

                if (bDeleteAlbum && !bAbort && btnunPack.Text != strGo) { Clear_unPack(); }
            }
            else
            { swLog.WriteLine("File does not exist: " + strScriptedIn); }
            swLog.Close();
            System.Environment.Exit(0);







        }

        private void handle_ScriptedUnPack()
        {
            // The log goes next to the list file and is named by date and minute, like the
            // single-album log.
            System.IO.FileInfo fiList = new System.IO.FileInfo(strList);
            string strListPath = fiList.Directory.FullName;
            string strDate = DateTime.Now.ToString("dd-MM-yyyy_HH-mm");
            string strLogPath = strListPath + "\\Mp3AlbumMaker-" + strDate + ".log";

            System.IO.StreamWriter swLog = null;
            //open log as overwrite
            try
            {
                // Creating the log empty is the writability check; failure shows a message and
                // exits with code 123.
                swLog = new System.IO.StreamWriter(strLogPath, false);
                swLog.Close();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(strFileAccessError, "File Write Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                System.Environment.Exit(123);
            }
            // The first pass counts ReadLine calls including the final null, so a three-line list
            // gives iLines = 4. The second loop also runs once more for that null, which logs a
            // missing file and advances the progress, so the bar reaches its maximum.
            System.IO.StreamReader srList = new System.IO.StreamReader(strList);
            int iLines = 0;
            string strLine = "";
            //first run to count lines
            while (strLine != null)
            {
                strLine = srList.ReadLine();
                iLines++;
            }
            srList.Close();
            strLine = "";
            srList = new System.IO.StreamReader(strList);
            ScriptProgress sc = new ScriptProgress();
            sc.Show();
            sc.Progress = 0;
            sc.setMax(iLines);
            while (strLine != null)
            {
                // The log is opened and closed once per line, so each entry is written out before
                // the next album starts.
                swLog = new System.IO.StreamWriter(strLogPath, true);

                strLine = srList.ReadLine();

                if (System.IO.File.Exists(strLine))
                {

                    string strOutputPath = "";
                    // The output base is the -output folder when it is given and exists; otherwise
                    // it is the folder that holds the album.
                    if (bScriptedOut)
                    {
                        if (strScriptedOut != "" && System.IO.Directory.Exists(strScriptedOut))
                        {
                            strOutputPath = strScriptedOut;

                        }
                        else
                        {
                            fiList = new System.IO.FileInfo(strLine);
                            strOutputPath = fiList.Directory.FullName;
                        }
                    }
                    else
                    {
                        fiList = new System.IO.FileInfo(strLine);
                        strOutputPath = fiList.Directory.FullName;
                    }

                    // Setting the source box runs Get_Preview, which sets strunAutoArtist and
                    // strunAutoAlbum for the folder built below.
                    tabControl2.SelectedTab = tabPage4;
                    strunreadPath = strLine;
                    txtunSource.Text = strunreadPath;
                    check_PathLengths();
                    if (lstunSource.Items[0].ToString().IndexOf(strInvalid) > 0) { swLog.WriteLine(strunreadPath + " this does not appear to be a valid MP3 album "); }

                    // Each album goes to base\artist\album, with the artist first passed through
                    // TrimFrom with the configured prefix. For example, base D:\Out, artist Band
                    // and album Live give D:\Out\Band\Live.
                    string albartist = TrimStringFromString.TrimFrom(strunAutoArtist, miosettings.strPrefixCALTEVIA, false);
                    string strOutFolder = strOutputPath + "\\" + albartist + "\\" + strunAutoAlbum;
                    sc.FromLabel = "From: " + strunreadPath;
                    sc.ToLabel = "To: " + strOutFolder;


                    Disable_Controls();
                    btnunPack.Text = strGo;

                    AlbumMaker.AlbumReader unAlbum = new AlbumMaker.AlbumReader();
                    // Both progress bars move during the unpack: pbTrack in the main window and
                    // pb2 in the script progress window.
                    unAlbum.read_Album(strunreadPath, strOutFolder, false, ref bAbort, bDeleteAlbum, pbTrack, btnunPack, lstunSource, sc.pb2, true);

                    if (unAlbum.bError)
                    {
                        lstunSource.Items.Add(strAlbumErrorLine1);
                        lstunSource.Items.Add(strAlbumErrorLine2);
                        swLog.WriteLine(strunreadPath + " this does not appear to be a valid MP3 album ");

                    }

                    btnunPack.Text = strGo;
                    Enable_Controls();

                    if (bDeleteAlbum && !bAbort && btnunPack.Text != strGo) { Clear_unPack(); }
                }
                else
                { swLog.WriteLine("File does not exist: " + strLine); }
                sc.Progress += 1;
                swLog.Close();
            }

            swLog.Close();
            System.Environment.Exit(0);
        }

        private void handle_ScriptedPack()
        {
            // The log sits next to the list file, is probed by creating it empty, and is reopened
            // for appending on each line, as in the unpack list run.
            System.IO.FileInfo fiList = new System.IO.FileInfo(strList);
            string strListPath = fiList.Directory.FullName;
            string strDate = DateTime.Now.ToString("dd-MM-yyyy_HH-mm");
            string strLogPath = strListPath + "\\Mp3AlbumMaker-" + strDate + ".log";

            System.IO.StreamWriter swLog = null;
            //open log as overwrite
            try
            {
                swLog = new System.IO.StreamWriter(strLogPath, false);
                swLog.Close();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(strFileAccessError, "File Write Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                System.Environment.Exit(123);
            }
            swLog.Close();

            System.IO.StreamReader srList = new System.IO.StreamReader(strList);
            int iLines = 0;
            string strLine = "";
            //first run to count lines
            while (strLine != null)
            {
                strLine = srList.ReadLine();
                iLines++;
            }
            srList.Close();
            strLine = "";
            srList = new System.IO.StreamReader(strList);
            ScriptProgress sc = new ScriptProgress();
            sc.Show();
            sc.Progress = 0;
            sc.setMax(iLines);
            while (strLine != null)
            {
                swLog = new System.IO.StreamWriter(strLogPath, true);

                strLine = srList.ReadLine();

                if (System.IO.Directory.Exists(strLine))
                {
                    
                    // With a usable -output folder the pack output is fixed to it, so Update_Auto
                    // writes there instead of into each tracks' folder, and Clear_Pack keeps it
                    // between folders.
                    if (bScriptedOut)
                    {
                        if (strScriptedOut != "" && System.IO.Directory.Exists(strScriptedOut))
                        {
                            bFixedOutputFolder = true;
                            txtAutoFolder.Text = strScriptedOut;
                        }
                    }
                    
                    // Each listed folder is one album. It is packed under the automatic name from
                    // its first track, and the list is then cleared for the next folder.
                    string[] strFilesArray = System.IO.Directory.GetFiles(strLine);
                    add_file_to_list(strFilesArray);
                  
                    sc.FromLabel = "From: " + strLine;
                    sc.ToLabel = "To: " + txtAutoOut.Text;
                    Start_Pack(sc.pb2);
                    Clear_Pack();
                }
                else
                { swLog.WriteLine("Directoty does not exist: " + strLine); }
                sc.Progress += 1;
                swLog.Close();
            }

            swLog.Close();
            System.Environment.Exit(0);
        }

        private void parse_Switch(string [] strSplitSwitch)
        {
            // Only the text after the first '=' is used, so a value that itself contains '=' is cut
            // at that point.
            switch (strSplitSwitch[0])
            {
                // Names are compared exactly, so case matters; an unknown name matches no case and
                // has no effect.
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

        #endregion
        
        
      
        
        
        
        //BEGIN Pack function - Joins MP3 files together with a tag containing album title and artist
        private void file_Join(string filePath, System.Windows.Forms.ProgressBar pbFiles)
		{
            // Resets the album bar. The track bar, the optional extra bar and the album bar then
            // advance as bytes are copied.
            if (this.pbTotal != null)
            {
                this.pbTotal.Value = 0;
            }
            // Album progress is measured in bytes: dAlbumTotal is the sum of the lengths recorded
            // when tracks were added, and dAlbumAccumulated grows by each file's length. For
            // tracks of 2,000,000 and 6,000,000 bytes, the bar reads 25 after the first and 100
            // after the second.
            double dAlbumTotal = 0.0;// accumulate totals for progress bar
            double dAlbumAccumulated = 0.0;// accumulate totals for progress bar

            foreach (Album.TracksRow trow in this.albSourceTracks.Tracks)
            { dAlbumTotal += trow.TrackLength; }

			int iFileLength;
			int iByteSize = iByteChunk;
            // as you must prepare the output file up front - overwrite it
            

          
            FileStream strmOutput = new FileStream(filePath, FileMode.Create, FileAccess.Write);
			// Creating the output truncates any file already at the path before any data is
			// written.
			BinaryWriter binWriter = new BinaryWriter(strmOutput);
            // A failure below, such as a track that was moved or deleted, ends the pack as Abort
            // does: the partial album is closed and deleted and the window is given back.
            try
            {
			// Ten-byte ID3 header: the three marker letters, major version 3, revision 0, a flags
			// byte left at zero, and four size bytes that are filled in below.
			byteFileBuffer = new byte[10];
			//Write ID3 version tag to begining of file
			byteFileBuffer[0] = (byte)'I';
			byteFileBuffer[1] = (byte)'D';
			byteFileBuffer[2] = (byte)'3';
			byteFileBuffer[3] = 3;

            byteFileBuffer[4] = 0; //Blank without this an MP3 player wont accept the file
			// The tag size must equal the total length of all frames written after the header.
			// Each frame is therefore built here only to measure it and built again below to write
			// it, and the two sequences must produce identical bytes and order.
			int iTagFrameLength = 0;


			//write the new title and artists tags- create the byte streams
            int iCoverArt = 0;
            int iCoverArtBack = 0;
            if (!strAlbumCoverPack.Equals(string.Empty))
            {
                // A cover counts only when its path is set; its picture frame is built now for its
                // length and rebuilt when it is written.
                iCoverArt = MIOMP3Tags.tag_writer_Image(strAlbumCoverPack, MIOMP3Tags.TAG_IMAGE_PICTURETYPE_FRONT).Length;
            }
            if (!strAlbumCoverPackBack.Equals(string.Empty))
            {
                iCoverArtBack = MIOMP3Tags.tag_writer_Image(strAlbumCoverPackBack, MIOMP3Tags.TAG_IMAGE_PICTURETYPE_BACK).Length;
            }
			iTagFrameLength += MIOMP3Tags.tag_writer(MIOMP3Tags.TAG_TITLE, strAutoAlbum, MIOMP3Tags.TAG_TITLE_PAD, useASCIITags).Length;//Title
			iTagFrameLength += MIOMP3Tags.tag_writer_text(strAutoAlbum, useASCIITags).Length;
			iTagFrameLength += MIOMP3Tags.tag_writer(MIOMP3Tags.TAG_ALBUM, strAutoAlbum, MIOMP3Tags.TAG_ALBUM_PAD, useASCIITags).Length;//Album
			iTagFrameLength += MIOMP3Tags.tag_writer_text(strAutoAlbum, useASCIITags).Length;
			iTagFrameLength += MIOMP3Tags.tag_writer(MIOMP3Tags.TAG_ARTIST, strAutoArtist, MIOMP3Tags.TAG_ARTIST_PAD, useASCIITags).Length;//Artist
			iTagFrameLength += MIOMP3Tags.tag_writer_text(strAutoArtist, useASCIITags).Length;
			iTagFrameLength += MIOMP3Tags.tag_writer(MIOMP3Tags.TAG_HTTP, strURL, MIOMP3Tags.TAG_HTTP_PAD, useASCIITags).Length;//URL
			iTagFrameLength += MIOMP3Tags.tag_writer_text(strURL, useASCIITags).Length;
            iTagFrameLength += iCoverArt; //cover art front
            iTagFrameLength += iCoverArtBack; // cover art back
			//now convert the length to a 4 byte integers
            byteTagBuffer = CALTEVIAByteOperations.GetByteLengthFromInt(iTagFrameLength, 128);
			byteFileBuffer[6] = byteTagBuffer[0];
			byteFileBuffer[7] = byteTagBuffer[1];
			byteFileBuffer[8] = byteTagBuffer[2];
			byteFileBuffer[9] = byteTagBuffer[3];

			//write data
			binWriter.Write(byteFileBuffer);
			// After the header come the frames. Each is a header from tag_writer followed by its
			// text from tag_writer_text, in the Title, Album, Artist, URL order used for the size
			// sum, and both the title and album frames carry the album name.
			byteFileBuffer= null;
          
			//write new tags
			binWriter.Write(MIOMP3Tags.tag_writer(MIOMP3Tags.TAG_TITLE, strAutoAlbum, MIOMP3Tags.TAG_TITLE_PAD, useASCIITags));
			binWriter.Write(MIOMP3Tags.tag_writer_text(strAutoAlbum, useASCIITags));
            byteTagBuffer = null;
            chrTagBuffer = null;
			//Album
			binWriter.Write(MIOMP3Tags.tag_writer(MIOMP3Tags.TAG_ALBUM, strAutoAlbum, MIOMP3Tags.TAG_ALBUM_PAD, useASCIITags));
			binWriter.Write(MIOMP3Tags.tag_writer_text(strAutoAlbum, useASCIITags));
            byteTagBuffer = null;
            chrTagBuffer = null;
			//Artist
			binWriter.Write(MIOMP3Tags.tag_writer(MIOMP3Tags.TAG_ARTIST, strAutoArtist, MIOMP3Tags.TAG_ARTIST_PAD, useASCIITags));
			binWriter.Write(MIOMP3Tags.tag_writer_text(strAutoArtist, useASCIITags));
            byteTagBuffer = null;
            chrTagBuffer = null;
            // URL
			binWriter.Write(MIOMP3Tags.tag_writer(MIOMP3Tags.TAG_HTTP, strURL, MIOMP3Tags.TAG_HTTP_PAD, useASCIITags));
			binWriter.Write(MIOMP3Tags.tag_writer_text(strURL, useASCIITags));
            byteTagBuffer = null;

            // add cover art
            if (iCoverArt > 0)
            {
                binWriter.Write(MIOMP3Tags.tag_writer_Image(strAlbumCoverPack, MIOMP3Tags.TAG_IMAGE_PICTURETYPE_FRONT));
            }
            if (iCoverArtBack > 0)
            {
                binWriter.Write(MIOMP3Tags.tag_writer_Image(strAlbumCoverPackBack, MIOMP3Tags.TAG_IMAGE_PICTURETYPE_BACK));
            }
            // end of new mp3 tags
            // needed to start mp3 player scanning for tags
            byteFileBuffer = new byte[5];
            byteFileBuffer[0] = 255;
            byteFileBuffer[1] = 0;
            byteFileBuffer[2] = 255;
            byteFileBuffer[3] = 0;
            byteFileBuffer[4] = 255;
            binWriter.Write(byteFileBuffer);
            byteFileBuffer = null;
            
            
			// insert the 10 empty mp3 blank frames
            if (byteBlankFrame == null)
            { throw new InvalidDataException("The first track has no MP3 frame header that can be read."); }
            // The blank block is sized as iBlankRepeat copies of the blank frame; for example, a
            // 417-byte frame gives a 4,170-byte block.
            int iLength = iBlankRepeat * byteBlankFrame.Length;
			int iA = 0;
			byteFileBuffer = new byte[iLength];
            
            int iLengthVBR = 0;
            if (byteVBRBlankFrame != null)
            { iLengthVBR = byteVBRBlankFrame.Length; }

            // Without a VBR frame, the blank frame is written iBlankRepeat times back to back.
            if (byteVBRBlankFrame == null)
            {
                for (int iI = 0; iI < iBlankRepeat; iI++)
                {
                    for (int j = 0; j < byteBlankFrame.Length; j++)
                    {
                        byteFileBuffer[iA] = byteBlankFrame[j];
                        iA++;
                    }
                }
            }
            else
            {
                // The VBR frame goes first. The loop after it runs from 1 to iBlankRepeat - 1, so
                // with iBlankRepeat = 10 it adds nine plain blank frames.
                for (int iI = 0; iI < byteVBRBlankFrame.Length; iI++)
                {
                    byteFileBuffer[iA] = byteVBRBlankFrame[iI];
                    iA++;
                }
                for (int iI = 1; iI < iBlankRepeat; iI++)
                {
                    for (int j = 0; j < byteBlankFrame.Length; j++)
                    {
                        byteFileBuffer[iA] = byteBlankFrame[j];
                        iA++;
                    }
                }
            }

			binWriter.Write(byteFileBuffer);
			byteFileBuffer= null;



			//This section writes the files name info now we know the track numbers sizes
			byteFileBuffer = new byte[iFileCount]; 
			// The count field is iFileCount spaces with the track count written as ASCII digits at
			// the start, so 7 tracks give "7" followed by 11 spaces.
			for (int iI = 0; iI < byteFileBuffer.Length ; iI++)
			{ 
				byteFileBuffer[iI] = (byte)' ';
            }

            string strCount = albSourceTracks.Tracks.Count.ToString();
            //write file count to output files
            for(int iI = 0; iI < strCount.Length; iI++)
            {
                byteFileBuffer[iI] = System.Convert.ToByte(strCount[iI]);
            }

            binWriter.Write(byteFileBuffer);
            byteFileBuffer = null;

            //create the header array
            double dOffset = System.Convert.ToDouble(iFileCount + (albSourceTracks.Tracks.Count * iFileNameSpace)) / 10000;
            
            // Index entries give each track's size and start offset in units of 10,000 bytes,
            // formatted with en-US numbers so that the decimal point is a dot. Offsets count from
            // the start of the count field, so the first track starts at (12 + n × 501) / 10000.
            // For two tracks of 3,000,000 and 4,500,000 bytes the entries read
            // 300[][]0.1014[][]name and 450[][]300.1014[][]name.
            double [] fileSizes = new double[albSourceTracks.Tracks.Count];
            //loop through the source files adding file names to the header
            for(int iI = 0; iI < albSourceTracks.Tracks.Count; iI++)
            {
                string strAlbum = albSourceTracks.Tracks[iI].TrackFullName;

                //OK lets work out the positionson a 'static' array
                byteFileBuffer = new byte[iFileNameSpace];
                // The entry text must fit in 501 characters; a longer size, offset and name string
                // runs past chrFileBuffer and ends the pack through the outer catch.
                chrFileBuffer = new char[iFileNameSpace];


                //preset arrays with blanks
                for (int iIndex = 0; iIndex < byteFileBuffer.Length; iIndex++)
                { 
                    byteFileBuffer[iIndex] = (byte)' ';
                    chrFileBuffer[iIndex] = ' ';
                }

               
                //write text
                
                FileInfo finInfo = new FileInfo(strAlbum);
                fileSizes[iI] = System.Convert.ToDouble(finInfo.Length) / 10000;
                // The first track keeps the starting offset, and each later track adds the
                // previous track's size.
                if (iI != 0)
                { dOffset = dOffset + fileSizes[iI - 1]; }

                NumberFormatInfo MyNfi = new CultureInfo("en-US", false).NumberFormat;
                string strTagString = fileSizes[iI].ToString(MyNfi) + "[][]" + dOffset.ToString(MyNfi) + "[][]" + finInfo.Name;
                for(int iIndex = 0; iIndex < strTagString.Length; iIndex++)
                {
                    chrFileBuffer[iIndex] = strTagString[iIndex];
                }
                
                // The offsets above count 501 bytes per entry, so the entry is written as its first
                // 501 bytes of UTF-8: the text, then the space padding.
                binWriter.Write(System.Text.Encoding.UTF8.GetBytes(chrFileBuffer), 0, iFileNameSpace);
                byteFileBuffer = null;
                
                finInfo = null;
            }

            // Track data is copied in table order, the same order as the index entries above, so
            // each recorded offset points at its own track.
            for (int iIndex = 0; iIndex < albSourceTracks.Tracks.Count; iIndex++)
            {
                iByteSize = iByteChunk;
                //get the track name
                string strSourceFile = albSourceTracks.Tracks[iIndex].TrackFullName;
                if (listBoxSourceTracks.Items.Count > 0)
                {
                    // Selecting the row shows which track is being copied.
                    listBoxSourceTracks.SelectedIndex = iIndex;
                }
                //access chunks of bytes
                FileStream strmInput = new FileStream(strSourceFile, FileMode.Open, FileAccess.Read);
                BinaryReader binReader = new BinaryReader(strmInput);
                int iByteOffset = 0;
                pbTrack.Value = 0;
                if (pbFiles != null)
                { pbFiles.Value = 0; }
                iFileLength = System.Convert.ToInt32(strmInput.Length);
                dAlbumAccumulated += iFileLength;
                int iLengthRemains = iFileLength;

                // Each step reads up to iByteChunk bytes and appends them, so a 150,000-byte track
                // is copied in steps of 65,335, 65,335 and 19,330 bytes. DoEvents lets the window
                // process clicks during the copy, which is how the Abort button can set bAbort.
                while (iLengthRemains != 0)
                {
                    
                    // On abort the output is closed and deleted, and this track's loop stops.
                    if (bAbort)
                    {
                        strmOutput.Close();
                        System.IO.File.Delete(filePath);
                        break;
                    }

                    if (iByteSize > iLengthRemains)
                    { iByteSize = iLengthRemains; }
                    byteFileBuffer = binReader.ReadBytes(iByteSize);
                    try
                    {
                        binWriter.Write(byteFileBuffer);
                        iByteOffset = iByteOffset + iByteSize;
                        iLengthRemains = iFileLength - iByteOffset;
                        double dPercent = (System.Convert.ToDouble(iByteOffset) / System.Convert.ToDouble(iFileLength)) * 100;
                        pbTrack.Value = System.Convert.ToInt32(dPercent);
                        if (pbFiles != null)
                        { pbFiles.Value = System.Convert.ToInt32(dPercent); }
                        Application.DoEvents();
                    }
                    catch (System.IO.IOException)
                    {
                        // A write failure is reported and sets bAbort, so the next pass closes and
                        // deletes the partial output.
                        MessageBox.Show(this, "disk write error, check you have enough disk space and access to the specified disk", "Disk Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.bAbort = true;
                    }
                }
                    
                double dAlbPct = (dAlbumAccumulated / dAlbumTotal) * 100;
                if (this.pbTotal != null)
                {
                    this.pbTotal.Value = (int)dAlbPct;
                }
                
                strmInput.Close();
                binReader.Close();
                strmInput = null;
                binReader = null;
                
                
			}
			}
            catch (Exception ePack)
            {
                MessageBox.Show(this, "Unable to pack the album:\n" + ePack.Message, "Pack Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                strmOutput.Close();
                System.IO.File.Delete(filePath);
                this.bAbort = true;
            }
			// The writer and stream are closed on every path out of the method, including after an
			// abort has already closed the stream.
			binWriter.Close();
            strmOutput.Close();
			binWriter = null;
            strmOutput = null; 
			
			
			// need to remove the files that are packed - so we close them off above
			if (bDeleteSource && !bAbort )
			{
				// Sources are deleted only after a pack that was not aborted. A file that cannot
				// be deleted is reported, the remaining files are still tried, and the list is
				// then emptied.
				for (int iI = 0; iI < albSourceTracks.Tracks.Count;iI++)
				{
                    string strDeleteable = albSourceTracks.Tracks[iI].TrackFullName;
					try { File.Delete(strDeleteable);	 }
					 
                    catch(Exception) 
                    { 
                        MessageBox.Show(this, "Unable to delete:\n" + albSourceTracks.Tracks[iI].TrackName, "File Delete Error" ); 
                    }
				}
                albSourceTracks.Clear();
			}
            // Restoring the idle caption is what tells Start_Pack and the list's selection handler
            // that no pack is running.
            btnPack.Text = strGo;
            pbTrack.Value = 0;

            if (pbFiles != null) { pbFiles.Value = 0; }

			Enable_Controls();
		}
		//END - pack function


        

		#region events
		//set source file and startup modes
		private void btnPack_Click(object sender, System.EventArgs e)
		{
            
            
            // The same button starts a pack and, while one runs, requests an abort through
            // Start_Pack.
            Start_Pack(null);
            
           
		}
        private void Start_Pack(System.Windows.Forms.ProgressBar pbFiles)
        {
            // Refuses to pack when any input path equals the output path, compared without regard
            // to case, because the output is truncated before the inputs are read.
            bool bOverwrite = false;

            for (int iA = 0; iA < albSourceTracks.Tracks.Count; iA++)
            {
                string strFullName = albSourceTracks.Tracks[iA].TrackFullName;
                if (this.strwritePath != null && strFullName.ToLower() == this.strwritePath.ToLower())
                {
                    bOverwrite = true;
                    MessageBox.Show("You have a file in the list which is the same as the output file\n\tplease remove it from the list");
                }
            }

            // Packing needs at least one track and an output path.
            if (albSourceTracks.Tracks.Count != 0 && (strwritePath != null) && bOverwrite ==false)
            {

                string strAbort = "Abort Copy";

                // While a pack runs the caption is "Abort Copy". A click that reaches here through
                // DoEvents only sets bAbort, and the copy loop then acts on it.
                if (btnPack.Text == strAbort)
                {
                    bAbort = true;
                    return;
                }

                bool bErrorFile = false;

                try
                {
                    // Creating the output file checks that the path is legal and writable before
                    // any work starts; it also truncates an existing file.
                    FileStream fsWritePath = new FileStream(this.strwritePath, FileMode.Create, FileAccess.Write);
                    fsWritePath.Close();
                }
                catch (Exception)
                {
                    MessageBox.Show(null, "Unable to create path:\n" + this.strwritePath + "\nplease enter a legal path that is not read-only and try again", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bErrorFile = true;
                }

                //check space is enough for MP3
                check_DiskSpace();
                if (bErrorFile == false)
                {

                    // bAbort is cleared from any earlier run, and the caption changes and the
                    // controls are locked for the whole of file_Join.
                    bAbort = false;
                    btnPack.Text = strAbort;
                    Disable_Controls();
                    btnPack.Refresh();

                    file_Join(this.strwritePath, pbFiles);

                }
            }



        }

		private void check_DiskSpace()
		{		
		}

		private void btnOpen_Click(object sender, System.EventArgs e)
		{ source_Open(); }
        private void source_Open()
		{
			// A cancelled dialog leaves FileNames empty, so nothing is added. With sorting on,
			// names are ordered as strings, so ...\10 x.mp3 comes before ...\2 x.mp3.
			OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "MP3 Files (*.mp3)|*.mp3";
            openFile.Multiselect = true;
            if (this.strCurrentSourceFolder != "") { openFile.InitialDirectory = this.strCurrentSourceFolder; }
			openFile.ShowDialog();
            string[] FileNames = openFile.FileNames;
            
            
            if (checkBoxSort.Checked) { Array.Sort(FileNames); }
            add_file_to_list(FileNames);
		}

        private void btnOpenFolder_Click(object sender, System.EventArgs e)
		{ source_OpenFolder(); }

        private void source_OpenFolder()
        {
            // The chosen folder becomes the next starting point, and its top-level files are
            // added, without the sort option, only when GotFolder returns true.
            SELRARIA.FolderBrowser folderBrowser1 = new SELRARIA.FolderBrowser(this.strCurrentSourceFolder);
            this.strCurrentSourceFolder = folderBrowser1.GetFolder();
            if (folderBrowser1.GotFolder())
            {

                string[] strGetFiles = Directory.GetFiles(strCurrentSourceFolder);
         

                this.add_file_to_list(strGetFiles);
            }
        }
		private void btnDest_Click(object sender, System.EventArgs e)
		{ dest_Open(); }

        private void dest_Open()
        {
            // The output path is cleared first, so cancelling the dialog leaves no manual
            // destination; a chosen name also reaches strwritePath through txtDest's change
            // handler.
            this.strwritePath = null;
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = "MP3 Files (*.mp3)|*.mp3";
            if (this.strCurrentDestination != "") { saveFile.InitialDirectory = this.strCurrentDestination; }
            saveFile.ShowDialog();
            if (saveFile.FileName != "")
            {
                this.strwritePath = saveFile.FileName;
                this.txtDest.Text = this.strwritePath;
            }
        }

        //Startup
        private void MP3AlbumReader_Load(object sender, System.EventArgs e)
        {
            // Both action buttons start with the idle caption that the code compares against.
            this.btnPack.Text = this.strGo;
            this.btnunPack.Text = this.strGo;

            this.Text = ".:MP3 Album Maker by TaltaLor";
            this.lblBitrate.Text = "";
            lblVersion.Text = strVersion;
            //Add tooltips
            this.toolTip1.SetToolTip(this.btnOpen, "add a file or a selection of files to the list");
            this.toolTip1.SetToolTip(this.btnOpenFolder, "add a whole folder of files to the list");
            this.toolTip1.SetToolTip(this.btnSetFolder, "set the destination folder for the new album");
            this.toolTip1.SetToolTip(this.btnPack, "start the packing process");
            this.toolTip1.SetToolTip(this.chkAuto, "the destination file name and location will be built for\nfrom the first track Artists and the Parent Folder");
            this.toolTip1.SetToolTip(this.chkMan, "the destination file name and location will be preset by you");
            this.toolTip1.SetToolTip(this.chkFixDestFolder, "check this if you want the destination folder to remain the same after pressing Clear");
            this.toolTip1.SetToolTip(this.urlHome, "go to the TaltaLor homepage");
            this.toolTip1.SetToolTip(this.txtAutoFolder, "destination folder");
            this.toolTip1.SetToolTip(this.txtunAutoFolder, "destination folder\nthis remains the same until you click Clear");
            this.toolTip1.SetToolTip(this.urlPayPal, "MP3 Album Maker is freeware\nif you wish you can make a donation using PayPal");
            this.toolTip1.SetToolTip(this.txtAutoArtist, "this will be the prefix to the album");
            this.toolTip1.SetToolTip(this.txtAutoAlbum, "this will added to the album name");
            this.toolTip1.SetToolTip(this.txtAutoSuffix, "this is used to identify the album package - better to leave to the default");
            this.toolTip1.SetToolTip(this.listBoxSourceTracks, "drag and drop your MP3's here, or whole folders\nyou can remove items by selecting them and pressing Backspace");
            this.toolTip1.SetToolTip(this.btnunSource, "open an album you want to check or unpack");
            this.toolTip1.SetToolTip(this.lstunSource, "drag your album here");
            this.toolTip1.SetToolTip(this.btnunSetFolder, "set the destination folder or\nuse the automatically generated one");
            this.toolTip1.SetToolTip(this.btnPack, "start packing this album");
            this.toolTip1.SetToolTip(this.btnunPack, "start unpacking this album");
            this.toolTip1.SetToolTip(this.btnClear, "clear this form ready for the next album");
            this.toolTip1.SetToolTip(this.btnunClear, "clear this form\nonly needed if you want to change the destination folder");
            this.toolTip1.SetToolTip(this.cboFilters, "change the filter to suit different albums:\n\n" + "'default' = MP3AlbumMaker Version 3.x onwards\n" + "'TaltaLorv2' = MP3AlbumMaker Version 2.x onwards\n" + "'TaltaLorv1' = MP3AlbumMaker Version 1.05 and below\n" + "'ALBW' = standard wrapped ALBW albums\n" + "'winamp1' = ALBW albums with tags edited by winamp 1st attempt1\n" + "'winamp2' = ALBW albums with tags edited by winamp 1st attempt2\n");
            this.toolTip1.SetToolTip(this.txtunAutoAlbum, "a subfolder will be created with this title");
            this.toolTip1.SetToolTip(this.btnSetFolder, "set the destination folder for the new album");
            this.Resize_Form();
            
        }

        /// <summary>
        /// Redraws the track bar on each timer tick, which the designer sets to every 1000 ms.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            this.pbTrack.Refresh();
        }

        //source list events
        private void listBoxSourceTracks_DragDrop(object sender, DragEventArgs e)
        {

            // Dropped items may be files or folders; add_file_to_list expands folders.
            string[] strFiles = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
            if (checkBoxSort.Checked) { Array.Sort(strFiles); }
            add_file_to_list(strFiles);
        }
        private void add_file_to_list(string[] arrlist)
        {
            // Each entry is expanded: an existing file stands for itself, an existing folder for
            // its top-level files, and anything else is skipped. Only files whose extension is
            // .mp3, in any case, become rows.
            foreach (string strPath in arrlist)
            {
                string[] arrPath = null;

                if (File.Exists(strPath))
                {
                    arrPath = new string[] { strPath };
                }
                if (System.IO.Directory.Exists(strPath))
                {
                    arrPath = System.IO.Directory.GetFiles(strPath);
                }

                if (arrPath != null)
                {
                    foreach (string FilePath in arrPath)
                    {
                     

                        FileInfo fin = new FileInfo(FilePath);
                        if (fin.Exists && fin.Extension.ToLower() == MP3AlbumReader.strFileExt)
                        {

                            // Each row records name, full path and byte length; the length later
                            // drives the album progress bar.
                            AlbumMaker.Album.TracksRow trow = albSourceTracks.Tracks.NewTracksRow();
                            trow.TrackName = fin.Name;
                            trow.TrackFullName = fin.FullName;
                            trow.TrackLength = fin.Length;
                            //now see if we can add the file, if not leave it out
                            try
                            {
                                // A row that the table rejects is left out without notice.
                                albSourceTracks.Tracks.AddTracksRow(trow);
                            }
                            catch { }
                            
                            // Update_Auto acts only when the table holds exactly one track, so the
                            // first track added sets the automatic name and later ones leave it
                            // alone.
                            this.Update_Auto();

                        }
                    }
                }
            }
        }

        private void listBoxSourceTracks_DragEnter(object sender, DragEventArgs e)
		{
			if ( e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) )
			{ e.Effect = DragDropEffects.Copy; }
		}

		private void chkAuto_Click(object sender, System.EventArgs e)
		{
            // The two mode boxes are kept opposite. Switching takes the output path from the
            // automatic name or from the manual box, and toggles which controls can edit it.
            if (this.chkAuto.Checked)
            {
                this.chkMan.Checked = false;
                this.strwritePath = this.strAutoOut;
                Enable_Auto();
            }
            else
            {
                this.chkMan.Checked = true;
                this.strwritePath = this.txtDest.Text;
                Disable_Auto();
            }
		}

		private void chkMan_Click(object sender, System.EventArgs e)
		{
            if (this.chkMan.Checked)
            {
                this.chkAuto.Checked = false;
                this.strwritePath = this.txtDest.Text;
                Disable_Auto();
            }
            else
            {
                this.chkAuto.Checked = true;
                this.strwritePath = this.strAutoOut;
                Enable_Auto();
            }
		}

		private void Disable_Auto()
		{	
			this.btnSetFolder.Enabled = false;
			this.txtAutoPrefix.Enabled = false;
			this.txtAutoSuffix.Enabled = false;
            this.btnDest.Enabled = true;
			this.txtDest.Enabled = true;
		}

		private void Enable_Auto()
		{
			this.btnSetFolder.Enabled = true;
			this.txtAutoPrefix.Enabled = true;
			this.txtAutoSuffix.Enabled = true;
            this.btnDest.Enabled = false;
			this.txtDest.Enabled = false;
		}

		private void listBoxSourceTracks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The name is rebuilt on selection changes only while no pack runs, because file_Join
			// moves the selection for each track it copies.
			if(btnPack.Text == strGo)
			{ Update_Auto(); }
		}

		/// <summary>
		/// Builds the automatic output from the first track: the album from its parent folder's
		/// name and the artist from the first piece of its file name. The result is folder\prefix +
		/// artist - album + suffix.mp3. It also reads the track's MP3 header for the bitrate label
		/// and for the frames file_Join needs.
		/// </summary>
		private void Update_Auto()
		{
			//Make Auto() names
			if ( albSourceTracks.Tracks.Count == 1 )
			{
                string Item = albSourceTracks.Tracks[0].TrackFullName;
			
				//get Album path
                FileInfo fin = new FileInfo(Item);
                strCurrentSourceFolder = fin.DirectoryName;

				//reset blank frame
				byteBlankFrame = null;

                //get conversion bitrate data
                MP3Header head = new MP3Header();
                // If the header cannot be read, byteBlankFrame stays null from the reset above and
                // file_Join will refuse the album.
                bool valid = head.ReadMP3Information(Item);
                
                if (valid)
                {
                    dCurrentBitrate = head.intBitRate;
                    
                    if(head.hasVBR)
                    {this.lblBitrate.Text = strBitrateLabel + " VBR"; }
            else 
                {this.lblBitrate.Text = strBitrateLabel + " " + dCurrentBitrate.ToString();}

                    byteBlankFrame = head.bBlankFrame;
                    byteVBRBlankFrame = head.bVBRFrame;
                }

				//get Folder
                strAutoFolder = System.Convert.ToString(System.IO.Directory.GetParent(Item) );
                 strAutoFolder = this.Clean_Folder(strAutoFolder);
				//make album
                string[] arrPath = strAutoFolder.Split('\\', Path.DirectorySeparatorChar);
                // The album is the last folder name; for example, a track in D:\Music\Live Set
                // gives the album Live Set.
                strAutoAlbum = arrPath[arrPath.Length - 1];

                //make artist
				string[] strArtist = Item.Split('\\', Path.DirectorySeparatorChar);
                // The delimiter from Delimiter.GetDelimiter is used as a regular expression, and
                // the first piece of the file name is kept. If the name is Band - Song.mp3 and the
                // delimiter matches " - ", the artist is Band. A leading "01" or "1" stands for
                // various artists.
                strAutoArtist = strArtist[strArtist.Length -1].Trim();
				string strSplit = Delimiter.GetDelimiter(strAutoArtist);
				Regex rgxSplit = new Regex(strSplit);
				string[] arrSplit = rgxSplit.Split(strAutoArtist);

				strAutoArtist = arrSplit[0].Trim();
				//check for leading 01.mp3 then VA
				if(strAutoArtist == "01" || strAutoArtist == "1"){ strAutoArtist = "Various Artists"; }
                // When no delimiter split the name, the piece is the whole file name, so its .mp3
                // ending is removed here.
                if (strAutoArtist.Length > strFileExt.Length)
                {
                    if (strAutoArtist.Substring(strAutoArtist.Length - strFileExt.Length, strFileExt.Length).ToLower() == strFileExt)
                    {
                        strAutoArtist = strAutoArtist.Substring(0, strAutoArtist.Length - strFileExt.Length);
                    }
                }

                // With a fixed folder, the text box value is kept, with an artist subfolder added
                // and created on the spot if that option is set. Otherwise the tracks' own folder
                // is shown.
                if (this.bFixedOutputFolder)
                {
                    if (!bUseArtistFolderName)
                    { strAutoFolder = this.txtAutoFolder.Text; }
                    else
                    {
                        strAutoFolder = System.IO.Path.Combine(this.txtAutoFolder.Text, strAutoArtist);
                        if (!Directory.Exists(strAutoFolder)) { System.IO.Directory.CreateDirectory(strAutoFolder); }
                    }
                }
                else
                {
                    this.txtAutoFolder.Text = strAutoFolder;
                }
                    txtAutoArtist.Text = strAutoArtist;
				    txtAutoAlbum.Text = strAutoAlbum;

                if (!this.bFixedOutputFolder) { this.txtAutoFolder.Text = strAutoFolder; }
                    strAutoSuffix = this.txtAutoSuffix.Text;
                // For folder D:\Music\Live Set, an empty prefix, artist Band and suffix _x, this
                // gives D:\Music\Live Set\Band - Live Set_x.mp3; a null prefix or suffix adds
                // nothing.
                strAutoOut = strAutoFolder + "\\" + this.strAutoPrefix + strAutoArtist + " - " + strAutoAlbum + strAutoSuffix + strFileExt;
				this.txtAutoOut.Text = strAutoOut;

				// Only automatic mode takes this name as the output path; manual mode keeps the
				// path from txtDest.
				if(this.chkAuto.Checked)
				{ strwritePath = strAutoOut; }
			}
		}

		private void btnSetFolder_Click(object sender, System.EventArgs e)
		{
            // The chosen folder is remembered as the next starting point, and it is shown without
            // a trailing backslash when GotFolder confirms a choice.
            SELRARIA.FolderBrowser folderBrowser1 = new SELRARIA.FolderBrowser(this.strCurrentDestination);
            this.strAutoFolder = folderBrowser1.GetFolder();
            this.strCurrentDestination = this.strAutoFolder;
            
                if (folderBrowser1.GotFolder())
                {
                    this.strAutoFolder = this.Clean_Folder(this.strAutoFolder);
                    this.txtAutoFolder.Text = this.strAutoFolder;
                }
         
		}

		/// <summary>
		/// Drops one trailing backslash, so C:\Music\ becomes C:\Music and the drive root C:\
		/// becomes C:. The input must not be empty, because its last character is read.
		/// </summary>
		private string Clean_Folder(string strFolder)
		{
			//tidy folder string
            string strFix = strFolder;
            if (strFix.Substring(strFix.Length - 1, 1) == "\\")
            {
                strFix = strFix.Substring(0, strFix.Length - 1);
            }
			return strFix;
		}

		//route off unpacking an album
		private void btnunSetFolder_Click(object sender, System.EventArgs e)
		{
            // When no unpack folder has been picked yet, the browser starts where the pack browser
            // last was.
            if (strunCurrentDestination == "") { strunCurrentDestination = strCurrentDestination; }

            SELRARIA.FolderBrowser folderBrowser1 = new SELRARIA.FolderBrowser(this.strunCurrentDestination);
            this.strunAutoFolder = folderBrowser1.GetFolder();

            this.strunCurrentDestination = this.strunAutoFolder;
            

                if (folderBrowser1.GotFolder())
                {
                    this.strunAutoFolder = this.Clean_Folder(this.strunAutoFolder);
                    this.txtunAutoFolder.Text = this.strunAutoFolder;
                    

                }
        }

        //unpack album
        private void btnunPack_Click(object sender, System.EventArgs e)
        { UnPack(); }

        private bool UnPack()
        {
            // Checks path lengths, then either requests an abort of the running unpack or starts a
            // new one into strunAutoOut. An empty album name only shows a warning.
            if (!check_PathLengths()) { return false; }

            if (strunreadPath != null && strunAutoAlbum != "")
            {
                string strAbort = "Abort Copy";

                // The same caption toggle as packing: while "Abort Copy" is shown, a click only
                // sets bAbort for read_Album to see.
                if (btnunPack.Text == strAbort)
                {
                    bAbort = true;
                }
                else
                {



                    bAbort = false;
                    btnunPack.Text = strAbort;
                    Disable_Controls();
                    btnunPack.Refresh();
                    Disable_Controls();
                    AlbumMaker.AlbumReader unAlbum = new AlbumMaker.AlbumReader();
                    unAlbum.read_Album(strunreadPath, strunAutoOut, false, ref bAbort, bDeleteAlbum, pbTotal, btnunPack, lstunSource,pbTrack, bExtractExtras);
                    if (unAlbum.bError)
                    {
                        lstunSource.Items.Add(strAlbumErrorLine1);
                        lstunSource.Items.Add(strAlbumErrorLine2);
                    }
                    btnunPack.Text = strGo;
                    Enable_Controls();
                }
            }
            else if (strunreadPath != null && strunAutoAlbum == "")
            {
                MessageBox.Show(this, "please enter a name for the album", "Album Name Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return true;
        }

        private bool check_PathLengths()
        {
            string strFile = "";
            // Only selected preview entries are checked. A full path over 259 characters fails and
            // reports the excess, so a 270-character path asks for 11 fewer characters.
            for (int iA = 0; iA < lstunSource.SelectedIndices.Count; iA++) 
            {
                strFile = strunAutoOut + "\\" + lstunSource.Items[lstunSource.SelectedIndices[iA]].ToString();
                if (strFile.Length > 259) 
                {
                    MessageBox.Show(this, "the file path\n\n" + strFile + "\n\nspecified is too long you need to change the destination folder\nor the album name and reduce the full path length by " + System.Convert.ToString(strFile.Length - 259) + " characters", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }
        private void btnunSource_Click(object sender, System.EventArgs e)
        { Open_UnSource(); }
        private bool Open_UnSource()
        {

            // The source is cleared first; a cancelled dialog leaves it null, so the browse folder
            // stays as it was.
            strunreadPath = null;
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "MP3 Files (*.mp3)|*.mp3";
            if (this.strCurrentDestination != "") { openFile.InitialDirectory = this.strCurrentDestination; }
            openFile.ShowDialog();
            this.Add_UnSource_File(openFile.FileName);
            if (strunreadPath != null)
            {
                FileInfo fi = new FileInfo(strunreadPath);
                this.strCurrentDestination = fi.DirectoryName;
            }
            return true;
        }

        private void Add_UnSource_File(string strunPath)
        {
            // Accepts only an existing .mp3 file, and setting the box starts Get_Preview through
            // txtunSource_TextChanged. Other paths are ignored and the current source stays.
            if (File.Exists(strunPath))
            {
                //Open FileStream to gather information
                FileInfo fin = new FileInfo(strunPath);

                if (fin.Extension.ToLower() == MP3AlbumReader.strFileExt)
                {
                    strunreadPath = strunPath;
                    txtunSource.Text = strunreadPath;
                }
            }
        }

        private void txtunSource_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            { e.Effect = DragDropEffects.Copy; }

        }

        private void txtunSource_DragDrop(object sender, DragEventArgs e)
        {
            string[] arrdrop = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
            // Only the first dropped item is used.
            Add_UnSource_File(arrdrop[0]);
        }

        private void txtunSource_TextChanged(object sender, System.EventArgs e)
        {

            // Every source change rebuilds the preview and the proposed names.
            Get_Preview();
            txtunSource.SelectionStart = txtunSource.Text.Length;
        }

        private void Get_Preview()
        {
            // read_Album is called with the preview flag true and no output folder, and it returns
            // the track names. They are listed, all selected, and used to propose the artist,
            // album and folder.
            lstunSource.Items.Clear();
            if (File.Exists(strunreadPath))
            {
                //Open FileStream to gather information
                FileInfo fin = new FileInfo(strunreadPath);

                if (fin.Extension.ToLower() == MP3AlbumReader.strFileExt)
                {
                    lstunSource.Items.Clear();
                    string[] arrAlbum = new string[0];
                    
                    int iA = 0;

                    lstunSource.Items.Clear();
                    Update_CboFilters(cboFilters.Items[iA].ToString());

                    Disable_Controls();
                    AlbumMaker.AlbumReader unAlbum = new AlbumMaker.AlbumReader();
                    arrAlbum = unAlbum.read_Album(strunreadPath, "", true, ref bAbort, false, null, null, null, null, false);
                    
                    if(unAlbum.bError)
                    {
                        lstunSource.Items.Add(strAlbumErrorLine1);
                        lstunSource.Items.Add(strAlbumErrorLine2);
                    }
                            
                        btnunPack.Text = strGo;
                        Enable_Controls();
                    
                    if (bDeleteAlbum && !bAbort && btnunPack.Text != strGo) { Clear_unPack(); }
                    iA++;
                    for (int iI = 0; iI < arrAlbum.Length; iI++)
                    { lstunSource.Items.Add(arrAlbum[iI]); }

                    SelectAllUnFiles(true);
                    Generate_UnPack_Titles(arrAlbum);
                }
            }
        }
         /// <summary>
         /// Selection matters because check_PathLengths checks only the selected entries.
         /// </summary>
         private void SelectAllUnFiles(bool selected)
            {
                for (int i = 0; i < lstunSource.Items.Count; i++)
                {
                    lstunSource.SetSelected(i, selected);
                }
            }
        private void Generate_UnPack_Titles(string[] astrFileNames)
        {
            
            // Nothing is proposed when the album lists no tracks. The destination defaults to the
            // album's own folder unless one was already chosen.
            if (astrFileNames.Length != 0)
            {
                //make a title
                string strSource = Convert.ToString(System.IO.Directory.GetParent(this.strunreadPath));
                strSource = Clean_Folder(strSource);
                
                if (string.IsNullOrEmpty(strunAutoFolder)) { strunAutoFolder = strSource; }

               
                // The album's file name is split like pack names, after TrimFrom with the
                // configured prefix. For Band - Live Set_ALBW.mp3 and a delimiter matching " - ",
                // the artist is Band, and the album is Live Set once .mp3 and _ALBW are removed.
                string[] arrSource = this.strunreadPath.Split('\\', Path.DirectorySeparatorChar);

                strunAutoArtist = arrSource[arrSource.Length - 1];
                strunAutoArtist = TrimStringFromString.TrimFrom(strunAutoArtist, miosettings.strPrefixCALTEVIA, false);
                string strSplit = Delimiter.GetDelimiter(strunAutoArtist);
                Regex rgxSplit = new Regex(strSplit);
                string[] arrSplit = rgxSplit.Split(strunAutoArtist);
                strunAutoArtist = arrSplit[0].Trim();

                if (arrSplit.Length > 1)
                {
                    // A second piece of five characters or fewer is not used, and the album name
                    // stays as it was; longer pieces are also long enough for the four-character
                    // .mp3 check.
                    if (arrSplit[1].Length > 5)
                    {
                        strunAutoAlbum = arrSplit[1].Trim();

                        string strEnd = strunAutoAlbum.Substring(strunAutoAlbum.Length - strFileExt.Length, strFileExt.Length);
                        if (strEnd.ToLower() == MP3AlbumReader.strFileExt) { strunAutoAlbum = strunAutoAlbum.Substring(0, strunAutoAlbum.Length - strFileExt.Length).Trim(); }

                        

                        if (strunAutoAlbum.Length > strSuffixALBW.Length)
                        {
                            strEnd = strunAutoAlbum.Substring(strunAutoAlbum.Length - strSuffixALBW.Length, strSuffixALBW.Length);
                            if (strEnd.ToLower() == MP3AlbumReader.strSuffixALBW.ToLower()) { strunAutoAlbum = strunAutoAlbum.Substring(0, strunAutoAlbum.Length - strSuffixALBW.Length).Trim(); }
                        }

                        if (strunAutoAlbum.Length > miosettings.strSuffixCALTEVIA.Length)
                        {
                            strEnd = strunAutoAlbum.Substring(strunAutoAlbum.Length - miosettings.strSuffixCALTEVIA.Length, miosettings.strSuffixCALTEVIA.Length);
                            if (strEnd.ToLower() == miosettings.strSuffixCALTEVIA.ToLower()) { strunAutoAlbum = strunAutoAlbum.Substring(0, strunAutoAlbum.Length - miosettings.strSuffixCALTEVIA.Length).Trim(); }
                        }
                        
                    }
                }
                else
                {
                    // Without a delimiter, the whole name becomes the album and the artist is
                    // blank. TrimFrom is then applied for .mp3, the configured suffix, _ALBW and
                    // the configured prefix, in that order.
                    this.strunAutoAlbum = this.strunAutoArtist;

                    this.strunAutoArtist = "";
                    this.strunAutoAlbum =TrimStringFromString.TrimFrom(strunAutoAlbum, MP3AlbumReader.strFileExt, true);
                    this.strunAutoAlbum =TrimStringFromString.TrimFrom(strunAutoAlbum, this.miosettings.strSuffixCALTEVIA, true);
                    this.strunAutoAlbum =TrimStringFromString.TrimFrom(strunAutoAlbum, MP3AlbumReader.strSuffixALBW, true);
                    this.strunAutoAlbum =TrimStringFromString.TrimFrom(strunAutoAlbum, this.miosettings.strPrefixCALTEVIA, false);
                }

                txtunAutoArtist.Text = strunAutoArtist;
                txtunAutoAlbum.Text = strunAutoAlbum;
                txtunAutoFolder.Text = strunAutoFolder;
                Update_UnAutoArtist();

            }
        }


        private void btnClear_Click(object sender, System.EventArgs e)
        { Clear_Pack(); }

        private void Clear_Pack()
        {
            // Resets the pack side for the next album. A fixed output folder is kept; everything
            // else, including the track list and covers, is emptied, and the suffix returns to the
            // saved default.
            if (this.bFixedOutputFolder)
            { strAutoFolder = this.txtAutoFolder.Text; }


            else
            {
                strAutoFolder = null;
                this.txtAutoFolder.Text = null;
            }


            byteFileBuffer = null;

            strwritePath = null;
            strAutoArtist = null;
            strAutoAlbum = null;
            strAutoSuffix = null;
            strAlbumCoverPack = string.Empty;
            strAlbumCoverPackBack = string.Empty;
            pictureBoxCoverPack.Image = null;
            pictureBoxCoverPackBack.Image = null;
            txtAutoAlbum.Text = null;
            txtAutoArtist.Text = null;
            txtDest.Text = null;
            albSourceTracks.Clear();
            txtAutoSuffix.Text = this.miosettings.strSuffixCALTEVIA;
            strAutoOut = null;
            txtAutoOut.Text = null;
            lblBitrate.Text = "";

        }

        private void btnunClear_Click(object sender, System.EventArgs e)
        { Clear_unPack(); }

        /// <summary>
        /// Resets the unpack side and also empties the pack track list.
        /// </summary>
        private void Clear_unPack()
        {
               byteFileBuffer = null;

                strunAutoFolder = null;
                strunAutoArtist = null;
                strunAutoAlbum = null;
                strunAutoOut = null;
                strunreadPath = null;

                txtunAutoAlbum.Text = null;
                txtunAutoArtist.Text = null;
                txtunAutoFolder.Text = null;
                txtunAutoOut.Text = null;
                txtunSource.Text = null;
                lstunSource.Items.Clear();
                albSourceTracks.Clear();
        }

        /// <summary>
        /// Locks every input that could change paths or lists while a run is active. The two action
        /// buttons stay enabled so they can serve as Abort.
        /// </summary>
        private void Disable_Controls()
		{
            this.txtAutoAlbum.Enabled = false;
            this.txtAutoArtist.Enabled = false;

            this.txtAutoPrefix.Enabled = false;
            this.txtAutoSuffix.Enabled = false;
			
            this.txtDest.Enabled = false;
            this.txtunAutoAlbum.Enabled = false;

            this.btnOpenFolder.Enabled = false;
            this.chkAuto.Enabled = false;
            this.chkMan.Enabled = false;
            this.chkFixDestFolder.Enabled = false;
            this.chkDelete.Enabled = false;
            this.chkDeleteAlbum.Enabled = false;
            this.btnDest.Enabled = false;
            this.btnSetFolder.Enabled = false;

            this.txtunSource.Enabled = false;
            this.btnunSource.Enabled = false;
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
			this.checkBoxArtistAsParent.Enabled =false;
			this.txtunAutoArtist.Enabled = false;
			this.btnCoverPack.Enabled = false;
            this.btnSelectAll.Enabled = false;
            this.btnSelectNone.Enabled = false;
			this.checkBoxExtras.Enabled = false;
		}

		/// <summary>
		/// Unlocks the same controls. The unpack artist box and its subfolder option follow the Use
		/// Artist folder choice instead of being enabled outright.
		/// </summary>
		private void Enable_Controls()
		{
			this.txtAutoAlbum.Enabled = true;
			this.txtAutoArtist.Enabled = true;
            this.txtAutoPrefix.Enabled = true;
			this.txtAutoSuffix.Enabled = true;
			this.txtDest.Enabled = true;
			this.txtunAutoAlbum.Enabled = true;

            this.btnOpenFolder.Enabled = true;
            this.chkAuto.Enabled = true;
            this.chkMan.Enabled = true;
            this.chkFixDestFolder.Enabled = true;
            this.chkDelete.Enabled = true;
            this.chkDeleteAlbum.Enabled = true;
            this.btnDest.Enabled = true;
            this.btnSetFolder.Enabled = true;

            this.txtunSource.Enabled = true;
            this.btnunSource.Enabled = true;
            this.cboFilters.Enabled = true;

            this.listBoxSourceTracks.Enabled = true;
            this.lstunSource.Enabled = true;

            this.btnClear.Enabled = true;
            this.btnDest.Enabled = true;
            this.btnOpen.Enabled = true;

            this.btnunClear.Enabled = true;
            this.btnunSetFolder.Enabled = true;
            this.btnRandomize.Enabled = true;
            this.checkBoxUnIncludeArtist.Enabled = true;
            this.txtunAutoArtist.Enabled = bIncludeArtistUnPack;
            this.checkBoxArtistAsParent.Enabled = bIncludeArtistUnPack;
			this.btnCoverPack.Enabled = true;
            this.btnSelectAll.Enabled = true;
            this.btnSelectNone.Enabled = true;
			this.checkBoxExtras.Enabled = true;
        }

        //filter code
        private void cboFilters_SelectedIndexChanged(object sender, System.EventArgs e)
        { this.Update_CboFilters(cboFilters.Text); }

        private void Update_CboFilters(string _strFilter)
        {

        }

        private void Set_Out_Delimit(string strInfo)
        {
            
        }
        
        //event - auto text updates
        #region text updates
        private void txtunAutoFolder_TextChanged(object sender, System.EventArgs e)
        {
            strunAutoFolder = txtunAutoFolder.Text;
            Update_UnAutoArtist();
            txtunAutoFolder.SelectionStart = txtunAutoFolder.Text.Length;
        }
        private void txtunAutoArtist_TextChanged(object sender, System.EventArgs e)
        { Update_UnAutoArtist(); }

        private void Update_UnAutoArtist()
        {
            strunAutoArtist = txtunAutoArtist.Text;
            Set_Out_Delimit(strunAutoArtist);
            // Three layouts for folder F, artist A and album B: artist as parent gives F\A\B,
            // artist only gives F\A - B, and otherwise F\B.
            if (this.bIncludeArtistUnPack)
            {
                if (bArtistAsParentUnPack)
                    strunAutoOut = strunAutoFolder + "\\" + strunAutoArtist + "\\" + strunAutoAlbum;
                else
                    strunAutoOut = strunAutoFolder + "\\" + strunAutoArtist + " - " + strunAutoAlbum;             
            }
            else
                strunAutoOut = strunAutoFolder + "\\" + strunAutoAlbum;

            txtunAutoOut.Text = strunAutoOut;            
        }

        private void txtunAutoAlbum_TextChanged(object sender, System.EventArgs e)
        {
            strunAutoAlbum = txtunAutoAlbum.Text;
            Set_Out_Delimit(strunAutoAlbum);
            Update_UnAutoArtist();
        }

        private void txtAutoArtist_TextChanged(object sender, System.EventArgs e)
        {
            strAutoArtist = txtAutoArtist.Text;
            // Edits rebuild the output name only once tracks are listed; before that they just
            // update the stored part.
            if (listBoxSourceTracks.Items.Count > 0) { Text_Updates(); }
        }

        private void txtAutoAlbum_TextChanged(object sender, System.EventArgs e)
        {
            strAutoAlbum = txtAutoAlbum.Text;
            if (listBoxSourceTracks.Items.Count > 0) { Text_Updates(); }
        }

        private void txtAutoSuffix_TextChanged(object sender, System.EventArgs e)
        {
            strAutoSuffix = txtAutoSuffix.Text;
            if (listBoxSourceTracks.Items.Count > 0) { Text_Updates(); }
        }

        private void txtAutoFolder_TextChanged(object sender, System.EventArgs e)
        {
            if (listBoxSourceTracks.Items.Count > 0) { Text_Updates(); }
            txtAutoFolder.SelectionStart =  txtAutoFolder.Text.Length;
        }

        /// <summary>
        /// Typing a manual destination sets the output path directly.
        /// </summary>
        private void txtDest_TextChanged(object sender, System.EventArgs e)
        { strwritePath = txtDest.Text; }
        #endregion
		
		private void listBoxSourceTracks_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Backspace, character 8, removes the selected track; the list is bound to the table,
			// so it updates itself.
			if(e.KeyChar == 8)
			{
				// trash selected file out of the track list
				if(listBoxSourceTracks.Items.Count > 0 && listBoxSourceTracks.SelectedIndex != -1)
				{
					albSourceTracks.Tracks.RemoveTracksRow(albSourceTracks.Tracks[listBoxSourceTracks.SelectedIndex]);
				}
			}
		}


        private void mp3albumreader_Resize(object sender, System.EventArgs e)
		{
            Resize_Form();
        }


        private void Resize_Form()
        {
            // Stretches the unpack source box across the tab, leaving room for the Delete album
            // box and a 30-pixel margin.
            txtunSource.Width = this.tabControl2.Width - this.txtunSource.Left - 30 - this.chkDeleteAlbum.Width;
            this.pbTrack.BringToFront();

        }

        private void lstunSource_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            { e.Effect = DragDropEffects.Copy; }
        }

        private void lstunSource_DragDrop(object sender, DragEventArgs e)
        {
            string[] arrdrop = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
            Add_UnSource_File(arrdrop[0]);
        }

        #region menu code
        private void urlHome_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            System.Diagnostics.Process.Start(MP3AlbumReader.strURL);
		}

        private void urlPayPal_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(string.Format("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=donate@taltalor.example&item_name=TaltaLor Donation {0}&no_note=1&currency_code=USD&tax=0", strVersion));
            
        }
        #endregion

		private void txtAutoPrefix_TextChanged(object sender, System.EventArgs e)
		{
            strAutoPrefix = txtAutoPrefix.Text;
			if(listBoxSourceTracks.Items.Count > 0)
			{ Text_Updates(); }
		}

		private void Text_Updates()
		{
            string strHyp = "";
            // The same pattern as Update_Auto, except that " - " is added only when neither artist
            // nor album is an empty string.
            if (this.strAutoArtist != "" && this.strAutoAlbum != "") { strHyp = " - ";}
			strAutoOut = strAutoFolder + "\\" + this.strAutoPrefix + strAutoArtist + strHyp + strAutoAlbum + strAutoSuffix + strFileExt;
			this.txtAutoOut.Text = this.strAutoOut;
			
			if(this.chkAuto.Checked)
			{ strwritePath = strAutoOut; }
		}

		private void txtAutoOut_TextChanged(object sender, System.EventArgs e)
		{
			this.txtAutoOut.SelectionStart = this.txtAutoOut.Text.Length;
		}

		private void txtunAutoOut_TextChanged(object sender, System.EventArgs e)
		{
			this.txtunAutoOut.SelectionStart = this.txtunAutoOut.Text.Length;
		}

		private void MP3AlbumReader_Activated(object sender, System.EventArgs e)
		{
			this.Resize_Form();
		}

		private void chkFixDestFolder_Click(object sender, System.EventArgs e)
		{
            // Fixing the folder is allowed only while a folder is shown; otherwise the tick is
            // removed. While the folder is fixed, the folder button is off and the
            // artist-subfolder option is available.
            if (this.txtAutoFolder.Text != "" && this.txtAutoFolder.Text != null)
            {
                if (this.chkFixDestFolder.Checked)
                {
                    this.bFixedOutputFolder = true;
                    this.btnSetFolder.Enabled = false;
                    this.checkBoxUseArtist.Enabled = true;
                }
                else
                {
                    this.bFixedOutputFolder = false;
                    this.btnSetFolder.Enabled = true;
                    this.checkBoxUseArtist.Enabled = false;
                }
            }
            else
            { chkFixDestFolder.Checked = false; }

			
		}

		private void chkDelete_Click(object sender, System.EventArgs e)
		{
            // Deleting sources takes effect only after the user confirms; answering No unticks the
            // box.
            if (this.chkDelete.Checked)
            {
                DialogResult answer = MessageBox.Show(this, "Are you sure you want to delete the source file(s) after packing?", "Delete Source Files", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes) { this.bDeleteSource = true; }
                else
                {
                    this.bDeleteSource = false;
                    this.chkDelete.Checked = false;
                }
            }
            else
            { this.bDeleteSource = false; }
		}

		private void chkDeleteAlbum_Click(object sender, System.EventArgs e)
		{
            if (this.chkDeleteAlbum.Checked)
            {
                DialogResult answer = MessageBox.Show(this, "Are you sure you want to delete the source album after unpacking?", "Delete Source Album", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes) { this.bDeleteAlbum = true; }
                else
                {
                    this.bDeleteAlbum = false;
                    this.chkDeleteAlbum.Checked = false;
                }
            }
            else
            { this.bDeleteAlbum = false; }
		}

		private void checkBoxUseArtist_Click(object sender, System.EventArgs e)
		{
            // Either change empties the pack list, so the next first track rebuilds the name with
            // or without the artist subfolder.
            if (this.checkBoxUseArtist.Checked)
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




		private void MP3AlbumReader_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Saves the prefix and suffix as the window closes.
            this.SaveSettings();
		}




		private void btnCoverPack_Click(object sender, System.EventArgs e)
		{
			Open_Cover();
		}
        
        private void Open_Cover()
		{
			// The combo box picks front or back. A cancelled dialog stores an empty path, which
			// file_Join reads as no cover for that side, and the picture box keeps its image.
			OpenFileDialog openFile = new OpenFileDialog();
			openFile.Filter = "image files (*.jpg *.jpeg *.png)|*.jpg; *.jpeg; *.png";
			openFile.Multiselect = false;
            if (this.strCurrentSourceFolder != "") { openFile.InitialDirectory = this.strCurrentSourceFolder; }
			openFile.ShowDialog();

            if (cboAlbumArtType.SelectedItem.ToString().ToLower().Equals("front"))
			{
				this.strAlbumCoverPack = openFile.FileName;
				this.SetPictureBox(this.strAlbumCoverPack, pictureBoxCoverPack, panelCoverPack);
			}
			else
			{
				this.strAlbumCoverPackBack = openFile.FileName;
				this.SetPictureBox(this.strAlbumCoverPackBack, pictureBoxCoverPackBack, panelCoverPackBack);
			}
		}

		private void SetPictureBox(string filename, System.Windows.Forms.PictureBox p, System.Windows.Forms.Control parent)
		{
			// An empty path, a missing file or a zero-length file leaves the box unchanged.
			if (filename != null && !filename.Equals(string.Empty))
			{
				FileInfo fi = new FileInfo(filename);
				if (fi.Exists && fi.Length > 0)
				{

					try
					{
						// Open a Stream and decode the image into a bitmap of its own, so that the
						// stream can be closed. Decode errors are written to the console and leave
						// the previous picture in place.
						FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
						System.Drawing.Image image;
						try
						{
							using (Image decoded = Image.FromStream(stream)) { image = new Bitmap(decoded); }
						}
						finally
						{
							stream.Close();
						}

						// set the pictureBox dimensions depending on
						// image size compared to maximum box size
						p = PictureBoxSizer.SetDimensions(image, p, parent);

						p.Image = image;
					}
					catch (Exception eImage)
					{
						Console.WriteLine(eImage.Message);
					}
				}
			}
		}

		
		private void randomize_list(object sender, EventArgs e)
		{
			// Five moves per track, so 8 tracks get 40 moves.
			shuffleTable(albSourceTracks.Tracks, (albSourceTracks.Tracks.Count * 5));
		}
		
		public static DataTable shuffleTable(DataTable inputTable)
		{
			// Overload that uses three moves per row.
			return shuffleTable(inputTable, inputTable.Rows.Count * 3);
		}

		private void checkBoxExtras_CheckedChanged(object sender, EventArgs e)
		{
			bExtractExtras = checkBoxExtras.Checked; 
		}

		private void btnSelectNone_Click(object sender, EventArgs e)
		{
			SelectAllUnFiles(false);
		}

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			SelectAllUnFiles(true);
		}

        private void checkBoxArtistAsParent_CheckedChanged(object sender, EventArgs e)
        {
            bArtistAsParentUnPack = checkBoxArtistAsParent.Checked;
            Update_UnAutoArtist();
        }

        private void checkBoxUnIncludeArtist_CheckedChanged(object sender, EventArgs e)
        {
            bIncludeArtistUnPack = checkBoxUnIncludeArtist.Checked;
            txtunAutoArtist.Enabled = bIncludeArtistUnPack;
            txtunAutoArtist.ReadOnly = !bIncludeArtistUnPack;
            checkBoxArtistAsParent.Enabled = bIncludeArtistUnPack;
            Update_UnAutoArtist();
        }

    /// <summary>
    /// Randomly shuffles a data table.
    /// </summary>
    /// <param name="inputTable"></param>
    /// <param name="shuffleIterations"></param>
    /// <returns></returns>
    public static DataTable shuffleTable(DataTable inputTable, int shuffleIterations)
    {
        int randomNumber;
 
        // Each move appends a copy of a randomly picked row and removes the original, which sends
        // the picked row to the end.
        Random rnd = new Random();
        
        for (int i = 0; i < shuffleIterations; i++)
        {
            randomNumber = rnd.Next(0, inputTable.Rows.Count - 1);
            inputTable.Rows.Add(inputTable.Rows[randomNumber].ItemArray);
            inputTable.Rows.RemoveAt(randomNumber);
        }
        return inputTable;
    }
   
    /// <summary>
    /// Moves a row within a datatable.
    /// </summary>
    /// <param name="inputTable">DataTable containing the rows</param>
    /// <param name="index">zero-based index of row to be moved.</param>
    private void moveRow2(DataTable inputTable, int index, bool movedown)
    {
        int direction = index+1;
        
        if (movedown)
        {
            direction = index-1;
        }
        
        DataRow dr = inputTable.NewRow();
        dr.ItemArray = (object[])inputTable.Rows[index].ItemArray.Clone();
        
        inputTable.Rows.InsertAt(dr, direction);
        inputTable.Rows.Remove(inputTable.Rows[(index)]);
    }

    /// <summary>
    /// Moves a row within a datatable.
    /// </summary>
    /// <param name="inputTable">DataTable containing the rows</param>
    /// <param name="index">zero-based index of row to be moved.</param>
    private void moveRowDown(DataTable inputTable, int index)
    {
        // Swaps the row with the next one by rebuilding the tail: the next row is appended and its
        // original removed, then each row from index onward is moved to the end. For A,B,C,D and
        // index 1: A,B,D,C after the first step, then B and D are rotated, giving A,C,B,D. The
        // last row and index -1 are left alone.
        if (index != inputTable.Rows.Count - 1 && index > -1 && inputTable.Rows.Count > 0)
        {
           inputTable.Rows.Add(inputTable.Rows[index+1].ItemArray);
           inputTable.Rows.RemoveAt(index+1);
           
           
           for (int i = index; i < inputTable.Rows.Count - 1; i++)
           {
               DataRow dr = inputTable.NewRow();
               dr.ItemArray = inputTable.Rows[index].ItemArray;
               inputTable.Rows.RemoveAt(index);
               inputTable.Rows.Add(dr);
           }
        }
    }
    
    private void moveRowUp(DataTable inputTable, int index)
    {
        // The same tail rotation, swapping with the previous row: for A,B,C,D and index 2, C is
        // appended and removed, then B and D are rotated, giving A,C,B,D. The first row and index
        // -1 are left alone.
        if (index > 0 && inputTable.Rows.Count > 0)
        {
            inputTable.Rows.Add(inputTable.Rows[index].ItemArray);
           
            inputTable.Rows.RemoveAt(index);
            index--;
            for (int i = index; i < inputTable.Rows.Count - 1; i++)
            {
                DataRow dr = inputTable.NewRow();
                dr.ItemArray = inputTable.Rows[index].ItemArray;
                inputTable.Rows.RemoveAt(index);
                inputTable.Rows.Add(dr);
            }
        }
    }

    private void buttonUp_Click(object sender, EventArgs e)
    {
       moveRowUp(this.albSourceTracks.Tracks, this.listBoxSourceTracks.SelectedIndex); 
    }

    private void buttonDown_Click(object sender, EventArgs e)
    {
        moveRowDown(this.albSourceTracks.Tracks, this.listBoxSourceTracks.SelectedIndex);
        // The selection steps one row down with the moved track unless it is already on the last
        // row.
        if(this.listBoxSourceTracks.SelectedIndex  != this.albSourceTracks.Tracks.Count - 1)
        {
            this.listBoxSourceTracks.SelectedIndex =this.listBoxSourceTracks.SelectedIndex + 1;
        }
    }

    #endregion

   }
}
#pragma warning restore 1591
