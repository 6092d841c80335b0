/*
 * Serializable ad settings: an AdItem ties a version, group and channel to one list of VersionAd
 * entries per ad kind. Each entry gives an index, a label and a minimum and maximum version.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CalbeTor
{
    [Serializable]
    public struct VersionAd
    {
        public int Index;
        public string Label;
        public int MinVersion;
        public int MaxVersion;
        public VersionAd(int index, string label, int minVersion, int maxVersion)
        {
            this.Index = index;
            this.Label = label;
            this.MinVersion = minVersion;
            this.MaxVersion = maxVersion;
        }
    }

    [Serializable]
    public class AdItem
    {
        public int Version;
        public string Group;
        public string Channel;
        // 各类型广告影响版本列表
        public List<VersionAd> banners;
        public List<VersionAd> inters;
        public List<VersionAd> videos;
    }
}
