/*
 * Nested value types for GameManager: AI overseas attack pairs, country vertex lookups, and
 * code-value pairs that keep each code attached to its value while sorting.
 */
using static Database;
using UnityEngine;
using UnityEngine.UI;
using System;
using Color = UnityEngine.Color;

using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Object = UnityEngine.Object;
using Text = UnityEngine.UI.Text;

public partial class GameManager : MonoBehaviour
{
    public struct AIOverseasAttackGroup
    {
        public int attackingOverseasCountryCode, targetCountryCode;
    }

    public struct CountrySearchGroup
    {
        public int countryCode;
        public Vector3[] vertexPosition;
    }




    /// <summary>
    /// Same shape as the float variant below, but holds the value at double precision.
    /// </summary>
    private struct stSortingValueDouble
    {
        public int code;
        public double value;
    }

    private struct stSortingValueFloat
    {
        public int code;
        public float value;
    }
}
