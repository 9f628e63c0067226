/*
 * A component whose Reset Name context-menu entry runs an empty method.
 */
using UnityEngine;

public class MenuItems : MonoBehaviour
{
    [UnityEngine.ContextMenu("Reset Name")]
    static void ResetName()
    {
    }
}
