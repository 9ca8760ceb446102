using System.Collections.Generic;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Client to communicate with the underlying iOS and Android SDK.
    internal interface ICustomNativeTemplateClient
    {
        // Get the custom native template id.
        string GetTemplateId();

        // Get the image corresponding to the key.
        byte[] GetImageByteArray(string key);

        // Get the list of avaiable asset keys 
        List<string> GetAvailableAssetNames();

        // Get the string corresponding to the key.
        string GetText(string key);

        // Assets that aren't IMAGE or STRING are messaged with the native SDKs.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }

}
