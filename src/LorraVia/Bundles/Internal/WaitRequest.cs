/*
 * Tracks a retry cooldown for one request type. The owner calls Update each frame to drain
 * waitTime and checks IsReadyRequest before sending.
 */
using LorraVia;
using UnityEngine;

namespace LorraVia.Bundles.Internal
{
	public class WaitRequest
	{
		private float waitTime;

		private readonly RequestType m_requestType;

		private const float DELAY_TIME = 1f;

		public WaitRequest(RequestType requestType)
		{
			m_requestType = requestType;
		}

		public int RequestCount { get; set; }

		public RequestType CurType
		{
			get { return m_requestType; }
		}

		public void Update()
		{
			waitTime = Mathf.Max(0f, waitTime - Time.deltaTime);
		}

		public void AddDelayTime()
		{
			waitTime += DELAY_TIME;
		}

		/// <summary>
		/// Each failure in a row waits DELAY_TIME longer than the one before.
		/// </summary>
		public void AddFailTime()
		{
			RequestCount++;
			// This assigns rather than adds, so the third failure in a row waits 3 s whatever time
			// remained. RemoveFailTime resets the count.
			waitTime = DELAY_TIME * RequestCount;
		}

		public void RemoveFailTime()
		{
			RequestCount = 0;
			waitTime = 0f;
		}

		public bool IsReadyRequest()
		{
			return waitTime <= 0f;
		}
	}
}
