using UnityEngine;

namespace LorraVia.Bundles.Internal
{
	public class SingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _Instance;

		public static T Instance
		{
			get { return default(T); }
		}

		/// <summary>
		/// Unity calls only the most-derived Awake, so overrides must call base.Awake().
		/// </summary>
		protected virtual void Awake()
		{
		}
	}
}
