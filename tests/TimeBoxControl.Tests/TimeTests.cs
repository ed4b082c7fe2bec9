/*
 * Checks the Time struct's rules. Each constructor and cast reduces to a count of minutes, minutes
 * over 59 carry into the hours, and results below zero throw ArgumentException. Equality,
 * comparison and sorting follow total minutes. ToString pads both parts to two digits and takes
 * its separator from the current UI culture.
 */
using System;
using System.Globalization;
using System.Threading;
using TimeBoxControl;
using Xunit;

namespace TimeBoxControl.Tests
{
	/// <summary>
	/// Tests of the Time struct: making, reckoning with and printing Times.
	/// </summary>
	public class TimeTests
	{
		#region Making Times

		[Fact]
		public void EachConstructorMakesTheSameTime()
		{
			// "01:45", 105 minutes, 1 hour 45 and 1.75 hours are all 105 minutes.
			foreach (Time time in new Time[] { new Time("01:45"), new Time(105), new Time(1, 45), new Time(1.75) })
			{
				Assert.Equal(1, time.Hours);
				Assert.Equal(45, time.Minutes);
			}
		}

		[Fact]
		public void MinutesOverFiftyNineCarryIntoTheHours()
		{
			// 1 hour plus 135 minutes is 195 minutes, which is 3 hours 15.
			Time time = new Time(1, 135);

			Assert.Equal(3, time.Hours);
			Assert.Equal(15, time.Minutes);
		}

		[Fact]
		public void NegativeInputThrowsArgumentException()
		{
			Assert.Throws<ArgumentException>(() => new Time(-1));
			Assert.Throws<ArgumentException>(() => new Time(-1, 30));
			Assert.Throws<ArgumentException>(() => new Time(-0.5));
			// Subtraction and AddMinutes throw when the result would fall below zero minutes.
			Assert.Throws<ArgumentException>(() => new Time(0, 10) - new Time(0, 20));
			Assert.Throws<ArgumentException>(() => new Time(0, 10).AddMinutes(-20));
		}

		[Fact]
		public void NowHasTheCurrentHourAndMinute()
		{
			DateTime before = DateTime.Now;
			Time now = Time.Now;
			DateTime after = DateTime.Now;

			// Before and after are both accepted, so a minute rolling over between the reads does
			// not fail the test.
			Assert.Contains(now, new Time[] { new Time(before.Hour, before.Minute), new Time(after.Hour, after.Minute) });
		}

		#endregion

		#region Arithmetic and Order

		[Fact]
		public void AddsAndSubtractsTimesAndMinutesAcrossTheHour()
		{
			Time time = new Time(1, 50);

			// 1:50 is 110 minutes: adding 75 gives 185 (3:05), adding 10 gives 120 (2:00),
			// subtracting 75 gives 35 (0:35), and subtracting 10 gives 100 (1:40).
			Assert.Equal(new Time(3, 5), time + new Time(1, 15));
			Assert.Equal(new Time(2, 0), time + 10);
			Assert.Equal(new Time(0, 35), time - new Time(1, 15));
			Assert.Equal(new Time(1, 40), time - 10);

			time++;
			Assert.Equal(new Time(1, 51), time);
			time--;
			time--;
			Assert.Equal(new Time(1, 49), time);
		}

		[Fact]
		public void ComparesAndSortsByTotalMinutes()
		{
			Time early = new Time(0, 59);
			Time late = new Time(1, 0);

			Assert.True(early < late && late > early && early <= late && late >= early && early != late);
			Assert.False(early > late || late < early || early >= late || late <= early || early == late);
			Assert.True(late == new Time(60) && late <= new Time(60) && late >= new Time(60));
			Assert.True(late.Equals(new Time(60)));
			// Equals(object) with a boxed int is false; only another Time with the same minutes is
			// equal.
			Assert.False(late.Equals(60));
			Assert.Equal(new Time(60).GetHashCode(), late.GetHashCode());

			Time[] times = { new Time(10, 0), early, new Time(2, 30), late };
			// Array.Sort orders by total minutes: 59, 60, 150, 600.
			Array.Sort(times);
			Assert.Equal(new Time[] { early, late, new Time(2, 30), new Time(10, 0) }, times);
		}

		[Fact]
		public void CastsToAndFromMinutes()
		{
			Time time = (Time)90;
			string text = time;

			Assert.Equal(new Time(1, 30), time);
			// 2.9 is cut down to 2 whole minutes, not rounded up.
			Assert.Equal(new Time(0, 2), (Time)2.9f);
			Assert.Equal(90, (int)time);
			Assert.Equal(90f, (float)time);
			Assert.Equal(time.ToString(), text);
		}

		[Fact]
		public void AddHoursAndAddMinutesSubtractNegativeValues()
		{
			Time time = new Time(2, 15);

			// 1.5 hours is 90 minutes, so 135 + 90 = 225 (3:45); -0.5 hours takes 30 away, giving
			// 105 (1:45).
			Assert.Equal(new Time(3, 45), time.AddHours(1.5));
			Assert.Equal(new Time(1, 45), time.AddHours(-0.5));
			Assert.Equal(new Time(3, 30), time.AddMinutes(75));
			Assert.Equal(new Time(2, 0), time.AddMinutes(-15));
		}

		#endregion

		#region Text

		[Fact]
		public void ToStringPadsBothPartsAndUsesTheUICultureTimeSeparator()
		{
			// The UI culture is saved and put back in finally, so later tests on this thread keep
			// their separator.
			CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
			CultureInfo culture = new CultureInfo("en-US");
			culture.DateTimeFormat.TimeSeparator = ".";
			try
			{
				Thread.CurrentThread.CurrentUICulture = culture;
				// With "." as the separator, 7 hours 5 minutes prints as "07.05".
				Assert.Equal("07.05", new Time(7, 5).ToString());
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = saved;
			}
		}

		#endregion
	}
}
