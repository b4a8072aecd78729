/*
 * Runs clickAction, if one is set, when a mouse press and its release both land on this object's
 * collider.
 */
using System;
using UnityEngine;

public class TriggerProxy : MonoBehaviour
{
	public Action clickAction;

	private void OnMouseUpAsButton()
	{
		this.clickAction?.Invoke();
	}
}
