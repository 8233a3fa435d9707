using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Scene placeholder.</summary>
public static class AtmScene
{
    public static void Build()
    {
    }
}
