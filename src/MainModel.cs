using System;
using System.Collections.Generic;
using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// The scene model of the production and serving line: the selected formula and the points and
/// models that pieces, workers and waiters use. Whoever builds the line fills it.
/// </summary>
public class MainModel : Singleton<MainModel>
{
    public ProductionFormula selectProductionFormula;

    public List<Transform> selectPieceArriveTrans = new List<Transform>();

    public Transform selectPlateModel;

    public Transform selectPackModel;

    public Transform waitTruckPoint;

    public Transform deliverySetPoint;

    public List<Transform> waiterStartPointList = new List<Transform>();

    public List<Transform> waiterEndPointList = new List<Transform>();

    public Transform[] selectWaiterHand = new Transform[0];

    public GameObject[] productionServingEntrance = new GameObject[0];

    /// <summary>
    /// Adds to the player's data: a cooked piece's gain (COOK) goes into the wallet, other data is
    /// kept in DataManager's container for its type.
    /// </summary>
    public void AddMyData<T>(DataType type, T data)
    {
        if (type == DataType.COOK)
        {
            CurrencyMgr.Instance.Gold += Convert.ToDouble(data);
            return;
        }
        DataManager.Instance.GetContainer<List<T>>(type).Add(data);
    }
}
