/*
 * Fits the interface and cameras to the screen once, in Awake, by comparing the device's
 * height-to-width ratio with the 1334/750 reference. On screens no taller than the reference, the
 * canvas scaler matches height and the cameras are left alone. On taller screens, the canvas
 * matches width instead. Orthographic cameras then get a size scaled by the ratio, and perspective
 * cameras get a wider field of view, or 70 when the bridge reports an iPhone X type device.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalbeTor
{
    //自动适配屏幕类
    public class AdaptScreen : MonoBehaviour
    {
        //正交相机
        public Camera[] orthographicsCamera;
        //透视相机
        public Camera[] perspectiveCamera;
        //画布
        public CanvasScaler canvasScaler;

        //适配屏幕座位需要配置画布参考分辨率 750,1334
        private void Awake()
        {
            float standard_width = 750;
            float standard_height = 1334;

            float adjustor = 0f;

            float device_width = Screen.width;
            float device_height = Screen.height;

            Debug.LogFormat("--{0},{1}", device_width, device_height);

            float standard_aspect = standard_height / standard_width;
            // For example, 1080x2340 gives 2340/1080 ≈ 2.1667 against 1334/750 ≈ 1.7787, so this
            // screen counts as taller than the reference.
            float device_aspect = device_height / device_width;
            if (device_aspect > standard_aspect)
            {
                // Here adjustor is 1.7787/2.1667 ≈ 0.821; its value only matters in the zero test
                // below, which tells taller screens from the rest.
                adjustor = standard_aspect / device_aspect;
                Debug.LogFormat("--adjustor {0} standard_aspect {1} device_aspect {2}", adjustor, standard_aspect, device_aspect);
            }

            //使用CanvasScaler的Match Width/Height 适配屏幕，布局比较简单的UI
            //高版本分辨率会变小，显示区域变大,低版本分辨率不变,显示区域不变,不需要改变相机大小
            if (adjustor == 0)
            {
                canvasScaler.matchWidthOrHeight = 1;
            }
            //相机适配
            else
            {
                //使用CanvasScaler的Match Width/Height 适配屏幕，布局比较简单的UI
                canvasScaler.matchWidthOrHeight = 0;
                //正交相机调整方式
                for (int i = 0; i < orthographicsCamera.Length; i++)
                {
                    // For the 1080x2340 example, the size is 2.1667/1.7787*10 ≈ 12.18, so a taller
                    // screen shows more of the world vertically.
                    orthographicsCamera[i].orthographicSize = device_aspect / standard_aspect * 10;
                }
                //透视相机调整方式
                for (int i = 0; i < perspectiveCamera.Length; i++)
                {
                    if(AdBridge.instance.isIphoneXDevice()) 
                    {
                        perspectiveCamera[i].fieldOfView = 70;
                    }
                    else 
                    {
                        // This scales the field of view set in the scene, so 60 becomes about 73.1
                        // in the example; running it twice would compound the change.
                        perspectiveCamera[i].fieldOfView = perspectiveCamera[i].fieldOfView * (device_aspect / standard_aspect);
                    }
                }
            }
        }

    }
}
