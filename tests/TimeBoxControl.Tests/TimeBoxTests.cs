/*
 * Tests the TimeBox without a real mouse. Press calls the controls' protected handlers by
 * reflection. MakeTimeBox builds a box with the demo's settings, and Spin sets a start time,
 * clicks one spin button and reads the result back. The spinning tests cover minute wrapping,
 * carrying with Rotate, hour steps after a press on the hour field, clamping to Minimum and
 * Maximum, and TimeChanged counts. The layout and painting tests render controls to bitmaps and
 * compare pixels.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TimeBoxControl;
using Xunit;

// Windows Forms under Mono wants its controls made and used one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeBoxControl.Tests
{
	/// <summary>
	/// Presses a control the way Windows Forms does, through its protected On... methods.
	/// </summary>
	internal static class Press
	{
		public static void Click(Control control)
		{
			Raise(control, "OnClick", EventArgs.Empty);
		}

		public static void MouseDown(Control control, int x)
		{
			// MouseEventArgs takes the button, click count, x, y and wheel delta; y is fixed at 10
			// and x picks the field or point pressed.
			Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, 10, 0));
		}

		public static void MouseUp(Control control)
		{
			Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 10, 0));
		}

		/// <summary>
		/// Gets the up (0) or down (1) button of a TimeBox's spin buttons.
		/// </summary>
		public static Control SpinButton(TimeBox timeBox, int index)
		{
			// Every test that spins relies on the spin-button control being the box's first child.
			return timeBox.Controls[0].Controls[index];
		}

		public static void Raise(Control control, string method, params object[] args)
		{
			// NonPublic with Instance finds protected handlers inherited from Control. If the name
			// is not found, GetMethod returns null and the Invoke call throws.
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
		}
	}

	/// <summary>
	/// Tests of the TimeBox, its SpinButton and its UpDownButtons.
	/// </summary>
	public class TimeBoxTests
	{
		private const int Up = 0;
		private const int Down = 1;

		/// <summary>
		/// Makes a TimeBox as the demo's designer code does.
		/// </summary>
		private static TimeBox MakeTimeBox(int hourIncrement, int minuteIncrement)
		{
			TimeBox timeBox = new TimeBox();
			timeBox.HourIncrement = hourIncrement;
			timeBox.Maximum = new Time(23, 59);
			timeBox.MinuteIncrement = minuteIncrement;
			// The tests press at x 5 for the hour field and x 25 for the minute field within this
			// 80 by 20 box.
			timeBox.Size = new Size(80, 20);
			return timeBox;
		}

		private static Time Spin(TimeBox timeBox, Time from, int button)
		{
			// The time is set directly before the click, so each result depends only on the start
			// time and the button.
			timeBox.Time = from;
			Press.Click(Press.SpinButton(timeBox, button));
			return timeBox.Time;
		}

		#region Spinning

		[Fact]
		public void MinutesWrapWithinTheHourWithoutRotate()
		{
			TimeBox timeBox = MakeTimeBox(1, 10);

			// Without Rotate the minutes wrap inside the hour: 55 + 10 = 65 becomes 05 and the
			// hour stays 10. Likewise 10:00 minus 10 becomes 10:50.
			Assert.Equal(new Time(10, 5), Spin(timeBox, new Time(10, 55), Up));
			Assert.Equal(new Time(10, 30), Spin(timeBox, new Time(10, 20), Up));
			Assert.Equal(new Time(10, 50), Spin(timeBox, new Time(10, 0), Down));
			Assert.Equal(new Time(10, 10), Spin(timeBox, new Time(10, 20), Down));
		}

		[Fact]
		public void MinutesCarryIntoTheHoursAndOverMidnightWithRotate()
		{
			TimeBox timeBox = MakeTimeBox(1, 10);
			timeBox.Rotate = true;

			// With Rotate the overflow carries: 10:55 + 10 minutes gives 11:05, 23:55 crosses
			// midnight to 00:05, and 00:00 goes back to 23:50.
			Assert.Equal(new Time(11, 5), Spin(timeBox, new Time(10, 55), Up));
			Assert.Equal(new Time(0, 5), Spin(timeBox, new Time(23, 55), Up));
			Assert.Equal(new Time(23, 50), Spin(timeBox, new Time(0, 0), Down));
		}

		[Fact]
		public void ClickedHoursStepByHourIncrementWithinTheDay()
		{
			TimeBox timeBox = MakeTimeBox(2, 10);

			// The hour field is now selected, so each click moves 2 hours: 10 to 12, 23 to 1 (25
			// wraps past 24), and 0 to 22. The minutes stay unchanged.
			Press.MouseDown(timeBox, 5);
			Assert.Equal(new Time(12, 30), Spin(timeBox, new Time(10, 30), Up));
			Assert.Equal(new Time(1, 30), Spin(timeBox, new Time(23, 30), Up));
			Assert.Equal(new Time(22, 30), Spin(timeBox, new Time(0, 30), Down));

			// Pressing at x 25 selects the minute field again, so the click adds the 10-minute
			// increment.
			Press.MouseDown(timeBox, 25);
			Assert.Equal(new Time(10, 40), Spin(timeBox, new Time(10, 30), Up));
		}

		[Fact]
		public void SpinIsHeldBetweenMinimumAndMaximum()
		{
			TimeBox timeBox = MakeTimeBox(1, 10);
			timeBox.Rotate = true;
			timeBox.Minimum = new Time(8, 0);
			timeBox.Maximum = new Time(17, 0);

			// 16:55 + 10 minutes would be 17:05, past Maximum, so the result is held at 17:00.
			// Likewise 08:05 minus 10 is held at Minimum 08:00.
			Assert.Equal(new Time(17, 0), Spin(timeBox, new Time(16, 55), Up));
			Assert.Equal(new Time(8, 0), Spin(timeBox, new Time(8, 5), Down));
		}

		[Fact]
		public void TimeChangedIsRaisedOnceForEachChange()
		{
			TimeBox timeBox = MakeTimeBox(1, 5);
			int raised = 0;
			timeBox.TimeChanged += delegate { raised++; };

			// The box starts at 00:00, so this click changes it and raises the event once. The
			// event stays quiet when the time is set to the same value, or when a click at Maximum
			// leaves the time where it is.
			Press.Click(Press.SpinButton(timeBox, Up));
			Assert.Equal(1, raised);
			timeBox.Time = new Time(0, 5);
			Assert.Equal(1, raised);
			timeBox.Maximum = new Time(0, 5);
			Press.Click(Press.SpinButton(timeBox, Up));
			Assert.Equal(1, raised);
			timeBox.Time = new Time(23, 59);
			Assert.Equal(2, raised);
		}

		#endregion

		#region Layout and Painting

		[Fact]
		public void SpinButtonsSitAtTheRightEdgeAfterAResize()
		{
			TimeBox timeBox = MakeTimeBox(1, 5);
			timeBox.Width = 120;

			// Controls[0] is the spin-button control; after the width change its right edge must
			// equal the new width.
			Assert.Equal(120, timeBox.Controls[0].Right);
		}

		[Fact]
		public void ClickedFieldIsHighlightedOnlyWhileFocused()
		{
			using (Form form = new Form())
			{
				TimeBox timeBox = MakeTimeBox(1, 5);
				Button other = new Button();
				other.Top = 40;
				form.Controls.Add(timeBox);
				form.Controls.Add(other);
				form.Show();

				Press.MouseDown(timeBox, 5);
				// DoEvents runs the pending focus and paint messages before the bitmap is taken;
				// pixel (3, 4) lies inside the hour field.
				Application.DoEvents();
				Assert.Equal(SystemColors.Highlight.ToArgb(), Paint(timeBox).GetPixel(3, 4).ToArgb());

				other.Focus();
				Application.DoEvents();
				Assert.NotEqual(SystemColors.Highlight.ToArgb(), Paint(timeBox).GetPixel(3, 4).ToArgb());
			}
		}

		[Fact]
		public void UpDownButtonsPaintTheirArrowAndLookPressedWhileHeld()
		{
			TimeBox timeBox = MakeTimeBox(1, 5);
			Control up = Press.SpinButton(timeBox, Up);
			Control down = Press.SpinButton(timeBox, Down);
			// The released down button is the baseline: the up button must differ from it, the
			// pressed down button must differ, and the released one must match again.
			Bitmap released = Paint(down);

			Assert.False(SamePixels(Paint(up), released));
			Press.MouseDown(down, 5);
			Assert.False(SamePixels(Paint(down), released));
			Press.MouseUp(down);
			Assert.True(SamePixels(Paint(down), released));
		}

		[Fact]
		public void HeldButtonRepeatsItsClickUntilReleased()
		{
			TimeBox timeBox = MakeTimeBox(1, 5);
			Control up = Press.SpinButton(timeBox, Up);
			// _timer is read by reflection because it is a private field of the button.
			FieldInfo timerField = up.GetType().GetField("_timer", BindingFlags.Instance | BindingFlags.NonPublic);

			Press.MouseDown(up, 5);
			Timer timer = (Timer)timerField.GetValue(up);
			Assert.True(timer.Enabled);
			Assert.Equal(400, timer.Interval);

			// The tick handler takes a sender and EventArgs. One tick clicks once, moving 00:00 to
			// 00:05, and shortens the interval from 400 to 200.
			Press.Raise(up, "TimerTick", timer, EventArgs.Empty);
			Assert.Equal(new Time(0, 5), timeBox.Time);
			Assert.Equal(200, timer.Interval);

			Press.MouseUp(up);
			Assert.False(timer.Enabled);
			// Releasing the button stops the timer and clears the field.
			Assert.Null(timerField.GetValue(up));

			// A second mouse button pressed while the first is held stops the first timer, and
			// releasing both buttons is fine.
			Press.MouseDown(up, 5);
			timer = (Timer)timerField.GetValue(up);
			Press.MouseDown(up, 5);
			Assert.False(timer.Enabled);
			Press.MouseUp(up);
			Press.MouseUp(up);
			Assert.Null(timerField.GetValue(up));
		}

		private static Bitmap Paint(Control control)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			// DrawToBitmap renders the control off screen into a new bitmap, so no painted state
			// is shared between calls.
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			return bitmap;
		}

		private static bool SamePixels(Bitmap a, Bitmap b)
		{
			// Only a's size is used for indexing, so both bitmaps must come from controls of the
			// same size.
			for (int x = 0; x < a.Width; x++)
				for (int y = 0; y < a.Height; y++)
					if (a.GetPixel(x, y) != b.GetPixel(x, y))
						return false;
			return true;
		}

		#endregion
	}
}
