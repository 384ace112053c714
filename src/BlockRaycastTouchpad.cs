/*
 * Public methods switch whether canvasGr blocks raycasts, letting events turn touch input to its
 * UI on or off.
 */
using UnityEngine;

public class BlockRaycastTouchpad : MonoBehaviour
{
    public CanvasGroup canvasGr;

    public void canvEnable()
    {
        canvasGr.blocksRaycasts = true;
    }

    public void canvDisable()
    {
        canvasGr.blocksRaycasts = false;
    }
}
