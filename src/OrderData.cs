using System;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Holds the order data of the bank levels: per level a target in coins and, per customer, the
/// patience time, the reward and the tickets asked. GameManager reads it in Start.
/// </summary>
public class OrderData : MonoBehaviour
{
    public static OrderData instance;
    public JsonData jsonObject;

    void Awake()
    {
        instance = this;
        // The build copies src/Resources/OrderData.json next to the program, under Resources.
        jsonObject = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "OrderData.json")));
    }
}
