using System;
using System.Globalization;




namespace TimeBoxControl
{
	/// <summary>
	/// Summary description for Time.
	/// </summary>
	public struct Time : System.IComparable
    {
        #region Fields
        private int _hours;

        private int _minutes;
        #endregion

		/// <summary>
		/// Create a Time given a Time-formatted string.
		/// </summary>
		/// <param name="time">The Time-formatted string.</param>
		public Time(string time): this(Convert.ToInt32(time.Substring(0, 2)), 
            Convert.ToInt32(time.Substring(3, 2))) { }

		/// <summary>
		/// Create a new Time with the specified number of minutes.
		/// </summary>
		/// <param name="minutes">The number of minutes.</param>
		public Time(int minutes) : this(0, minutes) { }

		/// <summary>
		/// Create a new Time with the specified hours and minutes.
		/// </summary>
		/// <param name="hours">The number of hours.</param>
		/// <param name="minutes">The number of minutes.</param>
		public Time(int hours, int minutes)
		{
			_hours = hours;
			_minutes = minutes;
			Normalize();
		}

		/// <summary>
		/// Create a new Time with the specified number of hours.
		/// </summary>
		/// <param name="hours">The number of hours.</param>
		public Time(double hours)
		{  
			// Converts fractional hours to whole minutes, rounded. For example, 1.75 gives 1 hour
			// and 45 minutes.
			_hours = (int)hours;
			_minutes = Convert.ToInt32(60 * (hours - _hours));
			Normalize();
		}

		#region Methods

		#region Public Properties

		/// <summary>
		/// Gets a Time with the current hour and minute.
		/// </summary>
		public static Time Now
		{
			get
			{
                System.DateTime now = System.DateTime.Now;
                return new Time(now.Hour, now.Minute);
			}
		}

		#endregion
	
		#region Operators

		/// <summary>
		/// Add together two Times.
		/// </summary>
		public static Time operator +(Time lhs, Time rhs)
		{
			// The sum may carry minutes over 59, and Normalize moves that carry into the hours.
			return new Time(lhs._hours + rhs._hours, lhs._minutes + rhs._minutes);
		}

		/// <summary>
		/// Add together a Time and a number of minutes.
		/// </summary>
		public static Time operator +(Time t1, int minutes)
		{
			return t1 + new Time(minutes);
		}

		/// <summary>
		/// Subtract one Time from another.
		/// </summary>
		public static Time operator -(Time lhs, Time rhs)
		{
			// Works in total minutes, so borrowing across hours happens on its own. A negative
			// result throws from Normalize.
			return new Time(lhs.TotalMinutes() - rhs.TotalMinutes());
		}

		/// <summary>
		/// Subtract a number of minutes from a Time.
		/// </summary>
		public static Time operator -(Time lhs, int minutes)
		{
			return new Time(lhs.TotalMinutes() - minutes);
		}

		/// <summary>
		/// Increment a Time by one minute.
		/// </summary>
		public static Time operator ++(Time t1)
		{
			return t1 + 1;
		}

		/// <summary>
		/// Decrement a Time by one minute.
		/// </summary>
		public static Time operator --(Time t1)
		{
			return t1 - 1;
		}

		/// <summary>
		/// Determine if two Times are equal.
		/// </summary>
		public static bool operator ==(Time lhs, Time rhs)
		{
			// Equality and order compare total minutes, so 1:00 equals 0:60 even before
			// normalizing.
			return lhs.Compare(rhs) == 0; 
		}

		/// <summary>
		/// Determine if two Times are not equal.
		/// </summary>
		public static bool operator !=(Time lhs, Time rhs)
		{
			return lhs.Compare(rhs) != 0;
		}

		/// <summary>
		/// Determine if one Time is less than another.
		/// </summary>
		public static bool operator <(Time lhs, Time rhs)
		{
			return lhs.Compare(rhs) < 0;
		}

		/// <summary>
		/// Determine if one Time is greater than another.
		/// </summary>
		public static bool operator >(Time lhs, Time rhs)
		{
			return lhs.Compare(rhs) > 0;
		}

		/// <summary>
		/// Determine if one Time is less than or equal to another.
		/// </summary>
		public static bool operator <=(Time lhs, Time rhs)
		{
			return lhs.Compare(rhs) <= 0;
		}

		/// <summary>
		/// Determine if one Time is greater than or equal to another.
		/// </summary>
		public static bool operator >=(Time lhs, Time rhs)
		{
			return lhs.Compare(rhs) >= 0;
		}

		/// <summary>
		/// Perform an explicit cast of an int into a Time.
		/// </summary>
		public static explicit operator Time(int minutes)
		{
			return new Time(0, minutes);
		}

		/// <summary>
		/// Perform an explicit cast of a float into a Time.
		/// </summary>
		public static explicit operator Time(float minutes)
		{
			// Truncates toward zero, so 2.9f gives 2 minutes.
			return new Time(0, (int)minutes);
		}

		/// <summary>
		/// Performs an implicit cast of a Time to an int.
		/// </summary>
		public static implicit operator int(Time t1)
		{
			return t1.TotalMinutes();
		}

		/// <summary>
		/// Performs an explicit cast of a Time to a float.
		/// </summary>
		public static explicit operator float(Time t1)
		{
			return t1.TotalMinutes();
		}

		/// <summary>
		/// Performs an implicit cast of a Time to a string.
		/// </summary>
		public static implicit operator string(Time t1)
		{
			return t1.ToString();
		}
		#endregion

		#region Object Override Methods
		/// <summary>
        /// Returns a formatted string HH:mm for the current Time.
		/// </summary>
		/// <returns>A string representing the Time.</returns>
		public override string ToString()
        {
            string timeSep = CultureInfo.CurrentUICulture.DateTimeFormat.TimeSeparator;
            // Hours are not wrapped at 24 here, so 25 hours prints as "25".
            return string.Format("{0:00}{1}{2:00}", _hours, timeSep, _minutes);
        }

		/// <summary>
		/// Determine if the current Time and a specified Time are equal.
		/// </summary>
		/// <param name="obj">The Time to compare.</param>
		public override bool Equals(object obj)
		{
			return obj is Time && Compare((Time)obj) == 0;
		}

		/// <summary>
		/// Returns a hash code for a Time.
		/// </summary>
		public override int GetHashCode()
		{
			// Equal Times have equal total minutes, which keeps this hash consistent with Equals.
			return TotalMinutes();
		}
		#endregion

		/// <summary>
		/// Compares the current Time to another Time.
		/// </summary>
		/// <param name="other">The Time with which to compare.</param>
		private int Compare(Time other)
		{
			return TotalMinutes().CompareTo(other.TotalMinutes());
		}

		/// <summary>
		/// Compare two Times.
		/// </summary>
		int System.IComparable.CompareTo(object other)
		{
			// Throws InvalidCastException for anything that is not a Time, and
			// NullReferenceException on null.
			return Compare((Time)other);
		}

		/// <summary>
		/// Normalizes a Time.
		/// </summary>
		private void Normalize()
		{
			// Negative input resets the fields before throwing. Otherwise minutes over 59 move
			// into the hours, for example 0:135 becomes 2:15, and hours are not capped.
			if (_minutes < 0 || _hours < 0)
			{
				_minutes = 0;
				_hours = 0;
				throw new ArgumentException("Time too small");
			}

			_hours += _minutes/60;
			_minutes %= 60;
		}

		/// <summary>
		/// Gets the total minutes in a Time.
		/// </summary>
		public int TotalMinutes()
		{
			return _hours * 60 + _minutes;
		}

		/// <summary>
		/// Adds a specified hours to the hours value of a Time.
		/// </summary>
		/// <param name="value">The hours to add.</param>
		public Time AddHours(double value)
		{
			if (value < 0)
			{
				// Subtracts the absolute value, since the Time constructors throw on negative
				// input.
				return this - new Time(value * -1.0);
			}
			else
			{
				return this + new Time(value);
			}
		}

		/// <summary>
		/// Adds a specified minutes to the minute value of a Time.
		/// </summary>
		/// <param name="value">The minutes to add.</param>
		public Time AddMinutes(int value)
		{
			if (value < 0)
			{
				return this - new Time(value * -1);
			}
			else
			{
				return this + new Time(value);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the hours value of the Time.
		/// </summary>
		public int Hours
		{
			get { return _hours; }
		}

		/// <summary>
		/// Gets the minutes value of the Time.
		/// </summary>
		public int Minutes
		{
			get { return _minutes; }
		}
		#endregion
	}
}
