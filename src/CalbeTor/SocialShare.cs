/*
 * Shares a promotional message plus a store link through GPShare, with the singleton instance set
 * in Awake.
 */
using CalbeTor;
using UnityEngine;
using UnityEngine.UI;

namespace CalbeTor
{
    public class SocialShare : MonoBehaviour
    {

        public static SocialShare instance { get; private set; }
        // Use this for initialization

        void Awake()
        {
            instance = this;
        }



        public void SendShareMsg(string text, string url)
        {
            GPShare.instance.share("My Share", text + url);

        }

        public void Share()
        {
            Configuration.instance.PlayButtonClicked();
            string url = "https://play.google.com/store/apps/details?id=com.example.speedbasketball";
            // A result of 0 selects the English text and any other value the Chinese one. The link
            // is appended straight after the text with no separator.
            if (Common.instance.isChineseLanguge() == 0)
            {
                SendShareMsg("Speed Basketball”——Simple and fun number game. How high can you reach？ ", url);
            }
            else
            {
                SendShareMsg("《极速篮球》—简单有趣的数字游戏，看看您最大能合成多少？",url);
            }
        }

    }
}
