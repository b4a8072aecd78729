using UnityEngine;

namespace LorraVia.Bundles.Internal
{
	public class SingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _Instance;

		public static T Instance
		{
			get
			{
				// A destroyed instance compares equal to null, so a new one is found or made.
				if (_Instance == null)
				{
					_Instance = FindObjectOfType<T>();
				}
				if (_Instance == null)
				{
					_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return _Instance;
			}
		}

		/// <summary>
		/// Unity calls only the most-derived Awake, so overrides must call base.Awake().
		/// </summary>
		protected virtual void Awake()
		{
			if (_Instance == null)
			{
				_Instance = this as T;
			}
			else if (_Instance != this)
			{
				Destroy(this);
			}
		}
	}
}
