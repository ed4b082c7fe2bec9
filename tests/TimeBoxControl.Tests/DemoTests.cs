/*
 * Drives the demo form as a user would. It shows a Form1, finds its single TimeBox, its label and
 * its two buttons by type and caption, and clicks them. It then checks the time the box holds or
 * the caption the show button takes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TimeBoxControl;
using TimeBoxControl.Demo;
using Xunit;

namespace TimeBoxControl.Tests
{
	/// <summary>
	/// Tests of the demo's Form1, as Main makes it, through the controls it shows.
	/// </summary>
	public class DemoTests
	{
		[Fact]
		public void SetCurrentTimePutsTheCurrentHourAndMinuteIntoTheTimeBox()
		{
			using (Form1 form = new Form1())
			{
				form.Show();
				TimeBox timeBox = form.Controls.OfType<TimeBox>().Single();

				Time before = Time.Now;
				form.Controls.OfType<Button>().Single(b => b.Text == "Set Current Time").PerformClick();
				// Time.Now is read before and after the click, so the test still passes if the
				// minute rolls over during the click.
				Time after = Time.Now;

				Assert.Contains(timeBox.Time, new Time[] { before, after });
			}
		}

		[Fact]
		public void ShowTimeButtonShowsTheSpunTime()
		{
			using (Form1 form = new Form1())
			{
				form.Show();
				Assert.Equal("Time Box Demo", form.Text);
				Assert.Single(form.Controls.OfType<Label>(), l => l.Text == "Show Time:");
				TimeBox timeBox = form.Controls.OfType<TimeBox>().Single();
				Button showTime = form.Controls.OfType<Button>().Single(b => b.Text != "Set Current Time");

				// The test expects the box to start at 00:00 and step 5 minutes, so one up click
				// gives 00:05.
				Press.Click(Press.SpinButton(timeBox, 0));
				showTime.PerformClick();
				Assert.Equal("00:05", showTime.Text);

				// A press at x 5 selects the hour field, so the down click steps the hour from 00
				// back over midnight to 23 and leaves the minutes at 05.
				Press.MouseDown(timeBox, 5);
				Press.Click(Press.SpinButton(timeBox, 1));
				showTime.PerformClick();
				Assert.Equal("23:05", showTime.Text);
			}
		}
	}
}
