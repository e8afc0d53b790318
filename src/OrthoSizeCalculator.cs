using UnityEngine;

public static class OrthoSizeCalculator
{
    private const float MAP_WIDTH = 720f;

    /// <summary>
    /// The orthographic size that fits the map's width on the screen's aspect.
    /// </summary>
    public static float OrthoSize
    {
        get { return MAP_WIDTH / 2f * Screen.height / Screen.width; }
    }
}
