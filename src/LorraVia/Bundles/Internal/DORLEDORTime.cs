using System;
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

		/// <summary>
		/// Holds DateTime.MinValue until assigned; check for it before counting days since first
		/// launch.
		/// </summary>
		private DateTime m_firstTime;

		private const string COUNT_DAY_KEY = "DORLEDOR_COUNT_DAY_KEY";

		private int m_countDayKey;

		/// <summary>
		/// A float total loses sub-second precision as it grows.
		/// </summary>
		private float countTime;

		public int CountMinutes
		{
			get { return default(int); }
			set { }
		}

		public DateTime FirstTime
		{
			get { return default(DateTime); }
			set { }
		}

		public int CountDayKey
		{
			get { return default(int); }
			set { }
		}

		private void Start()
		{
		}

		/// <summary>
		/// Runs every frame, only while this component and its GameObject are active.
		/// </summary>
		private void Update()
		{
		}

		private void UpdateTime()
		{
		}

		private void LogMinutesEvent()
		{
		}

		private int CheckDay()
		{
			return default(int);
		}
	}
}
