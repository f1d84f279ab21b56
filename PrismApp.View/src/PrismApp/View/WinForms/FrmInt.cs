/*
 * Windows Forms dialog for picking an integer with a track bar. A read-only text box mirrors the
 * slider's value. OK sets DialogResult.OK and closes the form, and the caller then reads
 * getResult.
 */
using System;
using System.Windows.Forms;

namespace PrismApp.View.WinForms
{
	/// <summary>
	/// Summary description for GetInt.
	/// </summary>
	internal class FrmInt : Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.TextBox txtInt;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FrmInt( string Caption, int Default, int Max, int Min )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			DialogResult = DialogResult.Cancel;

			this.Text = Caption;
			this.trackBar1.Maximum = Max;
			this.trackBar1.Minimum = Min;


			// Clamps the start value into range: Default 150 with Max 100 puts the slider at 100.
			if ( Default > Max ) this.trackBar1.Value = Max;
			else if ( Default < Min ) this.trackBar1.Value = Min;
			else this.trackBar1.Value = Default;

			// Tick spacing grows with Max: Max 30 gives 5, 100 gives 10, 750 gives 100, and
			// anything above 1000 gives 200 from the check below.
			if ( Max < 11 )
				this.trackBar1.TickFrequency = 1;
			else if ( Max < 51 )
				this.trackBar1.TickFrequency = 5;
			else if ( Max < 101 )
				this.trackBar1.TickFrequency = 10;
			else if ( Max < 501 )
				this.trackBar1.TickFrequency = 50;
			else if ( Max < 1001 )
				this.trackBar1.TickFrequency = 100;

			if ( Max > 1000 )
				this.trackBar1.TickFrequency = 200;

			// Set after the slider, this shows Default as passed. From the first slider move on,
			// ValueChanged keeps the text in step.
			this.txtInt.Text = Default.ToString();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( FrmInt ) );
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.txtInt = new System.Windows.Forms.TextBox();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.groupBox1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize) ( this.trackBar1 ) ).BeginInit();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add( this.cmdOK );
            this.groupBox1.Controls.Add( this.txtInt );
            this.groupBox1.Controls.Add( this.trackBar1 );
            this.groupBox1.Location = new System.Drawing.Point( 24, 16 );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size( 336, 96 );
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            //
            // cmdOK
            //
            this.cmdOK.Location = new System.Drawing.Point( 264, 48 );
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size( 64, 24 );
            this.cmdOK.TabIndex = 7;
            this.cmdOK.Text = "&OK";
            this.cmdOK.Click += new System.EventHandler( this.cmdOK_Click );
            //
            // txtInt
            //
            this.txtInt.Location = new System.Drawing.Point( 264, 16 );
            this.txtInt.Name = "txtInt";
            this.txtInt.ReadOnly = true;
            this.txtInt.Size = new System.Drawing.Size( 64, 20 );
            this.txtInt.TabIndex = 6;
            this.txtInt.Text = "textBox1";
            //
            // trackBar1
            //
            this.trackBar1.Location = new System.Drawing.Point( 16, 24 );
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size( 232, 42 );
            this.trackBar1.TabIndex = 5;
            this.trackBar1.TickFrequency = 10;
            this.trackBar1.ValueChanged += new System.EventHandler( this.trackBar1_ValueChanged );
            //
            // getInt
            //
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.ClientSize = new System.Drawing.Size( 374, 131 );
            this.Controls.Add( this.groupBox1 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ( (System.Drawing.Icon) ( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "getInt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "getString";
            this.groupBox1.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize) ( this.trackBar1 ) ).EndInit();
            this.ResumeLayout( false );

        }
		#endregion

		/// <summary>
		/// Returns the slider position, which the TrackBar keeps between Minimum and Maximum.
		/// </summary>
		public int getResult()
		{
			return trackBar1.Value;
		}


		/// <summary>
		/// cmdOK is also the AcceptButton, so pressing Enter runs this handler too.
		/// </summary>
		private void cmdOK_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void trackBar1_ValueChanged(object sender, System.EventArgs e)
		{
			txtInt.Text = trackBar1.Value.ToString();
		}
	}
}
