// Stand-in for the Tapsell Plus ad SDK: a request answers at once with a new response id, which can be shown once.
using System;
using System.Collections.Generic;

namespace TapsellPlusSDK
{
    public class TapsellPlusAdModel
    {
        public string responseId;
        public string zoneId;
    }

    public class TapsellPlusErrorModel
    {
        public string errorMessage;
    }

    public class TapsellPlusRequestError
    {
    }

    public static class TapsellPlus
    {
        static bool initialized;
        static Dictionary<string, string> zones = new Dictionary<string, string>();

        public static void Initialize(string key, Action<string> onSuccess, Action<TapsellPlusErrorModel> onError)
        {
            initialized = true;
            onSuccess("TapsellPlus");
        }

        public static void RequestRewardedVideoAd(string zoneId, Action<TapsellPlusAdModel> onSuccess, Action<TapsellPlusRequestError> onError)
        {
            if (!initialized)
            {
                onError(new TapsellPlusRequestError());
                return;
            }
            var responseId = Guid.NewGuid().ToString("N");
            zones[responseId] = zoneId;
            onSuccess(new TapsellPlusAdModel { responseId = responseId, zoneId = zoneId });
        }

        /// <summary>
        /// Opened, rewarded and closed fire at once and in order here, with no video shown. The
        /// real SDK plays an ad and calls these as the user watches and closes it.
        /// </summary>
        public static void ShowRewardedVideoAd(string responseId, Action<TapsellPlusAdModel> onOpened, Action<TapsellPlusAdModel> onRewarded, Action<TapsellPlusAdModel> onClosed, Action<TapsellPlusErrorModel> onError)
        {
            if (responseId == null || !zones.Remove(responseId, out var zoneId))
            {
                onError(new TapsellPlusErrorModel { errorMessage = "no ad for response " + responseId });
                return;
            }
            var ad = new TapsellPlusAdModel { responseId = responseId, zoneId = zoneId };
            onOpened(ad);
            onRewarded(ad);
            onClosed(ad);
        }
    }
}
