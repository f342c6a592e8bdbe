using UnityEngine;

/// <summary>
/// The analytics manager that PurchaseIABGame finds in the menu.
/// </summary>
public class Analytics : MonoBehaviour {
}
