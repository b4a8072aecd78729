/*
 * Counts minutes of play across sessions and the days since first launch, saving both in
 * PlayerPrefs. Start loads the saved values; Update adds frame time and, for each full 60 seconds,
 * raises the minute count, recomputes the day count and logs analytics events. The property
 * setters write through to PlayerPrefs, so a value persists only when it is assigned through its
 * property.
 */
using System;
using Analytics;
using UnityEngine;

namespace LorraVia.Bundles.Internal
{
	public class DORLEDORTime : MonoBehaviour
	{
		private const int MINUTES = 60;

		private const int TIME_LIMIT = 300;

		private const string MINUTES_EVENT = "minutes";

		private const string THOUSAND_MINUTES_EVENT = "minutes_thousand";

		private const string COUNT_MINUTE_KEY = "DORLEDOR_COUNT_MINUTE_KEY";

		private int m_countMinutes;

		private const string FIRST_DORLEDOR_TIME_KEY = "DORLEDOR_FIRST_TIME_KEY";

		private DateTime m_firstTime;

		private const string COUNT_DAY_KEY = "DORLEDOR_COUNT_DAY_KEY";

		private int m_countDayKey;

		private float countTime;

		public int CountMinutes
		{
			get { return m_countMinutes; }
			set
			{
				m_countMinutes = value;
				PlayerPrefs.SetInt(COUNT_MINUTE_KEY, value);
			}
		}

		public DateTime FirstTime
		{
			get { return m_firstTime; }
			set
			{
				m_firstTime = value;
				PlayerPrefs.SetString(FIRST_DORLEDOR_TIME_KEY, value.Ticks.ToString());
			}
		}

		public int CountDayKey
		{
			get { return m_countDayKey; }
			set
			{
				m_countDayKey = value;
				PlayerPrefs.SetInt(COUNT_DAY_KEY, value);
			}
		}

		private void Start()
		{
			m_countMinutes = PlayerPrefs.GetInt(COUNT_MINUTE_KEY, 0);
			m_countDayKey = PlayerPrefs.GetInt(COUNT_DAY_KEY, 0);
			if (PlayerPrefs.HasKey(FIRST_DORLEDOR_TIME_KEY))
			{
				// Ticks are stored as a decimal string because PlayerPrefs has no long type.
				// Without the key, the field stays DateTime.MinValue, which CheckDay treats as a
				// first launch.
				m_firstTime = new DateTime(long.Parse(PlayerPrefs.GetString(FIRST_DORLEDOR_TIME_KEY)));
			}
			CountDayKey = CheckDay();
		}

		private void Update()
		{
			countTime += Time.deltaTime;
			UpdateTime();
		}

		private void UpdateTime()
		{
			if (countTime >= MINUTES)
			{
				// Subtracting keeps the surplus: 61.5 s leaves 1.5 s toward the next minute. At
				// most one minute is counted per frame.
				countTime -= MINUTES;
				CountMinutes++;
				CountDayKey = CheckDay();
				LogMinutesEvent();
			}
		}

		/// <summary>
		/// "minutes" for each of the first TIME_LIMIT minutes, "minutes_thousand" at every thousand.
		/// </summary>
		private void LogMinutesEvent()
		{
			if (CountMinutes <= TIME_LIMIT)
			{
				AnalyticsService.LogEvent(MINUTES_EVENT, MINUTES_EVENT, CountMinutes);
			}
			if (CountMinutes % 1000 == 0)
			{
				AnalyticsService.LogEvent(THOUSAND_MINUTES_EVENT, MINUTES_EVENT, CountMinutes);
			}
		}

		/// <summary>
		/// Whole days since the first launch; the first call on a new device sets the first launch to now.
		/// </summary>
		private int CheckDay()
		{
			if (m_firstTime == DateTime.MinValue)
			{
				FirstTime = DateTime.Now;
				return 0;
			}
			// Only calendar dates are compared, so a first launch at 23:59 counts as day 1 one
			// minute later.
			return (DateTime.Now.Date - m_firstTime.Date).Days;
		}
	}
}
