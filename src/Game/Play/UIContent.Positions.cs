using UnityEngine;

public partial class UIContent
{
    /// <summary>
    /// Offset of a panel's come/go slide: it comes in from that side and goes out the opposite way.
    /// </summary>
    private void GetAnimationPos(AnimaitonType type, out Vector2 pos)
    {
        switch (type)
        {
            case AnimaitonType.Left: pos = new Vector2(-1000f, 0f); break;
            case AnimaitonType.Right: pos = new Vector2(1000f, 0f); break;
            case AnimaitonType.Up: pos = new Vector2(0f, 1000f); break;
            default: pos = new Vector2(0f, -1000f); break;
        }
    }
}
