using UnityEngine;

/// <summary>
/// Marks the main menu's root.
/// </summary>
public class StateMachine_MainMenu : MonoBehaviour
{
}
