using UnityEngine;

/// <summary>
/// The store's object in the scene. The game only finds it; no purchase is made through it.
/// </summary>
public class StoreKitWrapper : MonoBehaviour {
}
