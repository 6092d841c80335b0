// Record of the calls the game makes into the outside SDK stand-ins of this assembly
// (TalkingDataPlugin, GPShare, PlayGamesPlatform): each call is kept in Calls and logged to stderr.
using System.Collections.Generic;
using UnityEngine;

namespace Sdk
{
    public static class SdkLog
    {
        public static readonly List<string> Calls = new List<string>();

        internal static void Add(string call)
        {
            Calls.Add(call);
            Debug.Log("sdk: " + call);
        }
    }
}
