/*
 * Hosts a TimeBox capped at 23:59 that steps hours by 1 and minutes by 5, plus two buttons: one
 * copies the box's time into its own text, the other sets the box to the clock time. Main runs
 * this form as the application window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TimeBoxControl;

namespace TimeBoxControl.Demo
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private TimeBoxControl.TimeBox timeBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.MainMenu mainMenu1;
	
		public Form1()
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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
	
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.timeBox1 = new TimeBoxControl.TimeBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            // 
            // timeBox1
            // 
            this.timeBox1.Location = new System.Drawing.Point(80, 40);
            this.timeBox1.HourIncrement = 1;
            this.timeBox1.Maximum = new TimeBoxControl.Time(23, 59);
            this.timeBox1.MinuteIncrement = 5;
            this.timeBox1.Size = new System.Drawing.Size(80, 20);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(112, 88);
            this.button1.Size = new System.Drawing.Size(88, 22);
            this.button1.Text = "00:00";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(8, 6);
            this.label1.Size = new System.Drawing.Size(224, 16);
            this.label1.Text = "widgets.example";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 88);
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.Text = "Show Time:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(40, 128);
            this.button2.Size = new System.Drawing.Size(160, 22);
            this.button2.Text = "Set Current Time";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form1
            // 
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.timeBox1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Time Box Demo";
        }
        #endregion
	
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			button1.Text = timeBox1.Time.ToString();		
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Time.Now keeps only hour and minute, and the box repaints only if that value differs
			// from its current one.
			timeBox1.Time = Time.Now;
		}
	}
}
