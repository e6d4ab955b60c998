/*
 * These extension methods allow us to easily check whether
 * any part of a RectTransform is visible to a specified Camera.
 * 
 * Make sure the RectTransform is contained in a Canvas using
 * Screen Space - Camera render mode.
 * 
 */

using UnityEngine;

public static class RendererExtensions
{
    /// <summary>
    /// Counts how many of the four world corners land inside the screen rectangle, measured in
    /// pixels from the bottom-left corner.
    /// </summary>
    static int CountCornersVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        Rect screenBounds = new Rect(0f, 0f, Screen.width, Screen.height);

        Vector3[] objectCorners = new Vector3[4];
        rectTransform.GetWorldCorners(objectCorners);

        int visibleCorners = 0;
        Vector3 tempScreenSpaceCorner; // Cached

        for (var i = 0; i < objectCorners.Length; i++) // For each corner in rectTransform
        {
            tempScreenSpaceCorner = camera.WorldToScreenPoint(objectCorners[i]); // Transform world space position of corner to screen space
            if (screenBounds.Contains(tempScreenSpaceCorner)) // If the corner is inside the screen
            {
                visibleCorners++;
            }
        }
        return visibleCorners;
    }
    public static bool IsFullyVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        // Fully visible only when all four corners fall on screen.
        return CountCornersVisibleFrom(rectTransform, camera) == 4;
    }

    public static bool IsVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        // Needs at least two corners on screen; a rect with just one visible corner counts as not
        // visible.
        return CountCornersVisibleFrom(rectTransform, camera) > 1;
    }
}
