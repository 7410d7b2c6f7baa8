/*
 * Contract for reading a loaded custom native template ad (template id, asset names, and text and
 * image bytes by key) and for reporting clicks and impressions.
 */
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
