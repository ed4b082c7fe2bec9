/*
 * Places an up and a down UpDownButton side by side in a 27 by 20 area and turns each button's
 * Click into a SpinUp or SpinDown event, with this control as sender. UpDownButton repeats Click
 * on a timer while pressed, so holding a button raises its event again and again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms; 


namespace TimeBoxControl
{
	/// <summary>
	/// Summary for TimeBoxControl.SpinButton.
	/// </summary>
	/// 
	class SpinButton : Control
	{
		#region Events

		private System.EventHandler SpinDownHandler;

		public event System.EventHandler SpinDown
		{
			add { SpinDownHandler += value;}
			remove { SpinDownHandler -= value ;}
		}

		private System.EventHandler SpinUpHandler;

		public event System.EventHandler SpinUp
		{
			add { SpinUpHandler += value ;}
			remove { SpinUpHandler -= value ;}
		}
		#endregion

        private UpDownButton _buttonDown;
        private UpDownButton _buttonUp;

        public SpinButton()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{		
            this._buttonUp = new TimeBoxControl.UpDownButton();
            // 
            // _buttonUp
            // 
            this._buttonUp.Down = false;
            this._buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            this._buttonUp.Left = 0;
            this._buttonUp.Top = 0;
            this.Controls.Add(this._buttonUp);
            // 
            // _buttonDown
            // 
            this._buttonDown = new TimeBoxControl.UpDownButton();
            this._buttonDown.Down = true;
            this._buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            this._buttonDown.Left = 13;
            this._buttonDown.Top = 0;
            this.Controls.Add(this._buttonDown);
            this.Width = 27;
            this.Height = 20;
        }

		#endregion

		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			// Handlers live in private delegate fields, so with none attached the click is
			// ignored.
			if (SpinUpHandler != null) 
			{
				SpinUpHandler(this, new EventArgs());
			}
		}

		private void buttonDown_Click(object sender, System.EventArgs e)
		{
			if (SpinDownHandler != null) 
			{
				SpinDownHandler(this, new EventArgs());
			}
		}
	}
}
