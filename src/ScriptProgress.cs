/*
 * Shows task progress in a fixed-size window. Callers set the main bar's range with setMax,
 * advance it through Progress, and fill the From and To labels. Reaching the maximum shows the
 * text held in Message in a dialog. Pressing Abort or closing the window ends the whole process.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlbumMaker
{
	/// <summary>
	/// Shows the progress of running tasks.
	/// </summary>
	public class ScriptProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar pb1;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.Label lblTo;
		/// <summary>
		/// Public so callers drive this second bar directly; no member of this form updates it.
		/// </summary>
		public  System.Windows.Forms.ProgressBar pb2;
		private System.Windows.Forms.GroupBox groupBox1;
		
		private string strMessage = "Tasks Completed, Click OK to Exit\n if you used a script see Mp3AlbumMaker log in the same folder as your file list\nfor any errors that occured";

		private System.ComponentModel.Container components = null;

		public ScriptProgress()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScriptProgress));
			this.pb1 = new System.Windows.Forms.ProgressBar();
			this.btnAbort = new System.Windows.Forms.Button();
			this.lblFrom = new System.Windows.Forms.Label();
			this.lblTo = new System.Windows.Forms.Label();
			this.pb2 = new System.Windows.Forms.ProgressBar();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pb1
			// 
			this.pb1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pb1.Location = new System.Drawing.Point(8, 16);
			this.pb1.Name = "pb1";
			this.pb1.Size = new System.Drawing.Size(434, 24);
			this.pb1.Step = 1;
			this.pb1.TabIndex = 0;
			// 
			// btnAbort
			// 
			this.btnAbort.Location = new System.Drawing.Point(176, 120);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(80, 24);
			this.btnAbort.TabIndex = 1;
			this.btnAbort.Text = "Abort";
			this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
			// 
			// lblFrom
			// 
			this.lblFrom.Location = new System.Drawing.Point(8, 48);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(424, 32);
			this.lblFrom.TabIndex = 2;
			this.lblFrom.Text = "From: ";
			// 
			// lblTo
			// 
			this.lblTo.Location = new System.Drawing.Point(8, 88);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(424, 32);
			this.lblTo.TabIndex = 3;
			this.lblTo.Text = "To: ";
			// 
			// pb2
			// 
			this.pb2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pb2.Location = new System.Drawing.Point(264, 125);
			this.pb2.Name = "pb2";
			this.pb2.Size = new System.Drawing.Size(176, 16);
			this.pb2.TabIndex = 4;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnAbort);
			this.groupBox1.Controls.Add(this.lblFrom);
			this.groupBox1.Controls.Add(this.pb1);
			this.groupBox1.Controls.Add(this.lblTo);
			this.groupBox1.Controls.Add(this.pb2);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(450, 151);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			// 
			// ScriptProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(450, 151);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(450, 176);
			this.MinimumSize = new System.Drawing.Size(450, 176);
			this.Name = "ScriptProgress";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = ".:MP3 Album Maker - ScriptProgress";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ScriptProgress_Closing);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public int Progress
		{
			get
			{
				return this.pb1.Value;
			}
			set
			{
				// The ProgressBar throws on values outside its range (default maximum 100), so
				// call setMax first; after setMax(5), setting 5 shows the dialog.
				pb1.Value = value;
				if (pb1.Value == pb1.Maximum)//100%
				{
					// call end message
					MessageBox.Show(this,strMessage,"Tasks Completed",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
		}

		public string Message
		{
			get
			{
				return this.strMessage;
			}
			set
			{
				this.strMessage = value;
			}

		}
		public void setMax(int _iMax)
		{
			int nMax = _iMax;
			pb1.Maximum=nMax;
		}
		private void btnAbort_Click(object sender, System.EventArgs e)
		{
			// Exit codes 111 (Abort) and 222 (window closed) tell the two ways out apart.
			Environment.Exit(111);
		}

		private void ScriptProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any close, even after completion, exits the process.
			Environment.Exit(222);
		}

		public string FromLabel
		{
			get
			{
				return lblFrom.Text;
			}
			set
			{
				lblFrom.Text = value;
			}

		}

		public string ToLabel
		{
			get
			{
				return lblTo.Text;
			}
			set
			{
				lblTo.Text = value;
			}

		}

	}
}
