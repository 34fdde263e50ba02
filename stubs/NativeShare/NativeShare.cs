// Stand-in for the NativeShare component (old API). There is no device share sheet: the share is printed.
using System;

public class NativeShare : UnityEngine.MonoBehaviour
{
    public void Share(string subject, string filePath, string url, string text)
    {
        Console.WriteLine("[NativeShare] share: subject '" + subject + "', file '" + filePath
            + "', url '" + url + "', text '" + text + "'");
    }
}
