using System;
using System.Windows.Forms;

namespace TimeBoxControl
{
	/// <summary> Draws a up and down button used for the TimeBox control.</summary>
	internal class UpDownButton : Control
	{
		public bool Down = true;

		private bool _mouseDown = false;
		private Timer _timer;
	
		public UpDownButton()
		{
			Width = 14;
			Height = 20;
		}	

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			ControlPaint.DrawScrollButton(e.Graphics, ClientRectangle, Down ? ScrollButton.Down : ScrollButton.Up,
				_mouseDown ? ButtonState.Pushed : ButtonState.Normal);
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			_mouseDown = true;
			Refresh();

			// A second mouse button pressed while the first is held replaces the running timer.
			if (_timer != null)
				_timer.Dispose();
			_timer = new System.Windows.Forms.Timer();
			_timer.Tick +=new System.EventHandler(TimerTick);
			// Holding the button fires a Click after 400 ms, then every 200 ms until the mouse is
			// released.
			_timer.Interval = 400;
			_timer.Enabled = true;			
		}


		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Disposing the timer here stops the repeat, and the next press creates a new one. With
			// two mouse buttons pressed, the first release has already disposed it.
			if (_timer != null)
			{
				_timer.Enabled = false;
				_timer.Dispose();
				_timer = null;
			}

			_mouseDown = false;
			Refresh();
		}

		protected void TimerTick(object sender, System.EventArgs e)
		{
			OnClick(new System.EventArgs());
			_timer.Interval = 200;
		}

	}
}
