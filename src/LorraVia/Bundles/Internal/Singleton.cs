/*
 * Creates one shared T with new() on the first Instance read and returns that same object
 * afterward.
 */
namespace LorraVia.Bundles.Internal
{
	public class Singleton<T> : ISingleton where T : ISingleton, new()
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new T();
				}
				return _instance;
			}
		}

		static Singleton()
		{
		}
	}
}
