/*
 * Adapts the UI canvas and cameras once, in Awake, to the device aspect compared with a 750×1334
 * portrait design. Screens taller than the design get width matching and a larger camera view; all
 * others match height and keep their camera settings.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 适配
/// </summary>
public class AdaptScreen : MonoBehaviour
{
    private static AdaptScreen _instance = null;
    public static AdaptScreen Instance
    {
        get
        {
            if (_instance == null)
            {
                // Found by the GameObject name AdaptScreen and cached; null while no such object
                // exists.
                GameObject go = GameObject.Find("AdaptScreen");
                if (go == null)
                {
                    return null;
                }
                else
                {
                    _instance = go.GetComponent<AdaptScreen>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// 正交相机（用于2d游戏）
    /// </summary>
    public Camera[] orthographicsCamera;
    /// <summary>
    /// 透视相机（适用于3d游戏）
    /// </summary>
    public Camera[] perspectiveCamera;
    /// <summary>
    /// 画布放大器
    /// </summary>
    public CanvasScaler canvasScaler;

    /// <summary>
    /// 设备屏幕上n个物理点块
    /// </summary>
    public float device_width;
    public float device_height;


    void Awake()
    {
        //设计分辨率
        float standared_width = 750;
        float standared_height = 1334;

        float offsetScrean = 0;

        device_width = Screen.width;
        device_height = Screen.height;

        Debug.LogFormat("--{0},{1}", device_width , device_height);

        // Both aspects are height over width; offsetScrean only marks a device taller than the
        // design.
        float   standard_aspect = standared_height / standared_width;

        float device_aspect = device_height / device_width;
        if (device_aspect > standard_aspect)
        {
            offsetScrean = standard_aspect / device_aspect;
        }

        if (offsetScrean == 0)
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
            for (int i = 0; i < orthographicsCamera.Length; i++)
            {
                // Example: 1125×2436 gives 2.165 against 1.779, a ratio of about 1.217, so
                // orthographic size becomes about 12.17 and each field of view is multiplied by
                // the same ratio.
                orthographicsCamera[i].orthographicSize = device_aspect / standard_aspect * 10;
            }
            for (int i = 0; i < perspectiveCamera.Length; i++)
            {
                perspectiveCamera[i].fieldOfView = perspectiveCamera[i].fieldOfView * (device_aspect / standard_aspect);
            }

        }
    }
}
