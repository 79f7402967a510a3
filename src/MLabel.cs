using UnityEngine;

/// <summary>
/// A text label, drawn by the MeshRenderer beside it.
/// </summary>
public class MLabel : MonoBehaviour {
}
