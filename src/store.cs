using UnityEngine;

/// <summary>
/// Sits on the Ingamegui object beside IngameGui, which fetches it.
/// </summary>
public class store : MonoBehaviour {
}
