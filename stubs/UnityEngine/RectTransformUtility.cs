// Stand-in for Unity's UnityEngine.RectTransformUtility: screen points on a flat, unrotated UI.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // Where the screen point meets the rectangle's plane: (x, y) at the rectangle's depth.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}
