/*
 * Drives the scene's main camera. It sets the field of view from the screen's shape, then pans the
 * camera over the ground in response to pointer events and focus messages received through Facade.
 * Init must run first, since it caches the camera and screen centre and registers every handler;
 * Clear removes them. Pointer handlers only set a direction in velocity and the canCtrl flag, and
 * Update turns these into movement each frame, or glides toward a focus point while focusLock
 * holds. All movement is expressed as a shift of the ground point under the screen centre, found
 * by GetLookPoint.
 */
using System.Collections;
using LorraVia.Bundles.Internal;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraMgr : Singleton<CameraMgr>
{
	public void Init()
	{
		this.mainCamera = Camera.main;
		this.screenCenter = new Vector3((float)this.mainCamera.pixelWidth * 0.5f, (float)this.mainCamera.pixelHeight * 0.5f);
		// moveMul / smoothTime is the per-frame step used in Update: 0.0025 / 0.025 = 0.1 world
		// units.
		this.moveMul = 0.0025f;
		this.smoothTime = 0.025f;
		this.InitFOV();
		this.InitMsg();
		// Sets the starting lower z border from the unlocked floor count, as a CAMERA_BORDER
		// message would.
		this.RefreshBorder(null);
	}

	/// <summary>
	/// Narrower screens get a wider vertical field of view, in 5-degree steps for each 0.05 of
	/// width/height ratio. A 1080x1920 portrait screen has ratio 0.5625, first below the 0.6
	/// threshold, so it gets 65; a ratio of 0.95 or more gets 25.
	/// </summary>
	private void InitFOV()
	{
		if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.4f)
		{
			this.mainCamera.fieldOfView = 85f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.45f)
		{
			this.mainCamera.fieldOfView = 80f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.5f)
		{
			this.mainCamera.fieldOfView = 75f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.55f)
		{
			this.mainCamera.fieldOfView = 70f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.6f)
		{
			this.mainCamera.fieldOfView = 65f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.65f)
		{
			this.mainCamera.fieldOfView = 60f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.7f)
		{
			this.mainCamera.fieldOfView = 55f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.75f)
		{
			this.mainCamera.fieldOfView = 50f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.8f)
		{
			this.mainCamera.fieldOfView = 45f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.85f)
		{
			this.mainCamera.fieldOfView = 40f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.9f)
		{
			this.mainCamera.fieldOfView = 35f;
		}
		else if ((float)this.mainCamera.pixelWidth < (float)this.mainCamera.pixelHeight * 0.95f)
		{
			this.mainCamera.fieldOfView = 30f;
		}
		else
		{
			this.mainCamera.fieldOfView = 25f;
		}
	}

	public void Clear()
	{
		// Update reads mainCamera without a check, so it must not be called after Clear until Init
		// runs again.
		this.mainCamera = null;
		this.ClearMsg();
	}

	private void InitMsg()
	{
		Facade.RegisterView(MsgDefine.CAMERA_FOCUS, this.FocusOn);
		Facade.RegisterView(MsgDefine.CAMERA_GUIDE_FINISH, this.FinishGuide);
		Facade.RegisterView(MsgDefine.REFRESH_WORLD, this.RefreshWorld);
		Facade.RegisterView(MsgDefine.INPUT_DOWN, this.OnPointDown);
		Facade.RegisterView(MsgDefine.INPUT_DRAG, this.OnDrag);
		Facade.RegisterView(MsgDefine.INPUT_UP, this.OnPointUp);
		Facade.RegisterView(MsgDefine.CAMERA_BORDER, this.RefreshBorder);
		Facade.RegisterView(MsgDefine.CAMERA_LOOK_AT, this.LookAtTarget);
	}

	private void ClearMsg()
	{
		Facade.RemoveView(MsgDefine.CAMERA_FOCUS, this.FocusOn);
		Facade.RemoveView(MsgDefine.CAMERA_GUIDE_FINISH, this.FinishGuide);
		Facade.RemoveView(MsgDefine.REFRESH_WORLD, this.RefreshWorld);
		Facade.RemoveView(MsgDefine.INPUT_DOWN, this.OnPointDown);
		Facade.RemoveView(MsgDefine.INPUT_DRAG, this.OnDrag);
		Facade.RemoveView(MsgDefine.INPUT_UP, this.OnPointUp);
		Facade.RemoveView(MsgDefine.CAMERA_BORDER, this.RefreshBorder);
		Facade.RemoveView(MsgDefine.CAMERA_LOOK_AT, this.LookAtTarget);
	}

	/// <summary>
	/// While focusLock holds, Update glides toward focusPos and drags are ignored; only FinishGuide
	/// or LookAtTarget release it.
	/// </summary>
	private void FocusOn(object[] _objs)
	{
		this.focusLock = true;
		this.canCtrl = false;
		this.startPos = this.mainCamera.transform.position;
		this.focusPos = (Vector3)_objs[0];
	}

	private void FinishGuide(object[] _objs)
	{
		this.focusLock = false;
	}

	private void RefreshWorld(object[] _objs)
	{
		this.floorCount = GameMgr.Instance.factoryInfo.GetUnlockCount();
		// The lower z bound moves down 0.45 per floor: 4 floors give -3.82 - 1.8 =
		// -5.62.
		this.factory_min_z = FACTORY_MIN_Z - this.floorCount * 0.45f;
	}

	/// <summary>
	/// Pressing near a screen edge starts a pan toward it, with the hit's offset from the view
	/// centre choosing the direction. Offset (2, 0.5) sums to 2.5 &lt; 3.5 and has x &gt; 1.75, so
	/// velocity.x becomes 1 and velocity.z keeps its old value; offset (2.5, 1.5) sums to 4 and
	/// stops both axes. A missed raycast leaves velocity unchanged.
	/// </summary>
	private void OnPointDown(object[] _objs)
	{
		this.canCtrl = true;
		this.downPoint = ((PointerEventData)_objs[0]).pointerPressRaycast.screenPosition;
		Ray ray = this.mainCamera.ScreenPointToRay(this.downPoint);
		RaycastHit raycastHit;
		if (Physics.Raycast(ray, out raycastHit, 100f))
		{
			// The hit is taken from the view's centre, so the regions move with the camera.
			Vector3 point = raycastHit.point - this.GetLookPoint();
			float x = point.x;
			float z = point.z;
			float num = x + z;
			this.velocity.y = 0f;
			// Components inside the ±1.75 band are not reset here; OnPointUp clears them.
			if (num < 3.5f)
			{
				if (x < -1.75f)
				{
					this.velocity.x = -1f;
				}
				else if (x > 1.75f)
				{
					this.velocity.x = 1f;
				}
				if (z < -1.75f)
				{
					this.velocity.z = -1f;
					return;
				}
				if (z > 1.75f)
				{
					this.velocity.z = 1f;
					return;
				}
			}
			else
			{
				this.velocity.x = 0f;
				this.velocity.z = 0f;
			}
		}
	}

	/// <summary>
	/// Uses the same edge regions as OnPointDown, but reads the current pointer position, and a sum
	/// of exactly 3.5 still counts as an edge.
	/// </summary>
	private void OnDrag(object[] _objs)
	{
		if (this.focusLock)
		{
			return;
		}
		// canCtrl stays false on the early guide return, so Update does not pan during those
		// steps.
		this.canCtrl = false;
		if (this.delayFocus != null)
		{
			// A drag cancels the pending DelayFocus, so it cannot switch off the pan this drag
			// starts.
			CoDelegator.StopCoroutineEx(this.delayFocus);
			this.delayFocus = null;
		}
		// Guide steps 1-6 point the hand at a target, so the camera stays put meanwhile.
		if (UserInfo.guideStep >= 1 && UserInfo.guideStep <= 6)
		{
			return;
		}
		this.canCtrl = true;
		Vector3 screenPosition = ((PointerEventData)_objs[0]).position;
		Ray ray = this.mainCamera.ScreenPointToRay(screenPosition);
		RaycastHit raycastHit;
		if (Physics.Raycast(ray, out raycastHit, 100f))
		{
			// The hit is taken from the view's centre, so the regions move with the camera.
			Vector3 point = raycastHit.point - this.GetLookPoint();
			float x = point.x;
			float z = point.z;
			float num = x + z;
			this.velocity.y = 0f;
			if (num <= 3.5f)
			{
				if (x < -1.75f)
				{
					this.velocity.x = -1f;
				}
				else if (x > 1.75f)
				{
					this.velocity.x = 1f;
				}
				if (z < -1.75f)
				{
					this.velocity.z = -1f;
					return;
				}
				if (z > 1.75f)
				{
					this.velocity.z = 1f;
					return;
				}
			}
			else
			{
				this.velocity.x = 0f;
				this.velocity.z = 0f;
			}
		}
	}

	private void OnPointUp(object[] _objs)
	{
		this.velocity.x = 0f;
		this.velocity.z = 0f;
		this.canCtrl = false;
	}

	private void RefreshBorder(object[] _objs)
	{
		this.floorCount = GameMgr.Instance.factoryInfo.GetUnlockCount();
		this.factory_min_z = FACTORY_MIN_Z - this.floorCount * 0.45f;
	}

	/// <summary>
	/// Jumps the camera at once instead of gliding. After 0.25 s, DelayFocus clears canCtrl, ending
	/// any pan enabled in the meantime, unless a drag cancels it first.
	/// </summary>
	private void LookAtTarget(object[] _objs)
	{
		this.focusLock = false;
		// The view's centre is moved onto the target point.
		this.mainCamera.transform.position += (Vector3)_objs[0] - this.GetLookPoint();
		if (this.delayFocus != null)
		{
			CoDelegator.StopCoroutineEx(this.delayFocus);
		}
		this.delayFocus = CoDelegator.Coroutine(this.DelayFocus());
	}

	private IEnumerator DelayFocus()
	{
		yield return new WaitForSeconds(0.25f);
		this.canCtrl = false;
	}

	public void Update()
	{
		Vector3 pos = this.mainCamera.transform.position;
		// MoveTowards limits each frame's move to 0.1 units, so reaching a focus 2 units away
		// takes 20 frames.
		if (this.focusLock)
		{
			// A focus glides the view's centre onto focusPos.
			this.mainCamera.transform.position = Vector3.MoveTowards(pos, pos + this.focusPos - this.GetLookPoint(), this.moveMul / this.smoothTime);
			return;
		}
		if (!this.canCtrl)
		{
			return;
		}
		Vector3 look = this.GetLookPoint();
		// The pan moves the view's centre by velocity, kept within the borders.
		Vector3 next = look + this.velocity * (this.moveMul / this.smoothTime);
		next.x = Mathf.Clamp(next.x, -RESTAURANT_MAX_X, RESTAURANT_MAX_X);
		next.z = Mathf.Clamp(next.z, this.factory_min_z, FACTORY_MAX_Z);
		// The camera shifts by the same amount as the clamped look point. With look.x at 15.45 and
		// velocity.x at 1, next.x of 15.55 clamps to 15.5, so the camera moves only 0.05.
		this.targetPos = pos + next - look;
		this.mainCamera.transform.position = this.targetPos;
	}

	/// <summary>
	/// The ground point at the screen's centre.
	/// </summary>
	private Vector3 GetLookPoint()
	{
		RaycastHit raycastHit;
		Physics.Raycast(this.mainCamera.ScreenPointToRay(this.screenCenter), out raycastHit, 100f);
		return raycastHit.point;
	}

	private const float FACTORY_MAX_Z = 13.22f;

	private const float FACTORY_MIN_Z = -3.82f;

	private const float RESTAURANT_MAX_X = 15.5f;

	private const float RESTAURANT_MAX_Z = -9.5f;

	private float moveMul;

	private Camera mainCamera;

	/// <summary>
	/// Lower z border for panning, recomputed from the unlocked floor count by RefreshWorld and
	/// RefreshBorder.
	/// </summary>
	private float factory_min_z;

	private Vector2 downPoint;

	/// <summary>
	/// Pixel centre of the screen at Init time; GetLookPoint casts its ray from here.
	/// </summary>
	private Vector3 screenCenter;

	private Vector3 targetPos;

	private int floorCount;

	/// <summary>
	/// Pan direction: x and z are each -1, 0 or 1, and y is kept at 0.
	/// </summary>
	private Vector3 velocity;

	private float smoothTime;

	/// <summary>
	/// True while Update may apply velocity.
	/// </summary>
	private bool canCtrl;

	private Vector3 startPos;

	private Vector3 focusPos;

	/// <summary>
	/// The pending DelayFocus run started by LookAtTarget, or null.
	/// </summary>
	private Coroutine delayFocus;

	private bool focusLock;
}
