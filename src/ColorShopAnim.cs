using UnityEngine;

/// <summary>
/// Marks the colour shop's animated panel; the scene changers keep a reference to it.
/// </summary>
public class ColorShopAnim : MonoBehaviour {
}
