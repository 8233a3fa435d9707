using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Scene placeholder.</summary>
public static class BankScene
{
    public static void Build()
    {
    }
}
