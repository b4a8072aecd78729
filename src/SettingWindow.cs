/*
 * Defines a window whose overrides for control setup, opening, closing and message registration
 * are all empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingWindow : BaseWindowWrapper<SettingWindow>
{
	protected override void InitCtrl()
	{
	}

	protected override void OnOpen()
	{
	}

	protected override void OnClose()
	{
	}

	protected override void InitMsg()
	{
	}

	protected override void ClearMsg()
	{
	}
}
