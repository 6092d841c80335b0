// Record of the calls the game makes into the outside SDK stand-ins of this assembly
// (TalkingDataPlugin, GPShare, PlayGamesPlatform): each call is logged to stderr.
using UnityEngine;

namespace Sdk
{
    public static class SdkLog
    {
        internal static void Add(string call)
        {
            Debug.Log("sdk: " + call);
        }
    }
}
