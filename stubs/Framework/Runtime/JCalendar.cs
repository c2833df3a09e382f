// Java-port runtime: java.util.Date and Calendar (local time, Java field numbers).
using System;

namespace java.util {
	public class JDate {
		internal readonly long millis_;

		public JDate(long millis) {
			millis_ = millis;
		}
	}

	public class JCalendar {
		private DateTime time_;

		public static JCalendar GetInstance() {
			JCalendar calendar = new JCalendar();
			calendar.SetTime(new JDate(java.lang.JSystem.CurrentTimeMillis()));
			return calendar;
		}

		public void SetTime(JDate date) {
			time_ = DateTimeOffset.FromUnixTimeMilliseconds(date.millis_).LocalDateTime;
		}

		// 1 YEAR, 2 MONTH (from 0), 5 DATE, 11 HOUR_OF_DAY, 12 MINUTE, 13 SECOND.
		public int Get(int field) {
			switch (field) {
				case 1: return time_.Year;
				case 2: return time_.Month - 1;
				case 5: return time_.Day;
				case 11: return time_.Hour;
				case 12: return time_.Minute;
				case 13: return time_.Second;
			}
			// Other fields, such as DAY_OF_WEEK (7), throw here, while java.util.Calendar answers
			// every field it defines.
			throw new ArgumentException("Calendar field " + field);
		}
	}
}
