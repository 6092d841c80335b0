/*
 * Static helpers that send analytics events to TalkingData, prefixing each event id with "xx-"
 * before sending.
 */
using UnityEngine;

namespace CalbeTor
{
    public class TrackEvent
    {
        /// <summary>
        /// The single-argument form sends only the prefixed id, with no label.
        /// </summary>
        public static void Track(string eventId)
        {
            string event_id = "xx-" + eventId;
            TalkingDataPlugin.TrackEvent(event_id);
        }

        /// <summary>
        /// paramName is accepted but not sent; only content goes out as the label. For example,
        /// TrackVideoShow sends "xx-show_video" labelled with the AdType name.
        /// </summary>
        public static void Track(string eventId, string paramName, string content)
        {
            string event_id = "xx-" + eventId;
            TalkingDataPlugin.TrackEventWithLabel(event_id, content);
        }


        public static void TrackVideoShow(AdType ad)
        {
            string event_id = "show_video";
            string paramName = "ad_name";
            Track(event_id, paramName, ad.ToString());
        }

        public static void TrackEnterLevel(string level)
        {
            string event_id = "enter_level";
            string paramName = "level";

            Track(event_id, paramName, level);
        }

        public static void TrackEnterMoreGame()
        {
            string event_id = "enter_moregame";
            Track(event_id);
        }

        public static void TrackClickMoreGame(string appName)
        {
            string event_id = "click_moregame";
            string paramName = "app_name";

            Track(event_id, paramName, appName);
        }

        public static void TrackInterShow(AdType ad)
        {
            string event_id = "show_inter";
            string paramName = "ad_name";
            Track(event_id, paramName, ad.ToString());
        }

        public static void TrackReceiveGift()
        {
            string event_id = "receive_gift";
            Track(event_id);
        }
    }
}
