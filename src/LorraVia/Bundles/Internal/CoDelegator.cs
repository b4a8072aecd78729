/*
 * Lets code without its own MonoBehaviour start and stop coroutines on one shared scene object,
 * which Instance finds or creates on first use.
 */
using System.Collections;
using LorraVia;
using UnityEngine;

namespace LorraVia.Bundles.Internal
{
	public class CoDelegator : SingletonMonoBehavior<CoDelegator>
	{
		public static Coroutine Coroutine(IEnumerator routine)
		{
			return Instance.StartCoroutine(routine);
		}

		public static void StopCoroutineEx(IEnumerator routine)
		{
			Instance.StopCoroutine(routine);
		}

		public static void StopCoroutineEx(Coroutine routine)
		{
			// A null handle is skipped instead of being passed to StopCoroutine.
			if (routine != null)
			{
				Instance.StopCoroutine(routine);
			}
		}

		public static void StopCoroutineEx(string _routine)
		{
			Instance.StopCoroutine(_routine);
		}
	}
}
