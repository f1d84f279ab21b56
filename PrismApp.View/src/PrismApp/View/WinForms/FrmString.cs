using System;
using System.Windows.Forms;

namespace PrismApp.View.WinForms
{
	/// <summary>
	/// Summary description for GetString.
	/// </summary>
	internal class FrmString : Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.TextBox txtString;
		private System.Windows.Forms.Button cmdOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmString( string Default, string Text, string Caption )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Preset to Cancel so closing the window any other way than through OK reports Cancel
			// to the caller.
			DialogResult = DialogResult.Cancel;

			this.Text = Caption;
			this.lblText.Text = Text;
			this.txtString.Text = Default;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblText = new System.Windows.Forms.Label();
			this.txtString = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add( this.lblText );
			this.groupBox1.Controls.Add( this.txtString );
			this.groupBox1.Controls.Add( this.cmdOK );
			this.groupBox1.Location = new System.Drawing.Point( 24, 16 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 336, 96 );
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			//
			// lblText
			//
			this.lblText.Location = new System.Drawing.Point( 16, 20 );
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size( 304, 20 );
			this.lblText.TabIndex = 0;
			this.lblText.Text = "label1";
			//
			// txtString
			//
			this.txtString.Location = new System.Drawing.Point( 16, 50 );
			this.txtString.Name = "txtString";
			this.txtString.Size = new System.Drawing.Size( 232, 20 );
			this.txtString.TabIndex = 1;
			this.txtString.Text = "textBox1";
			//
			// cmdOK
			//
			this.cmdOK.Location = new System.Drawing.Point( 264, 48 );
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size( 64, 24 );
			this.cmdOK.TabIndex = 2;
			this.cmdOK.Text = "&OK";
			this.cmdOK.Click += new System.EventHandler( this.cmdOK_Click );
			//
			// getString
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 374, 131 );
			this.Controls.Add( this.groupBox1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "getString";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "getString";
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// Returns the text as entered.
		/// </summary>
		public string getResult()
		{
			return txtString.Text;
		}


		private void cmdOK_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
