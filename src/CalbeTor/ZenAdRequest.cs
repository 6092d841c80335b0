/*
 * Fetches ad distribution settings from the config server at Start and hands them to
 * AdsManager.SetAdValue. The URL combines the host with the app name, the channel and the banner,
 * inter and video ad versions from Configuration. A test variant, started by GetAdConfigTest, hits
 * a separate endpoint and reports success or failure in a popup tip. On success the wrapped JSON
 * is also saved under AdDistSave in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace CalbeTor
{
    public class ZenAdRequest : MonoBehaviour
    {

        static ZenAdRequest _instance;

        /// <summary>
        /// Once GetAdConfigTest sets this, it stays true for the component's life.
        /// </summary>
        bool adTestGet = false;

        public static ZenAdRequest instance
        { get { return _instance; } }

        IEnumerator GetRequest()
        {
            //点击发送请求
            string url = string.Format("{0}/client/versionitem/v2/{1}/{2}/{3}-{4}-{5}", ZenConfigRequest.Host, Configuration.APP_NAME, Configuration.CHANNEL, Configuration.AD_BANNER_VERSION, Configuration.AD_INTER_VERSION, Configuration.AD_VIDEO_VERSION);
            DownloadHandlerJson downloader = new DownloadHandlerJson();
            using UnityWebRequest request = new UnityWebRequest(url, "GET");
            request.downloadHandler = downloader;
            // The coroutine resumes here only after the request completes, and the using
            // declaration disposes the request when the coroutine ends.
            yield return request.SendWebRequest();

            //如果发生了错误
            if (request.isNetworkError || request.isHttpError)
            {
                // Failures are only logged, so AdsManager and the saved copy keep whatever values
                // they already had.
                Debug.Log("zen request error " + request.error);
            }
            else
            {
                Debug.Log("zen request success");
                string json = DownloadHandlerJson.GetContent(request);//请求下来的数据，以字符串放在JSon里
                // The response is treated as one object and wrapped as the single element of an
                // Items array, the shape JsonArrayUtility reads. For example, {"a":1} becomes
                // {"Items":[{"a":1}]}.
                json = "{\"Items\":[" + json + "]}";
                Debug.Log(json);
                PlayerPrefs.SetString("AdDistSave", json);
                AdItem[] versionadContents = JsonArrayUtility.FromJsonArray<AdItem>(json);
                AdsManager.instance.SetAdValue(versionadContents);
            }
        }

        IEnumerator GetTestRequest()
        {
            //点击发送请求
            string url = string.Format("{0}/client/versionitemTest/{1}/{2}", ZenConfigRequest.Host, Configuration.APP_NAME, Configuration.CHANNEL);
            DownloadHandlerJson downloader = new DownloadHandlerJson();
            using UnityWebRequest request = new UnityWebRequest(url, "GET");
            request.downloadHandler = downloader;
            yield return request.SendWebRequest();

            //如果发生了错误
            if (request.isNetworkError || request.isHttpError)
            {
                Debug.Log("zen request error " + request.error);
                if (adTestGet)
                {
                    BuyUICallback.instance.PopTip("fail");
                }
            }
            else
            {
                Debug.Log("zen request success");
                string json = DownloadHandlerJson.GetContent(request);//请求下来的数据，以字符串放在JSon里
                json = "{\"Items\":[" + json + "]}";
                Debug.Log(json);
                PlayerPrefs.SetString("AdDistSave", json);
                AdItem[] versionadContents = JsonArrayUtility.FromJsonArray<AdItem>(json);
                AdsManager.instance.SetAdValue(versionadContents);
                if (adTestGet)
                {
                    BuyUICallback.instance.PopTip("success");
                }
            }
        }

        // Use this for initialization
        void Start()
        {
            _instance = this;
            StartCoroutine(GetRequest());
        }


        public void GetAdConfigTest()
        {
            adTestGet = true;
            StartCoroutine(GetTestRequest());
        }
    }
}
