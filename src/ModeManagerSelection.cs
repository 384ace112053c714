using UnityEngine;

/// <summary>
/// Mode manager that info points hand to their dialog
/// </summary>
public class ModeManagerSelection : MonoBehaviour
{
}
