/*
 * Draws an hours:minutes field with a SpinButton at its right edge and keeps a Time value between
 * Minimum and Maximum. A mouse press picks the hour or minute part by x position, painting
 * highlights that part while focused, and SpinUp or SpinDown from the child steps it by
 * HourIncrement or MinuteIncrement. Every change goes through the Time property, which repaints
 * and raises TimeChanged only on a real change.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 
            

namespace TimeBoxControl
{
	/// <summary>
	/// Summary for TimeBoxControl.TimeBox.
	/// </summary>
	/// 
	public class TimeBox : Control
	{	
		#region Events

		private System.EventHandler TimeChangedHandler;

		public event System.EventHandler TimeChanged
		{
			add { TimeChangedHandler += value;}
			remove { TimeChangedHandler -= value ;}
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets or sets the current time.
		/// </summary>
		public Time Time 
		{ 
			get { return _time; } 

			set 
			{ 
                // Time equality compares total minutes, so assigning an equal value neither
                // repaints nor raises TimeChanged.
                bool bChanged = _time != value;
				_time = value;
                if (bChanged)
                {
                    Invalidate();
                    OnTimeChanged();
                }
			} 

		} 

		/// <summary>
		/// Gets or sets the minimum time.
		/// </summary>
		public Time Minimum 
		{ 
			get { return _minTime; } 

			// Setting a bound does not re-clamp the current Time; only the spin handlers clamp.
			set { _minTime = value; } 
		} 

		/// <summary>
		/// Gets or sets the maximum time.
		/// </summary>
		public Time Maximum 
		{ 
			get { return _maxTime; } 

			set { _maxTime = value; } 
		} 

		/// <summary>
		/// Gets or sets the hour increment.
		/// </summary>
		public int HourIncrement
		{ 
			get {return _hourIncrement;}

			set {_hourIncrement = value; } 
		} 

		/// <summary>
		/// Gets or sets the minute increment.
		/// </summary>
		public int MinuteIncrement
		{ 
			get {return _minuteIncrement;}

			set {_minuteIncrement = value; } 
		} 

		/// <summary>
		/// Gets or sets the value that determines if changing the minutes
		/// carries over into the hours.
		/// </summary>
		public bool Rotate
		{
			get {return _rotate;}

			set {_rotate= value;}
		}

		#endregion

		#region Methods

		public TimeBox()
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

		#region Control Render Code

		private void InitializeComponent()
		{		
			this.Width = 77; 
			this.Height = 20;

            this._SpinButtons= new SpinButton();
            this._SpinButtons.Left = 40; 
            this._SpinButtons.Top = 0; 
            this._SpinButtons.SpinUp += new System.EventHandler(this.spinUp_Click);
            this._SpinButtons.SpinDown += new System.EventHandler(this.spinDown_Click);

            this.Controls.Add(_SpinButtons);
		}

		private void spinUp_Click(object sender, EventArgs e)
		{
			this.Focus();

			Time newTime = _time;
			// Minutes change whenever the hour part is not selected, including before anything has
			// been clicked.
			if (_hourSelected)
				newTime = newTime.AddHours(HourIncrement);
			else if (Rotate)
				newTime = newTime.AddMinutes(MinuteIncrement);
			else 
			{
				// Without Rotate the minutes wrap inside the hour: at 10:55 with increment 5, 60 >
				// 59, so 55 minutes are removed, giving 10:00.
				if (newTime.Minutes + MinuteIncrement > 59) 
					newTime = newTime.AddMinutes(MinuteIncrement - 60); 
				else 
					newTime = newTime.AddMinutes(MinuteIncrement);
			}
			// Hour steps and Rotate carries can pass 23, so whole days are removed: 23:00 plus one
			// hour is 24:00, then 00:00.
			while (newTime.Hours >= 24)
				newTime = newTime.AddHours(-24);

			// Maximum is tested first, so if Minimum exceeds Maximum the result is Maximum.
			if (newTime > Maximum)
				Time = Maximum;
			else if (newTime < Minimum)
				Time = Minimum;
			else
				Time = newTime;
		}

		private void spinDown_Click(object sender, EventArgs e)
		{
			this.Focus();

			Time newTime = _time;
			// The complement is added because a negative Time throws: 00:30 with increment 1 gains
			// 23 hours to 23:30, and with Rotate 00:00 gains 1435 minutes to 23:55.
			if (_hourSelected)
				newTime = newTime.AddHours(24 - HourIncrement);
			else if (Rotate)
				newTime = newTime.AddMinutes(1440 - MinuteIncrement);
			else 
			{
				// This wrap stays in the hour: 10:02 with increment 5 gives 2 - 5 < 0, so 55
				// minutes are added, giving 10:57.
				if (newTime.Minutes - MinuteIncrement < 0) 
					newTime = newTime.AddMinutes(60 - MinuteIncrement);
				else
					newTime = newTime.AddMinutes(MinuteIncrement * -1);
			}
			while (newTime.Hours >= 24)
				newTime = newTime.AddHours(-24);

			if (newTime > Maximum)
				Time = Maximum;
			else if (newTime < Minimum)
				Time = Minimum;
			else
				Time = newTime;
		}


		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);

			string timeSep = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.TimeSeparator;
			int sepMeasurement = Convert.ToInt32(e.Graphics.MeasureString(timeSep, this.Font).Width);

			using (Pen borderPen = new System.Drawing.Pen(System.Drawing.SystemColors.WindowFrame))
			{
				e.Graphics.DrawRectangle(borderPen , ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
			}

			Brush hourText = new SolidBrush(SystemColors.ControlText);
			Brush minText = new SolidBrush(SystemColors.ControlText);
			e.Graphics.DrawString(timeSep, this.Font, hourText, 18, 2);
			// The highlight is drawn only while focused, which is why OnLostFocus invalidates.
			if (Focused)
			{
				if (_hourSelected)
				{
					Brush selected = new SolidBrush(SystemColors.Highlight);
					e.Graphics.FillRectangle(selected, ClientRectangle.X + 3, ClientRectangle.Y + 3, 15, ClientRectangle.Height - 6);
					selected.Dispose();
					hourText.Dispose();
					hourText = new SolidBrush(SystemColors.HighlightText);
				}
				if (_minutesSelected)
				{
					Brush selected = new SolidBrush(SystemColors.Highlight);
					e.Graphics.FillRectangle(selected, ClientRectangle.X + 19 + sepMeasurement, ClientRectangle.Y + 3, 15, ClientRectangle.Height - 6);
					selected.Dispose();
					minText.Dispose();
					minText = new SolidBrush(SystemColors.HighlightText);
				}
			}		

			e.Graphics.DrawString(String.Format("{0:00}", _time.Hours), this.Font, hourText, 4, 2);
			e.Graphics.DrawString(String.Format("{0:00}", _time.Minutes), this.Font, minText, 20 + sepMeasurement, 2);
			
			hourText.Dispose();
			minText.Dispose();
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			Focus();
			
			base.OnMouseDown(e);
	
			// The ranges are fixed pixels: x of exactly 18 selects neither part. Clicks on the
			// spin buttons reach the child control, so they keep the selection.
			_hourSelected = e.X < 18;
			_minutesSelected = e.X > 18 && e.X < 36;

			Invalidate();
		}

		#endregion
		#endregion

		private SpinButton _SpinButtons;
		private Time _time;
		private Time _minTime;
		private Time _maxTime;
		private bool _hourSelected;
		private bool _minutesSelected;
		private int _minuteIncrement;
		private int _hourIncrement;
		private bool _rotate;

		protected virtual void OnTimeChanged() 
		{
			if (TimeChangedHandler != null) 
			{
				TimeChangedHandler(this, new EventArgs());
			}
		}

		protected override void OnLostFocus(System.EventArgs e) 
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			// InitializeComponent sets Width and Height before creating _SpinButtons, so this can
			// run while it is still null.
			if (this._SpinButtons != null) 
			{
				this._SpinButtons.Left = Width - _SpinButtons.Width;
				Invalidate();
			}
		}
	}
}
