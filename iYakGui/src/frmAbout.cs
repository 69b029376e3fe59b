using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace iYakGui
{
	public class frmAbout : frmBase
	{
		private System.Windows.Forms.LinkLabel linkLabel1;
		public System.Windows.Forms.Label lblMain;
		private System.Windows.Forms.PictureBox IconBox;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.lblMain = new System.Windows.Forms.Label();
			this.IconBox = new System.Windows.Forms.PictureBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// linkLabel1
			// 
			this.linkLabel1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(116)), ((System.Byte)(181)), ((System.Byte)(25)));
			this.linkLabel1.Location = new System.Drawing.Point(80, 104);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(128, 16);
			this.linkLabel1.TabIndex = 18;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "www.iyakapp.example/iYak";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// lblMain
			// 
			this.lblMain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblMain.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(64)), ((System.Byte)(91)));
			this.lblMain.Location = new System.Drawing.Point(80, 56);
			this.lblMain.Name = "lblMain";
			this.lblMain.Size = new System.Drawing.Size(200, 40);
			this.lblMain.TabIndex = 28;
			// 
			// IconBox
			// 
			this.IconBox.Location = new System.Drawing.Point(32, 56);
			this.IconBox.Name = "IconBox";
			this.IconBox.Size = new System.Drawing.Size(40, 32);
			this.IconBox.TabIndex = 29;
			this.IconBox.TabStop = false;
			// 
			// btnClose
			// 
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Location = new System.Drawing.Point(104, 144);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 30;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(64)), ((System.Byte)(91)));
			this.label2.Location = new System.Drawing.Point(96, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 31;
			this.label2.Text = "About iYak";
			// 
			// frmAbout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(302, 180);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.IconBox);
			this.Controls.Add(this.lblMain);
			this.Controls.Add(this.linkLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.Text = "About iYak";
			this.Load += new System.EventHandler(this.frmAbout_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A failure to start the browser is shown to the user through DisplayException instead of
		/// propagating.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://www.iyakapp.example/iYak");
			}
			catch(System.Exception Ex) 
			{
				this.DisplayException(Ex);
			}
		}

		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			// Reads Owner.Icon, so the form must be shown with an owner set.
			Icon i = this.Owner.Icon;
			this.Icon = i;
			this.IconBox.Image = i.ToBitmap();

			Assembly myAssembly = Assembly.GetExecutingAssembly();
			AssemblyName myAssemblyName = myAssembly.GetName();
			// Formats major and two-digit minor, so version 1.5 shows as 1-05; the full four-part
			// version is appended below.
			string version = String.Format("{0:D}-{1:D2}", myAssemblyName.Version.Major, myAssemblyName.Version.Minor);


			// Get the custom attributes of this assembly.
			Array attributes = myAssembly.GetCustomAttributes(false);
			string Title="";
			string copyright="";
			string configuration="";
			string product="";
			// If an attribute kind appears more than once, the last one found wins; a missing kind
			// leaves its string empty.
			foreach (Object attribute in attributes)
			{
				if (attribute is AssemblyTitleAttribute)
					Title = ((AssemblyTitleAttribute) attribute).Title;
				else if (attribute is AssemblyCopyrightAttribute)
					copyright = ((AssemblyCopyrightAttribute) attribute).Copyright;
				else if (attribute is AssemblyConfigurationAttribute)
					configuration = ((AssemblyConfigurationAttribute) attribute).Configuration;
				else if (attribute is AssemblyProductAttribute)
					product = ((AssemblyProductAttribute) attribute).Product;
			}
			this.Text = "About " + product;
			System.Text.StringBuilder sb = new System.Text.StringBuilder("");
			sb.Append(configuration);
			sb.Append(" Version ");
			sb.Append(version);
			sb.Append(" (");
			sb.Append(myAssemblyName.Version.ToString());
			sb.Append(")\n\n");
			sb.Append(copyright);

			lblMain.Text = sb.ToString();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
