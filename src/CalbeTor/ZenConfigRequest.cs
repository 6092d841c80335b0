/*
 * Downloads key/value configuration items at startup and copies the recognised ones into static
 * settings. These cover the market id, shutdown value, interstitial period, ad-test switch,
 * time-store switch, ad wait factor and per-mode score rates. Each item is matched against the
 * known keys in turn and unknown keys are ignored. When the request fails, every value keeps its
 * default.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

namespace CalbeTor
{
    public class ZenConfigRequest : MonoBehaviour
    {

        /// <summary>
        /// These stay empty until a successful response supplies them, and other classes may read
        /// them before that.
        /// </summary>
        public static string MarketId = string.Empty;
        public static string Shutdown = string.Empty;
        public static string Host = "https://config.example";



        string[] crazyTimeScoreRate = new string[] { "CrazyTimeScore_Mode_1", "CrazyTimeScore_Mode_2", "CrazyTimeScore_Mode_3", "CrazyTimeScore_Mode_7", "CrazyTimeScore_Mode_10", "CrazyTimeScore_Mode_2N" };

        IEnumerator GetRequest()
        {

            //点击发送请求
            string url = string.Format("{0}/client/configitem/{1}/{2}", Host, "speedbasketball", "lantara");
            DownloadHandlerJson downloader = new DownloadHandlerJson();
            using UnityWebRequest request = new UnityWebRequest(url, "GET");
            request.downloadHandler = downloader;
            yield return request.SendWebRequest();

            //如果发生了错误
            if (request.isNetworkError || request.isHttpError)
            {
                Debug.Log("zen request error " + request.error);

            }
            else
            {
                string json = DownloadHandlerJson.GetContent(request);//请求下来的数据，以字符串放在JSon里
                // Unlike ZenAdRequest, this needs the response to already be a JSON array, since
                // it is wrapped without extra brackets.
                json = "{\"Items\":" + json + "}";
                ConfigItem[] contents = JsonArrayUtility.FromJsonArray<ConfigItem>(json);

                for (int i = 0; i < contents.Length; i++)
                {
                    if (contents[i].conKey.Equals("shutdown2d_190713"))
                    {
                        Shutdown = contents[i].conValue;
                    }
                    else if (contents[i].conKey.Equals("marketid"))
                    {
                        MarketId = contents[i].conValue;
                    }
                   else if (contents[i].conKey.Equals("InterPeriod"))
                    {
                        // Parsed strictly, so a malformed value throws here, ends the coroutine
                        // and leaves the remaining items unapplied. The int.Parse calls below
                        // behave the same way.
                        Configuration.InterShowPeriod = float.Parse(contents[i].conValue, CultureInfo.InvariantCulture);
                        Debug.Log(Configuration.InterShowPeriod);
                    }
                    else if(contents[i].conKey.Equals("AdTest")){
                        // Any integer above 0 turns the ad test on, and 0 or a negative value
                        // turns it off.
                        Common.instance.adTestOpen = int.Parse(contents[i].conValue) > 0;
                        Debug.Log(Common.instance.adTestOpen);
                    }
                    else if (contents[i].conKey.Equals("AdTimeStore"))
                    {
                        if (int.Parse(contents[i].conValue)>0)
                        {
                            InterTiming.Instance.AddTimeStore();
                        }
                    }
                   else if (contents[i].conKey.Equals("CrazyAdWaitTimes"))
                    {
                        float result = 3.0f;
                        if (float.TryParse(contents[i].conValue, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                        {
                            // Only values above 1 are kept: "2.5" replaces the setting, while
                            // "0.5" or text that fails to parse leaves it unchanged.
                            if (result > 1.0f) {
                                Configuration.CrazyAdWaitTimes = result;
                            }
                        }
                    }
                    else
                    {
                        // Maps a score-rate key to its position in crazyTimeScoreRate, so
                        // CrazyTimeScore_Mode_7 writes Configuration.CrazyTimeScoreRate[3]. That
                        // array needs at least six slots, and values that fail to parse are
                        // skipped.
                        for (int j = 0; j < crazyTimeScoreRate.Length; j++)
                        {
                            float result = 1;
                            if (contents[i].conKey.Equals(crazyTimeScoreRate[j]))
                            {
                                
                                if(float.TryParse(contents[i].conValue, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                                {
                                    Configuration.CrazyTimeScoreRate[j] = result;
                                }
                            }
                        }
                    }
                }
            }
        }

        // Use this for initialization
        void Start()
        {
            StartCoroutine(GetRequest());
        }


    }
}
