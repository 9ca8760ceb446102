// Stand-in for the NativeShare plugin: no share sheet here, so Share logs the text and the file, and
// whether the file exists.
using System.IO;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public void Share(string body, string filePath, string url, string subject)
    {
        Debug.Log("Share: \"" + body + "\" with " + filePath + (File.Exists(filePath) ? " (file exists)" : " (no such file)"));
    }
}
