using LorraVia;
using UnityEngine;

namespace LorraVia.Bundles.Internal
{
	/// <summary>
	/// Request pacing state; RequestCount has a public setter, so outside code can change it
	/// directly.
	/// </summary>
	public class WaitRequest
	{
		private float waitTime;

		/// <summary>
		/// Readonly, so it can only be set at declaration or in a constructor.
		/// </summary>
		private readonly RequestType m_requestType;

		private const float DELAY_TIME = 1f;

		public int RequestCount { get; set; }

		public RequestType CurType
		{
			get { return default(RequestType); }
		}

		public void Update()
		{
		}

		public void AddDelayTime()
		{
		}

		public void AddFailTime()
		{
		}

		public void RemoveFailTime()
		{
		}

		public bool IsReadyRequest()
		{
			return default(bool);
		}
	}
}
