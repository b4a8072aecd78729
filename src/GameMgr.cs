using LorraVia.Bundles.Internal;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The class the engine starts. It keeps the current world and the game-wide flags, inits the managers,
/// builds the current world from Resources, opens the HUD and drives the managers every frame.
/// </summary>
public class GameMgr : SingletonMonoBehavior<GameMgr>
{
    private const string AT_WORLD = "AT_WORLD";

    /// <summary>
    /// Cost in diamonds of one tip.
    /// </summary>
    public int tipCost = 10;

    private GameObject world;

    private TopPanel topPanel;

    private MissionPanel missionPanel;

    /// <summary>
    /// The current world, saved so a restart comes back to it.
    /// </summary>
    public int AtWorld
    {
        get { return PlayerPrefs.GetInt(AT_WORLD, 0); }
        set { PlayerPrefs.SetInt(AT_WORLD, value); }
    }

    public bool IsNewWorld { get; set; }

    public bool IsFight { get; set; }

    public double diamond
    {
        get { return CurrencyMgr.Instance.Diamond; }
    }

    /// <summary>
    /// The current world's factory.
    /// </summary>
    public FactoryInfo factoryInfo { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<DORLEDORTime>();
        RefManager.Instance.LoadTable(ref RefBoost.cacheMap);
        RefManager.Instance.LoadTable(ref RefFloor.cacheMap);
        RefManager.Instance.LoadTable(ref RefMission.cacheMap);
        RefManager.Instance.LoadTable(ref RefUpgrade.cacheMap);
        RefManager.Instance.LoadTable(ref RefWorld.cacheMap);
        MsgCenter.AddMsg("Play_Music_Effect", AudioMgr.OnPlayMsg);
        EventMgr.Instance.AddListener(EventID.RESTAURANT_UNLOCK, ShowWaiterUI);

        // The scene comes first: the staff, customers and camera work on its objects.
        world = Instantiate(Resources.Load<GameObject>("Prefab/World"));
        world.name = "World";
        factoryInfo = new FactoryInfo(AtWorld);

        CurrencyMgr.Instance.Init();
        UpgradeMgr.Instance.Init();
        BoostMgr.Instance.Init();
        MissionMgr.Instance.Init();
        ScoreMgr.Instance.Init();
        CustomerMgr.Instance.Init();
        WorkerMgr.Instance.Init();
        CameraMgr.Instance.Init();

        OpenHud();
        BuildWorld();
    }

    private void Update()
    {
        BoostMgr.Instance.Update();
        // Customers come only while the current world's restaurant is open.
        if (RestaurantMgr.Instance.GetInfo(AtWorld).IsUnlock)
        {
            CustomerMgr.Instance.Update();
        }
        CameraMgr.Instance.Update();
        factoryInfo.Update();
    }

    private void OnApplicationQuit()
    {
        Facade.SendNotification(MsgDefine.CORE_SAVE_GAME);
    }

    /// <summary>
    /// Ends this game's registrations, so a new start begins clean.
    /// </summary>
    private void OnDestroy()
    {
        topPanel.ClearMsg();
        missionPanel.ClearMsg();
        TopDataWindow.GetInstance().Close();
        CameraMgr.Instance.Clear();
        WorkerMgr.Instance.Clear();
        CustomerMgr.Instance.Clear();
        ScoreMgr.Instance.Clear();
        MissionMgr.Instance.Clear();
        BoostMgr.Instance.Clear();
        UpgradeMgr.Instance.Clear();
        CurrencyMgr.Instance.Clear();
        MsgCenter.RemoveMsg("Play_Music_Effect", AudioMgr.OnPlayMsg);
        EventMgr.Instance.RemoveListener(EventID.RESTAURANT_UNLOCK, ShowWaiterUI);
    }

    /// <summary>
    /// Switches to another world: its parts are built again, then every RefreshWorld handler hears of it
    /// (with no arguments).
    /// </summary>
    public void ChangeWorld(int index)
    {
        AtWorld = index;
        BuildWorld();
        MsgCenter.SendMsg(MsgDefine.REFRESH_WORLD, null);
    }

    /// <summary>
    /// The top bar with its window buttons, the HUD buttons and the mission panel.
    /// </summary>
    private void OpenHud()
    {
        TopDataWindow.GetInstance().Open();
        Transform bottom = UICtrl.Root.Find("TopDataWindow/Bottom");
        bottom.Find("Worker").GetComponent<Button>().onClick.AddListener(UpgradeWindow.GetInstance().Open);
        bottom.Find("Pause").GetComponent<Button>().onClick.AddListener(PauseWindow.GetInstance().Open);
        bottom.Find("Setting").GetComponent<Button>().onClick.AddListener(SettingWindow.GetInstance().Open);
        // Once a window's layout is loaded by its Open, its close button closes it.
        bottom.Find("Pause").GetComponent<Button>().onClick.AddListener(() => EventTriggerListener.Get(UICtrl.Root.Find("PauseWindow/Root/BtnClose").gameObject).onClick = PauseWindow.GetInstance().Close);
        bottom.Find("Setting").GetComponent<Button>().onClick.AddListener(() => EventTriggerListener.Get(UICtrl.Root.Find("SettingWindow/Root/BtnClose").gameObject).onClick = SettingWindow.GetInstance().Close);
        gameObject.AddComponent<CameraInput>();
        topPanel = new TopPanel(AddUI("TopPanel"));
        topPanel.OnPreOpen();
        topPanel.InitMsg();
        missionPanel = new MissionPanel(AddUI("MissionPanel"));
        missionPanel.OnPreOpen();
        missionPanel.InitMsg();
    }

    /// <summary>
    /// The current world's parts and their item views; run again on a world change.
    /// </summary>
    private void BuildWorld()
    {
        BuildFactory();
        BuildTrucks();
        BuildRestaurant();
    }

    /// <summary>
    /// The factory floors and belt, the machines and the production line, with their item views.
    /// </summary>
    private void BuildFactory()
    {
        if (factoryInfo.worldIndex != AtWorld)
        {
            factoryInfo.Clear();
            factoryInfo = new FactoryInfo(AtWorld);
            ManufacturingManagers.current.Clear();
        }
        Transform factory = world.transform.Find("Factory");
        Transform line = factory.Find("Line");
        MainModel.Instance.selectProductionFormula = new ProductionFormula { unique = 1002, target = "Burger" };
        MainModel.Instance.selectPieceArriveTrans.Clear();
        foreach (Transform point in line.Find("Points"))
        {
            MainModel.Instance.selectPieceArriveTrans.Add(point);
        }
        MainModel.Instance.selectPlateModel = line.Find("Plate");
        MainModel.Instance.selectPackModel = line.Find("Pack");
        MeatMgr.Instance.beginPos = factory.Find("Belt").position;

        // Every cycle a piece sets off along the line and each open floor's machine sells a product.
        factoryInfo.createAction = delegate
        {
            ManufacturingManagers.current.CreatePiece(factoryInfo.GetStartGain());
            for (int i = 0; i < factoryInfo.GetUnlockCount(); i++)
            {
                factory.Find("Floors/" + i).GetComponentInChildren<MachineProxy>().Create();
            }
        };

        Transform panel = UICtrl.Root.Find("FactoryPanel") ?? AddUI("FactoryPanel").transform;
        new FactoryUI().SetData(panel.Find("Factory").gameObject, factoryInfo);
        FactoryLockUI lockUI = new FactoryLockUI();
        // An open floor shows its machine and its upgrade button; the next floor shows the unlock.
        factoryInfo.unlockAction = delegate (int i)
        {
            Transform floor = factory.Find("Floors/" + i);
            floor.gameObject.SetActive(true);
            floor.GetComponentInChildren<MachineProxy>().SetType(factoryInfo.InfoList[i].refFloor.MachiningType);
            new UpgradeUI().SetData(panel.Find("Floor" + i + "/UpgradeUI").gameObject, factoryInfo.InfoList[i]);
            lockUI.Clear();
            if (!factoryInfo.CheckUnlockMax())
            {
                lockUI.SetData(panel.Find("Floor" + factoryInfo.GetUnlockCount() + "/LockUI").gameObject, factoryInfo);
            }
        };
        for (int i = 0; i < FactoryInfo.MAX_FLOOR_COUNT; i++)
        {
            factory.Find("Floors/" + i).gameObject.SetActive(false);
            panel.Find("Floor" + i + "/UpgradeUI").gameObject.SetActive(false);
            panel.Find("Floor" + i + "/LockUI").gameObject.SetActive(false);
        }
        for (int i = 0; i < factoryInfo.GetUnlockCount(); i++)
        {
            factoryInfo.unlockAction(i);
        }
    }

    /// <summary>
    /// The trucks and the serving line, with their item views.
    /// </summary>
    private void BuildTrucks()
    {
        ServingManagers serving = ServingManagers.current;
        serving.Clear();
        Transform trucks = serving.transform.Find("Truck");
        Transform rows = UICtrl.Root.Find("TopDataWindow/TopInfo/Top/CarContent/CarLayout/Scroll View/Viewport/Content");
        MainModel model = MainModel.Instance;
        model.waiterStartPointList.Clear();
        model.waiterEndPointList.Clear();
        Transform hands = serving.transform.Find("Hands");
        model.selectWaiterHand = new Transform[hands.childCount];
        for (int i = 0; i < hands.childCount; i++)
        {
            model.selectWaiterHand[i] = hands.GetChild(i);
        }
        model.productionServingEntrance = new GameObject[] { serving.transform.Find("Entrance").gameObject };
        for (int i = 0; i < trucks.childCount; i++)
        {
            Transform truck = trucks.GetChild(i);
            TruckInfo info = new TruckInfo(i, AtWorld, int.Parse(Utils.GetConfig("truck")["capacity"]) * (i + 1),
                int.Parse(Utils.GetConfig("truck")["maxLevel"]));
            TruckView view = new TruckView();
            view.SetData(truck.gameObject, info);
            WorkerUI row = new WorkerUI();
            row.SetData(rows.Find((i + 1).ToString()).gameObject, info);
            row.Refresh();
            info.refreshAction += row.Refresh;
            model.waiterStartPointList.Add(truck.Find("StartPoint"));
            model.waiterEndPointList.Add(view.GetSubmitPoint());
            serving.AddTruck(info, view, row);
        }
        factoryInfo.createAction -= serving.AddGoods;
        factoryInfo.createAction += serving.AddGoods;
    }

    /// <summary>
    /// The restaurant with its door, seats and staff, and the breeder, with their item views.
    /// </summary>
    private void BuildRestaurant()
    {
        // The scene's restaurant, door, seats and breeder show the current world; its items bind to that world's info.
        RestaurantInfo info = RestaurantMgr.Instance.GetInfo(AtWorld);
        IsNewWorld = !info.IsUnlock;
        Transform lockItem = UICtrl.Root.Find("RestaurantLockUI");
        Transform waiterItem = UICtrl.Root.Find("WaiterUI");
        RestaurantLockUI lockUI = new RestaurantLockUI();
        lockUI.SetData(lockItem != null ? lockItem.gameObject : AddUI("RestaurantLockUI"), info);
        GameObject waiterGO = waiterItem != null ? waiterItem.gameObject : AddUI("WaiterUI");
        new WaiterUI().SetData(waiterGO, info);
        // Like a floor's upgrade button, the waiter item shows once the restaurant is bought.
        waiterGO.SetActive(info.IsUnlock);
        if (info.IsUnlock)
        {
            // An open restaurant's staff come to work.
            lockUI.Clear();
            EventMgr.Instance.Fire(EventID.RESTAURANT_UNLOCK);
        }
    }

    private void ShowWaiterUI(object[] objs)
    {
        UICtrl.Root.Find("WaiterUI").gameObject.SetActive(true);
    }

    /// <summary>
    /// A copy of the layout "UI/&lt;name&gt;" under the UI root.
    /// </summary>
    private static GameObject AddUI(string name)
    {
        GameObject go = PoolMgr.GetUI(name);
        go.transform.SetParent(UICtrl.Root, false);
        go.name = name;
        return go;
    }
}
