using UnityEngine;

/// <summary>
/// Marks the main menu's root; only looked up.
/// </summary>
public class StateMachine_MainMenu : MonoBehaviour
{
}
