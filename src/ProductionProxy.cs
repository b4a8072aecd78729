/*
 * Moves one production piece along the selected formula's route of arrive points and pays out what
 * it earns. Create sets the piece's speed and gain, or fills a production record for a pack piece,
 * then places it with RefreshRank and starts StartMove. Each finished tween calls NextMoveRank,
 * which waits 0.05 s, advances moveRank and runs CheckLastMove, CheckFinish and Move in that
 * order. At the end of the route Move asks ManufacturingManagers.ContinueMove whether to loop
 * again from point 0. PauseMove and Sell add gain to COOK data and hand the piece to Recycle,
 * which returns it to the pool through ResetData.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class ProductionProxy : MonoBehaviour
{
	public float moveSpeed { get; private set; }

	/// <summary>
	/// Set true only by PauseMove and cleared by Create; while true, StartMove returns at once, so
	/// the piece stops advancing.
	/// </summary>
	public bool isCooked { get; private set; }

	/// <summary>
	/// Accumulated value that PauseMove and Sell add to COOK data; ContinueMove adds to it on each
	/// call.
	/// </summary>
	public double gain { get; private set; }

	/// <summary>
	/// Set by SetPieceIndex before Create; it picks the placement side, the recycle delay and the
	/// dependency material.
	/// </summary>
	public int pieceIndex { get; private set; }

	/// <summary>
	/// The rewards of this piece served as a dish, "amount,type;..." with CurrencyType ids.
	/// </summary>
	public string eatRes;

	private void Awake()
	{
		this.txtMoney = base.transform.Find("Money").GetComponent<TextMeshPro>();
		this.plateRoot = base.transform.Find("[MESH]/Plate");
		this.curPieceRoot = base.transform.Find("[MESH]/Piece");
		this.curPointRoot = base.transform.Find("[MESH]/Point");
		this.steamFX = base.transform.Find("SteamFX").GetComponent<ParticleSystem>();
		// Looked up on the manager, not the piece, so every piece spins the same RotateProxy
		// objects under "Rank".
		this.rankRoot = ManufacturingManagers.current.transform.Find("Rank");
		this.txtMoney.color = KTools.HexToColor("FFEFBC");
	}

	public void Recycle()
	{
		// The delay grows with the index, e.g. piece 10 resets after 0.2 s, so the pieces of a
		// batch go back to the pool one after another.
		DOTween.Sequence().AppendInterval(0.02f * (float)this.pieceIndex).AppendCallback(delegate
		{
			this.ResetData();
		});
	}

	public void ResetData()
	{
		this.moveSpeed = 0f;
		this.gain = 0.0;
		// Kill(false) does not complete the tween, so its OnComplete never schedules another
		// NextMoveRank on a pooled piece.
		this.moveTweener.Kill(false);
		this.moveRank = 0;
		this.moveIndex = 0;
		foreach (Transform transform in this.steamFX.transform)
		{
			ParticleSystem component = transform.GetComponent<ParticleSystem>();
			if (component != null)
			{
				component.Clear(true);
			}
		}
		// Clearing these flags lets a pooled piece be reused as a plain piece; emptying addList
		// resets the repeat-type check in ContinueMove.
		this.isClear = false;
		this.isLast = false;
		this.isPack = false;
		this.addList.Clear();
		// Pooling is the last step, so the object is only handed out again after all its state is
		// cleared.
		ObjectPool.Instance<ProductionProxy>().Recycle(this);
	}

	/// <summary>
	/// Sets up a piece for the selected formula and sends it off along the line. A last piece only
	/// hides its plate; a pack piece registers a production record; other pieces get a speed and a
	/// starting gain. Piece 0 always starts with zero gain.
	/// </summary>
	public void Create(double offsetGain)
	{
		if (this.isLast)
		{
			this.plateRoot.gameObject.SetActive(false);
		}
		else if (this.isPack)
		{
			this.plateRoot.gameObject.SetActive(false);
			ProductionData container = DataManager.Instance.GetContainer<ProductionData>(null);
			// Formula 1002 selects BURGER_BASE and 1008 selects KFC_BASE; any other formula leaves
			// matSubType as the container had it.
			if (MainModel.Instance.selectProductionFormula.unique == 1002)
			{
				container.matSubType = MachiningType.BURGER_BASE;
			}
			else if (MainModel.Instance.selectProductionFormula.unique == 1008)
			{
				container.matSubType = MachiningType.KFC_BASE;
			}
			// Integer Random.Range excludes its maximum, so the speed is 80 to 99.
			this.moveSpeed = UnityEngine.Random.Range(80, 100);
			this.gain = 0.0;
			container.order = MainModel.Instance.selectProductionFormula.unique;
			container.subType = this.pieceIndex;
			// For example, offsetGain 2 gives 1 - 2 × 0.1875 = 0.625.
			container.amount = 1.0 - offsetGain * 0.75 * 0.25;
			container.pack = true;
			// num2 is 11, 12 or 13, so progress starts between 1/13 (about 0.077) and 1/11 (about
			// 0.091).
			int num2 = UnityEngine.Random.Range(11, 14);
			container.progress = 1f / (float)num2;
			container.res = MainModel.Instance.selectProductionFormula.target;
			container.state = MachiningState.IDLE;
			MachiningType[] dependMats = MainModel.Instance.selectProductionFormula.dependMats;
			if (dependMats != null && dependMats.Length > 0)
			{
				// Materials cycle by piece index, e.g. with 3 materials piece 4 gets
				// dependMats[1].
				container.dependsType = dependMats[this.pieceIndex % dependMats.Length];
			}
			// The record is filled in before AddData and only then registered with MainModel under
			// PRODUCTION.
			container.AddData();
			MainModel.Instance.AddMyData<ProductionData>(DataType.PRODUCTION, container);
		}
		else if (MainModel.Instance.selectProductionFormula.unique == 1002)
		{
			this.moveSpeed = 10f;
			// For example, offsetGain 1.5 gives every piece after the first a starting gain of
			// 4.5.
			this.gain = ((this.pieceIndex == 0) ? 0.0 : offsetGain*3.0);
		}
		else
		{
			// The integer overload gives 1 to 39.
			this.moveSpeed = UnityEngine.Random.Range(1, 40);
			this.gain = ((this.pieceIndex == 0) ? 0.0 : offsetGain*3.0);
		}
		// Must be cleared before StartMove, which does nothing while isCooked is true.
		this.isCooked = false;
		this.RefreshRank();
		this.StartMove();
	}

	/// <summary>
	/// Places pieces in pairs. Even indices (side = 0) face forward and odd ones are turned 180°.
	/// The pair number decides whether the piece sits at 0/5 or at ±2.5. For example, index 2
	/// gives pair = 2 (even pair) and side = 0, so the piece is at x = 0.
	/// </summary>
	private void RefreshRank()
	{
		// For example, index 5 gives pair 3 (odd) and side 1, so the piece sits at x = -2.5 with
		// its point at -5, both turned 180°.
		int pair = Mathf.CeilToInt((this.pieceIndex + 1) / 2f);
		int side = (this.pieceIndex % 2 == 0) ? 0 : 1;
		if (pair % 2 == 0)
		{
			this.curPieceRoot.localPosition = new Vector3(side * 5f, 0f, 0f);
			this.curPointRoot.localPosition = new Vector3((side == 0) ? 5f : (-5f), 0f, 0f);
		}
		else
		{
			this.curPieceRoot.localPosition = new Vector3((side == 0) ? 2.5f : (-2.5f), 0f, 0f);
			this.curPointRoot.localPosition = new Vector3((side == 0) ? 5f : (-5f), 0f, 0f);
		}
		this.curPieceRoot.localRotation = Quaternion.Euler(0f, side * 180, 0f);
		this.curPointRoot.localRotation = Quaternion.Euler(0f, side * 180, 0f);
	}

	private void StartMove()
	{
		if (this.isCooked)
		{
			return;
		}
		// Killing the previous tween keeps two moves from driving the transform at once.
		if (this.moveTweener != null)
		{
			this.moveTweener.Kill(false);
		}
		// moveRank must be below the arrive-point count here; Move only calls this method when it
		// is not equal to the count, and the loop path resets it to 0.
		float distance = Vector3.Distance(base.transform.localPosition, MainModel.Instance.selectPieceArriveTrans[this.moveRank].localPosition);
		// The tween covers 5 local units per second with linear ease, e.g. 20 units takes 4 s;
		// moveSpeed plays no part here.
		float duration = distance / 5f;
		// OnComplete chaining to NextMoveRank is the only thing that keeps the piece stepping from
		// point to point.
		this.moveTweener = base.transform.DOLocalMove(MainModel.Instance.selectPieceArriveTrans[this.moveRank].localPosition, duration, false).SetEase(Ease.Linear).OnComplete(delegate
		{
			this.NextMoveRank();
		});
	}

	private void Move()
	{
		foreach (Transform transform in this.steamFX.transform)
		{
			ParticleSystem component = transform.GetComponent<ParticleSystem>();
			if (component != null)
			{
				component.Clear(true);
			}
		}
		// NextMoveRank has already incremented moveRank, so reaching the count means the last
		// point was just reached.
		if (this.moveRank == MainModel.Instance.selectPieceArriveTrans.Count)
		{
			if (ManufacturingManagers.current.ContinueMove(this))
			{
				this.moveIndex++;
				this.RefreshRank();
				Transform mesh = base.transform.Find("[MESH]");
				// The mesh hops 3 units up and back in 0.1 s (0.05 s × 2 yoyo loops); only then
				// does the route restart from point 0.
				mesh.DOLocalMove(new Vector3(0f, 3f, 0f), 0.05f, false).SetEase(Ease.OutQuart).SetLoops(2, LoopType.Yoyo).OnComplete(delegate
				{
					this.moveRank = 0;
					this.StartMove();
				});
				// moveIndex counts the laps, so the mesh faces 180° on odd laps and 0° on even
				// ones.
				mesh.DOLocalRotate(new Vector3(0f, (float)(this.moveIndex % 2 * 180), 0f), 0.15f, RotateMode.Fast);
			}
			else
			{
				this.txtMoney.text = "+0";
			}
		}
		else
		{
			this.StartMove();
		}
		// Runs on arrival at the first point (moveRank becomes 1); rankMap for the formula needs
		// at least 30 entries, with "-Left" chosen for even piece indices and "-Right" for odd
		// ones.
		if (this.moveRank == 1 && MainModel.Instance.selectProductionFormula.unique != 1002)
		{
			for (int i = 0; i < 30; i++)
			{
				bool flag = this.pieceIndex % 2 == 0;
				string name = flag ? "-Left" : "-Right";
				RotateProxy component2 = this.rankRoot.Find(ManufacturingManagers.current.rankMap[MainModel.Instance.selectProductionFormula.unique][i] + name).GetComponent<RotateProxy>();
				component2.enabled = true;
				// Only a proxy at rest gets a speed, so a proxy that is already spinning keeps the
				// speed it had.
				if (component2.speed.x == 0f)
				{
					// rankDirMap holds percentages; for example, 50 gives (30, 0, 150) degrees per
					// second, because RotateProxy scales by deltaTime.
					component2.speed = new Vector3(60f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][i] * 0.01f), 0f, 300f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][i] * 0.01f));
				}
			}
		}
	}

	private void CheckLastMove()
	{
		// True while the piece is heading for the last arrive point.
		if (this.moveRank == MainModel.Instance.selectPieceArriveTrans.Count - 1)
		{
			if (MainModel.Instance.selectProductionFormula.unique == 1002)
			{
				bool flag = this.pieceIndex % 2 == 0;
				string name = flag ? "-Left" : "-Right";
				// Formula 1002 alternates between the first two rankMap entries from lap to lap.
				RotateProxy component = this.rankRoot.Find(ManufacturingManagers.current.rankMap[MainModel.Instance.selectProductionFormula.unique][this.moveIndex % 2] + name).GetComponent<RotateProxy>();
				component.enabled = true;
				if (component.speed.x == 0f)
				{
					component.speed = new Vector3(60f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][this.moveIndex % 2] * 0.01f), 0f, 300f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][this.moveIndex % 2] * 0.01f));
				}
			}
			else if (MainModel.Instance.selectProductionFormula.unique == 1009)
			{
				bool flag2 = this.pieceIndex % 2 == 0;
				string name2 = flag2 ? "-Left" : "-Right";
				// Even pieces use entry 1 and odd pieces entry 0.
				RotateProxy component2 = this.rankRoot.Find(ManufacturingManagers.current.rankMap[MainModel.Instance.selectProductionFormula.unique][(this.pieceIndex + 1) % 2] + name2).GetComponent<RotateProxy>();
				component2.enabled = true;
				if (component2.speed.x == 0f)
				{
					component2.speed = new Vector3(60f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][(this.pieceIndex + 1) % 2] * 0.01f), 0f, 300f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][(this.pieceIndex + 1) % 2] * 0.01f));
				}
			}
			else if (MainModel.Instance.selectProductionFormula.unique == 1008)
			{
				bool flag3 = this.pieceIndex % 2 == 0;
				string name3 = flag3 ? "-Left" : "-Right";
				RotateProxy component3 = this.rankRoot.Find(ManufacturingManagers.current.rankMap[MainModel.Instance.selectProductionFormula.unique][(this.pieceIndex + 1) % 2] + name3).GetComponent<RotateProxy>();
				component3.enabled = true;
				if (component3.speed.x == 0f)
				{
					component3.speed = new Vector3(60f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][(this.pieceIndex + 1) % 2] * 0.01f), 0f, 300f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][(this.pieceIndex + 1) % 2] * 0.01f));
				}
			}
			else
			{
				bool flag4 = this.pieceIndex % 2 == 0;
				string name4 = flag4 ? "-Left" : "-Right";
				// Other formulas always spin "M-20" at 35 and 350 degrees per second scaled by the
				// percentage, e.g. 100 gives (35, 0, 350).
				RotateProxy component4 = this.rankRoot.Find("M-20" + name4).GetComponent<RotateProxy>();
				component4.enabled = true;
				if (component4.speed.x == 0f)
				{
					component4.speed = new Vector3(35f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][(this.pieceIndex + 1) % 2] * 0.01f), 0f, 350f * ((float)ManufacturingManagers.current.rankDirMap[MainModel.Instance.selectProductionFormula.unique][(this.pieceIndex + 1) % 2] * 0.01f));
				}
			}
		}
	}

	private void NextMoveRank()
	{
		Timer.SetTimeOutAndCancel(delegate
		{
			this.txtMoney.text = "/";
			// The increment must come first, because the three checks after it all read the new
			// rank.
			this.moveRank++;
			this.CheckLastMove();
			this.CheckFinish();
			this.Move();
		}, 0.05f, null);
	}

	private void CheckFinish()
	{
		// isClear makes the clear-out run once per piece until ResetData resets it.
		if (this.moveRank >= MainModel.Instance.selectPieceArriveTrans.Count && !this.isClear)
		{
			this.isClear = true;
			int num = 0;
			// isPack is part of both loop conditions, so only one of the two loops runs: plate
			// model for plain pieces, pack model for pack pieces.
			while (num < ManufacturingManagers.PIECE_COUNT && !this.isPack)
			{
				MainModel.Instance.selectPlateModel.Find("G" + num + "/Root").DOLocalMove(new Vector3(0f, 20f, 0f), 0.45f, false).SetEase(Ease.InBounce);
				MainModel.Instance.selectPlateModel.Find("G" + num + "/Root").DOLocalRotate(new Vector3(0f, 90f, 0f), 0.45f, RotateMode.LocalAxisAdd);
				MainModel.Instance.selectPlateModel.Find("G" + num + "/Root").DOScale(Vector3.zero, 0.45f);
				num++;
			}
			int num2 = 0;
			while (num2 < ManufacturingManagers.PIECE_COUNT && this.isPack)
			{
				MainModel.Instance.selectPackModel.Find("G" + num2 + "/Root").DOLocalMove(new Vector3(0f, 20f, 0f), 0.45f, false).SetEase(Ease.InBounce);
				MainModel.Instance.selectPackModel.Find("G" + num2 + "/Root").DOLocalRotate(new Vector3(0f, 90f, 0f), 0.45f, RotateMode.LocalAxisAdd);
				MainModel.Instance.selectPackModel.Find("G" + num2 + "/Root").DOScale(Vector3.zero, 0.45f);
				num2++;
			}
		}
	}

	public void ClearOffset()
	{
		int num = 0;
		while (num < ManufacturingManagers.PIECE_COUNT && !this.isPack)
		{
			// Each G{n}/Root is cleared only if it carries an OffsetTool.
			if (MainModel.Instance.selectPlateModel.Find("G" + num + "/Root").GetComponent<OffsetTool>() != null)
			{
				MainModel.Instance.selectPlateModel.Find("G" + num + "/Root").GetComponent<OffsetTool>().Clear();
			}
			num++;
		}
		int num2 = 0;
		while (num2 < ManufacturingManagers.PIECE_COUNT && this.isPack)
		{
			if (MainModel.Instance.selectPackModel.Find("G" + num2 + "/Root").GetComponent<OffsetTool>() != null)
			{
				MainModel.Instance.selectPackModel.Find("G" + num2 + "/Root").GetComponent<OffsetTool>().Clear();
			}
			num2++;
		}
		// The piece returns to the pool 60 s after the offsets are cleared.
		Timer.SetTimeOutAndCancel(new Action(this.Recycle), 60f, null);
	}

	public void PauseMove(MachiningType _type)
	{
		this.isCooked = true;
		// BURGER_BASE and BURGER_POULET show the gain and pay out 0.05 s later, KFC_PACK pays at
		// once, and any other type only stops the piece.
		if (_type != MachiningType.BURGER_BASE && _type != MachiningType.BURGER_POULET)
		{
			if (_type == MachiningType.KFC_PACK)
			{
				this.isLast = true;
				MainModel.Instance.AddMyData<double>(DataType.COOK, this.gain);
				ManufacturingManagers.current.productionCount--;
				this.Recycle();
			}
		}
		else
		{
			this.txtMoney.text = "+" + HelpUtils.GetMoneyStr(this.gain, BigNumberUnitType.Normal);
			DOTween.Sequence().AppendInterval(0.05f).AppendCallback(delegate
			{
				this.isLast = true;
				MainModel.Instance.AddMyData<double>(DataType.COOK, this.gain);
				ManufacturingManagers.current.productionCount--;
				this.Recycle();
			});
		}
	}

	/// <summary>
	/// Sold by a machine: the gain goes into the wallet and the piece returns to the pool.
	/// </summary>
	public void Sell()
	{
		MainModel.Instance.AddMyData<double>(DataType.COOK, this.gain);
		// Each sale adds exactly 1 to the Sell mission count.
		MissionMgr.Instance.CheckAddMissionCount(MissionType.Sell, 1);
		this.Recycle();
	}

	public bool CheckMachiningType(MachiningType _type)
	{
		// True only for BURGER_POULET with formula 1, 3001, 3002, 3008 or 3010, or for
		// BURGER_GARNISH with formula 2, 2005, 2006, 2008, 2009 or 2010.
		return (_type == MachiningType.BURGER_POULET && (MainModel.Instance.selectProductionFormula.unique == 1
		  || MainModel.Instance.selectProductionFormula.unique == 3002 
		  || MainModel.Instance.selectProductionFormula.unique == 3001
		  || MainModel.Instance.selectProductionFormula.unique == 3010
		  || MainModel.Instance.selectProductionFormula.unique == 3008

		  )) || (_type == MachiningType.BURGER_GARNISH && (MainModel.Instance.selectProductionFormula.unique == 2
		  || MainModel.Instance.selectProductionFormula.unique == 2006
		  || MainModel.Instance.selectProductionFormula.unique == 2005
		  || MainModel.Instance.selectProductionFormula.unique == 2008
		  || MainModel.Instance.selectProductionFormula.unique == 2009
		  || MainModel.Instance.selectProductionFormula.unique == 2010
		  ));
	}

	public void SetPieceIndex(int _pieceIndex)
	{
		this.pieceIndex = _pieceIndex;
	}

	public void ContinueMove(double addGain, MachiningType type)
	{
		// For example, a productionCount of 400 adds 5 + 20 / 20 = 6.
		this.moveSpeed += 5f + Mathf.Sqrt(ManufacturingManagers.current.productionCount) / 20f;
		this.gain += addGain;
		MachiningType[] dependMats = MainModel.Instance.selectProductionFormula.dependMats;
		if (dependMats != null && dependMats.Length > 0 && this.CheckMachiningType(type))
		{
			// A repeated matching type takes back 10 + sqrt(count) / 17.5, e.g. about 11.14 at
			// count 400, so that call lowers the speed by about 5.14; the gain is still added.
			if (this.addList.Contains(type))
			{
				this.moveSpeed -= (10f + Mathf.Sqrt(ManufacturingManagers.current.productionCount) / 17.5f);
			}
			else
			{
				Debug.LogError("add +" + addGain);
				this.addList.Add(type);
			}
		}
		if (!this.steamFX.isEmitting)
		{
			this.steamFX.Play(true);
		}
	}

	/// <summary>
	/// Marks the piece as a pack piece whatever _type is; this must happen before Create for the
	/// pack branch to run.
	/// </summary>
	public void SetPiece(MachiningType _type)
	{
		this.isPack = true;
	}

	private TextMeshPro txtMoney;

	private Transform plateRoot;

	private Transform rankRoot;

	private Transform curPieceRoot;

	private Transform curPointRoot;

	private ParticleSystem steamFX;

	/// <summary>
	/// Index into selectPieceArriveTrans of the point being approached.
	/// </summary>
	private int moveRank;

	/// <summary>
	/// Laps completed since the piece was taken from the pool.
	/// </summary>
	private int moveIndex;

	private bool isLast;

	private bool isPack;

	private Tweener moveTweener;

	/// <summary>
	/// Set once CheckFinish has cleared the models for this piece.
	/// </summary>
	private bool isClear;

	/// <summary>
	/// Matching machining types already applied to this piece.
	/// </summary>
	private List<MachiningType> addList = new List<MachiningType>();
}
