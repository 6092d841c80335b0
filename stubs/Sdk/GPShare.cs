// Stand-in for the GPShare share plugin (Android share sheet): share is recorded in Sdk.SdkLog,
// no sheet opens.
using Sdk;

public class GPShare
{
    public static readonly GPShare instance = new GPShare();

    public void share(string subject, string body) { SdkLog.Add("GPShare.share " + subject + " " + body); }
}
