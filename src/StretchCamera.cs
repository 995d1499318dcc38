/*
 * Fits a 480×800 portrait design to the real screen by writing the main camera's projection scale
 * directly in Awake. A taller screen shows the top and bottom cover objects, and a wider one shows
 * the left and right ones. Past a tolerance, the matching axis scale shrinks so more of the world
 * shows on that axis.
 */
using UnityEngine;

public class StretchCamera : MonoBehaviour
{
    [SerializeField]
    private GameObject _hoverLeft;

    [SerializeField]
    private GameObject _hoverRight;

    [SerializeField]
    private GameObject _hoverTop;

    [SerializeField]
    private GameObject _hoverBottom;

    private float _width = 480;
    private float _height = 800;

    private float _maxVerticalDelta = 0.12f;
    private float _maxHorizontalDelta = 0.05f;

    void Start()
    {
        
    }

    private void Awake()
    {
        // Design ratio: 800 / 480 ≈ 1.667.
        var idealRatio = _height / _width;
        var currentRatio = (float)Screen.height / Screen.width;
        // For example, 1080×1920 gives 1.778, so the difference is -0.111 and the taller branch
        // runs.
        var ratioDiff = idealRatio - currentRatio;

        var camera = Camera.main;
        // An orthographic projection's m11 is 1 / size, and m00 here is built for the design
        // ratio.
        var orthSize = 1f / camera.orthographicSize;
        var aspect = idealRatio * orthSize;

        if (ratioDiff < 0)
        {
            _hoverLeft.SetActive(false);
            _hoverRight.SetActive(false);
            _hoverTop.SetActive(true);
            _hoverBottom.SetActive(true);

            ratioDiff = Mathf.Abs(ratioDiff);
            // 0.111 is within 0.12, so nothing scales. At 1080×2340 (2.167), the difference is
            // 0.5, giving 1 - 0.25 + 0.12 = 0.87 as the m11 factor.
            if (ratioDiff > _maxVerticalDelta)
            {
                var offsetDiff = 1 - ratioDiff / 2 + _maxVerticalDelta;

                orthSize *= Mathf.Abs(offsetDiff);
            }
        }
        else
        {
            _hoverLeft.SetActive(true);
            _hoverRight.SetActive(true);
            _hoverTop.SetActive(false);
            _hoverBottom.SetActive(false);

            ratioDiff = Mathf.Abs(ratioDiff);
            if (ratioDiff > _maxHorizontalDelta)
            {
                // For example, 1536×2048 (1.333) gives a difference of 0.333, so m00 is multiplied
                // by 1 - 0.167 + 0.05 ≈ 0.883.
                var offsetDiff = 1 - ratioDiff / 2 + _maxHorizontalDelta;

                aspect *= offsetDiff;
            }
        }

        var m = camera.projectionMatrix;

        m.m00 = aspect;
        m.m11 = orthSize;

        camera.projectionMatrix = m;
    }
}
