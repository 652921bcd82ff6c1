// The framework's services: ads mediation, self-promotion ads, IAP, the AdIapDemoAI screen, statistics upload and the event log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using GoogleMobileAds.Api;
using PaperPlaneTools;
using RENLAVO;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from World.Fresh or World.FreshGame, moves simulated time with EngineHost.Step,
/// EngineHost.Wait or World.Until, and then checks what was recorded: Analytics.sCustomEvents,
/// Alert.sShown, Application.OpenedURLs, BannerView.sShown and the captured log.
/// </summary>
public class FrameworkServicesTests
{
    /// <summary>
    /// GameObject.Find looks the shown self-ad panel up by this name, and child paths such as Panel
    /// + "/Download" are built from it.
    /// </summary>
    const string Panel = "SelfAdTemplate(Clone)";

    /// <summary>
    /// Calls the Button's click handler directly instead of going through an event system, then
    /// runs one frame before the caller asserts.
    /// </summary>
    static void Tap(GameObject aButton)
    {
        aButton.GetComponent<Button>().OnPointerClick(new PointerEventData());
        EngineHost.Step();
    }

    // A fresh world with the game's app number, as GameGlobalInit sets it (the ad, self-ad and statistics calls read it).
    static void Fresh()
    {
        World.Fresh();
        // 1002 is the number the expected results are built on: the g1002 app id in the logged
        // URLs, appnum=1002, and product names such as g1002item01.
        DDIap.sInstance.pGlobalAppNum = 1002;
    }

    /// <summary>
    /// Logged sets this before it runs its action, so World.Until predicates inside that action can
    /// already read the growing output; outside Logged it holds the last run's text.
    /// </summary>
    static StringWriter sLog;

    // Runs the action with Debug's output (standard error) kept in sLog, and returns that output.
    static string Logged(Action aAction)
    {
        // Kept so the original standard error comes back in the finally block, even when an
        // assertion throws inside aAction.
        TextWriter error = Console.Error;
        sLog = new StringWriter();
        // TextWriter.Synchronized serializes writes, so output written from more than one thread
        // does not interleave inside the StringWriter.
        Console.SetError(TextWriter.Synchronized(sLog));
        try
        {
            aAction();
        }
        finally
        {
            Console.SetError(error);
        }
        return sLog.ToString();
    }

    /// <summary>
    /// CacheSelfAd writes these bytes as the ad image and SelfAdItem writes their SHA-1 into each
    /// ini item, so the cached file and the listed hash agree.
    /// </summary>
    static readonly byte[] sImage = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };

    // The self-ad cache DDMobileSelfAd reads at its creation: its ini (self_percent 100: self ads go first) and the ad's image.
    static void CacheSelfAd(string aNumId, bool aCached)
    {
        // The image is written before the ini that names it.
        DDFile.writeToSavePath(DDMobileSelfAd.GetJpgFileInSaveDir(aNumId), sImage);
        // count=1 with one item at index 0; aCached is concatenated through bool.ToString, so the
        // ini reads caching=True or caching=False.
        File.WriteAllText(DDFile.getWritablePath("AdV2CachingANDROID.ini"), "self_percent=100\ncount=1\n" + SelfAdItem(0, aNumId, aCached));
    }

    // An ad's section of a self-ad ini, in the order of its index, with the image's sha1.
    static string SelfAdItem(int aIndex, string aNumId, bool aCached)
    {
        // For example, SelfAdItem(0, "1003", true) gives [item_0], sorted_order=1, numid=1003,
        // caching=True, the image's sha1, and an android_url ending in g1003, each on its own
        // line.
        return "[item_" + aIndex + "]\nsorted_order=" + (aIndex + 1) + "\nnumid=" + aNumId + "\ncaching=" + aCached
            + "\nsha1=" + DDSha1.ComputeSha1LowerCase(sImage) + "\nandroid_url=https://play.example/g" + aNumId + "\n";
    }

    // The ad server's ini with these ads, served from the save folder to DDMobileSelfAd (created here) in place of the ad server.
    static void ServeSelfAdIni(params string[] aNumIds)
    {
        // Items are indexed in argument order and all get caching=False; for example ("1004",
        // "1003") gives count=2, with item_0 for 1004 (sorted_order 1) and item_1 for 1003.
        string ini = "self_percent=100\ncount=" + aNumIds.Length + "\n" + string.Concat(aNumIds.Select((id, i) => SelfAdItem(i, id, false)));
        File.WriteAllText(DDFile.getWritablePath("adv2_android_ini.php"), ini);
        typeof(DDMobileSelfAd).GetField("ad_ini_url", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(DDMobileSelfAd.sInstance, "file://" + DDFile.getWritablePath("adv2_android_ini.php"));
    }

    // The saved self-ad cache lists this ad (an ini download has ended).
    static bool SavedSelfAd(string aNumId)
    {
        // File.ReadAllText throws if the cache file does not exist, so callers write it first with
        // CacheSelfAd.
        return File.ReadAllText(DDFile.getWritablePath("AdV2CachingANDROID.ini")).Contains("numid=" + aNumId);
    }

    [Fact]
    public void Ads_BannerRewardAndPageThroughTheMediation_ThenNoAds()
    {
        Fresh();
        DDAd ad = DDAd.sInstance;
        // Both Admob shares are set very high; even so, the page assertion below accepts either
        // Admob's or Audience Network's event.
        Shares("AdmobPage=2000000000\nAdmobVideo=2000000000");
        var results = new List<string>();
        // No rewarded ad is ready yet, since no frame has run.
        Assert.False(ad.RewardAdIsReady());
        ad.BannerAdShow();
        Assert.Single(BannerView.sShown);
        ad.BannerAdDestroy();
        Assert.Empty(BannerView.sShown);

        // The first interstitial of a run is skipped; then one every 40 s, and no show within 1 s of the last.
        EngineHost.Wait(1.5f);
        // This skipped first request still gets true through its callback, as the expected results
        // show.
        ad.PageAdShow(ok => results.Add("first page " + ok));
        EngineHost.Wait(40);
        ad.PageAdShow(ok => results.Add("page " + ok));
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("DDHourGlass"));
        EngineHost.Wait(1.5f);
        ad.RewardAdShow(ok => results.Add("reward " + ok));
        EngineHost.Wait(0.5f);
        Assert.Equal(new[] { "first page True", "page False", "reward True" }, results);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("DDHourGlass"));
        Assert.Contains(Analytics.sCustomEvents, e => e == "Admob Page Shown" || e == "FB Page Shown");
        Assert.Contains("Admob Video Shown", Analytics.sCustomEvents);

        // Audience Network's banner fails to load, then is destroyed before its retry 31 s later.
        var fbBanner = _DDFacebookBannerAd.sInstance;
        ((AudienceNetwork.AdView)typeof(_DDFacebookBannerAd).GetField("mAdView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fbBanner)).AdViewDidFailWithError("no fill");
        // The banner is destroyed right after its failure; the 32 s wait then outlasts the 31 s
        // retry, and no captured log line may contain Exception.
        fbBanner.BannerAdDestroy();
        Assert.DoesNotContain("Exception", Logged(() => EngineHost.Wait(32)));

        // After the no-ads purchase, both requests are refused at once: no banner appears, and the
        // page answers false with no frame run in between.
        ad.SetBuyNoADSuccess(true);
        ad.BannerAdShow();
        ad.PageAdShow(ok => results.Add("no-ads page " + ok));
        Assert.Empty(BannerView.sShown);
        Assert.Equal("no-ads page False", results.Last());
        Assert.True(DDAd.IsNoAd());
    }

    // The networks' shares, as the ad server's answer sets them in a mediation (the game's by default).
    static void Shares(string aIni, DDMobileAd aMediation = null)
    {
        var shares = new DDIni();
        shares.OpenFromString(aIni);
        (aMediation ?? (DDMobileAd)DDInterface.sInstance.ad).UpdateAdPercentWithIni(shares);
    }

    [Fact]
    public void Mediation_ServesUnityAds_OnceTheGameRuns_AndAgainAfterEachShow()
    {
        Fresh();
        DDAd ad = DDAd.sInstance;
        Shares("UnityPage=2000000000\nUnityVideo=2000000000");
        var results = new List<string>();
        // Lets the first 1.5 s pass before the first request, as the other ad tests do.
        EngineHost.Wait(1.5f);
        ad.RewardAdShow(ok => results.Add("reward " + ok));
        EngineHost.Wait(1.5f);
        Assert.Single(results);
        ad.RewardAdShow(ok => results.Add("reward " + ok));
        // 41 s clears the 40 s interval between interstitials, so the page request that follows is
        // served.
        EngineHost.Wait(41);
        ad.PageAdShow(ok => results.Add("page " + ok));
        EngineHost.Wait(0.5f);
        Assert.Equal(new[] { "reward True", "reward True", "page True" }, results);
        Assert.Equal(new[] { "Unity Video Shown", "Unity Video Shown", "Unity Page Shown" }, Analytics.sCustomEvents);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Mediation_PicksAReadyNetworkByItsShare_AndAnswersAfter3SecondsWhenTheNetworkStaysSilent()
    {
        Fresh();
        // A separate mediation, so the game's DDAd keeps its own shares and timers; Shares is
        // given this instance explicitly.
        var mediation = new DDMobileAd();
        Shares("FacebookPage=2000000000", mediation);
        // Of the three ready networks Audience Network has the far larger share.
        var results = new List<bool>();
        mediation.PageAdShow(results.Add);
        EngineHost.Wait(41);
        mediation.PageAdShow(results.Add);
        EngineHost.Wait(0.5f);
        Assert.Equal(new[] { true, false }, results);
        Assert.Contains("FB Page Shown", Analytics.sCustomEvents);

        // The network goes silent (its handler object gone): the mediation answers true itself after 3 s.
        EngineHost.Wait(41);
        UnityEngine.Object.Destroy(GameObject.Find("InterstitialAd_AdHandler"));
        // One frame so that Destroy, which Unity defers to the end of the frame, has taken effect
        // before the next request.
        EngineHost.Step();
        mediation.PageAdShow(results.Add);
        // At 2.5 s there is still no third answer and time is still paused.
        EngineHost.Wait(2.5f);
        Assert.Equal(2, results.Count);
        Assert.Equal(0, Time.timeScale);
        // One more second brings the total to 3.5 s, past the 3 s limit, so the mediation's own
        // true arrives and timeScale is back to 1.
        EngineHost.Wait(1);
        Assert.Equal(new[] { true, false, true }, results);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SelfAd_FromTheCache_DownloadOpensItsPage_WhileTheIniDownloadFailsAndRetries()
    {
        Fresh();
        CacheSelfAd("1003", true);
        bool? result = null;
        // Counts captured log lines that start with OnIniWWWDone, one for each ini download that
        // has ended; it reads sLog, so it works only inside Logged.
        Func<int> failures = () => sLog.ToString().Split('\n').Count(l => l.StartsWith("OnIniWWWDone"));
        string log = Logged(() =>
        {
            DDAd ad = DDAd.sInstance;
            ad.PageAdShow(null);
            World.Until(() => failures() == 1);
            // The retry after the first failure falls within this 10 s wait, and Until then waits
            // for the second failure.
            EngineHost.Wait(10);
            World.Until(() => failures() == 2);
            EngineHost.Wait(31);
            ad.PageAdShow(ok => result = ok);
            World.Until(() => GameObject.Find(Panel) != null);
            EngineHost.Step();
            Tap(GameObject.Find(Panel + "/Download"));
            EngineHost.Step();
        });
        Assert.True(result);
        Assert.Null(GameObject.Find(Panel));
        Assert.Equal(new[] { "https://play.example/g1003" }, Application.OpenedURLs);
        Assert.Contains("Open 1003 URL", Analytics.sCustomEvents);
        // The logged ini request must carry the app id built from pGlobalAppNum 1002.
        Assert.Contains("url=http://www.adserver.example/ads/adv2/adv2_android_ini.php?adv=2&appid=com.welvetia.g1002&", log);
    }

    [Fact]
    public void SelfAd_ReadyOnlyWithACachedImageOfAnotherApp_AndTheTemplateClosesWithItsCallback()
    {
        // Each case is (numid, cached flag, expected ready): an uncached 1003 ad is not ready, a
        // cached ad of the game's own number 1002 is not ready, and a cached 1003 ad is ready.
        foreach (var cache in new[] { Tuple.Create("1003", false, false), Tuple.Create("1002", true, false), Tuple.Create("1003", true, true) })
        {
            Fresh();
            CacheSelfAd(cache.Item1, cache.Item2);
            Assert.Equal(cache.Item3, DDMobileSelfAd.sInstance.RewardAdIsReady());
        }
        // The loop's last case leaves a ready, cached 1003 ad for the show below.
        bool? result = null;
        DDMobileSelfAd.sInstance.RewardAdShow(ok => result = ok);
        World.Until(() => GameObject.Find(Panel) != null);
        EngineHost.Step();
        GameObject close = GameObject.Find(Panel).transform.Find("X").gameObject;
        // The close button starts hidden, and 4 s later the show still has not answered.
        Assert.False(close.activeSelf);
        EngineHost.Wait(4);
        Assert.Null(result);
        // Tapping X answers false, removes the panel and opens no page.
        Tap(close);
        Assert.False(result);
        Assert.False(DDMobileSelfAd.sInstance.RewardAdIsShowing());
        Assert.Null(GameObject.Find(Panel));
        Assert.Empty(Application.OpenedURLs);

        // An ini download ending while an ad is ready: the cached ad of the new list is shown.
        Fresh();
        CacheSelfAd("1003", true);
        // 1004 is listed first but is uncached, so the ad that is shown and opened remains 1003,
        // the only one with caching=True and a cached image.
        ServeSelfAdIni("1004", "1003");
        Assert.True(DDMobileSelfAd.sInstance.RewardAdIsReady());
        World.Until(() => SavedSelfAd("1004"));
        DDMobileSelfAd.sInstance.RewardAdShow();
        World.Until(() => GameObject.Find(Panel) != null);
        EngineHost.Step();
        Tap(GameObject.Find(Panel + "/Download"));
        EngineHost.Step();
        Assert.Equal(new[] { "https://play.example/g1003" }, Application.OpenedURLs);
        // Then a shorter list without a cached ad: not ready.
        ServeSelfAdIni("1005");
        // Every poll also calls CheckNeedRestartDownloadIni(true), so a download of the one-item
        // 1005 list is requested while waiting for it to be saved.
        World.Until(() => { DDMobileSelfAd.sInstance.CheckNeedRestartDownloadIni(true); return SavedSelfAd("1005"); });
        // Only 1005 is listed now, with caching=False, so no ad is ready.
        Assert.False(DDMobileSelfAd.sInstance.RewardAdIsReady());
    }

    [Fact]
    public void Iap_InitNamesDeclinedBuyLinksAndAppNumberCheck()
    {
        World.Fresh();
        DDIap iap = DDIap.sInstance;
        iap.RegComsumable可消耗("item01");
        // The matching number 1002 raises no alert; the 7777 set further down does.
        iap.pGlobalAppNum = 1002;
        Assert.Empty(Alert.sShown);
        var answers = new List<string>();
        iap.Init();
        // A buy before the store has initialised answers at once with the INITING message.
        iap.Buy("item01", (id, error) => answers.Add(id + ": " + error));
        // Two frames are needed, because UnityPurchasing.Initialize calls OnInitialized only on
        // the next frame.
        EngineHost.Step(2);
        Assert.True(iap.HasProductInfo());
        // Product names are g, the app number, then the item id: 1002 and item01 give g1002item01;
        // an unknown id gives "<id> name not found".
        Assert.Equal("g1002item01", iap.GetProductName("item01"));
        Assert.Equal("item02 name not found", iap.GetProductName("item02"));
        // An unregistered id fails at once with Item Not Found.
        iap.Buy("item09", (id, error) => answers.Add(id + ": " + error));
        // Cleared so that the only alert left is the one from the declined buy below.
        Alert.sShown.Clear();
        iap.Buy("item01", (id, error) => answers.Add(id + ": " + error));
        EngineHost.Step(2);
        Assert.Equal(new[] { "item01: Waiting for products info, please try again later. (INITING)", "item09: Item Not Found. (item09)", "item01: PaymentDeclined" }, answers);
        Assert.Equal("PaymentDeclined", Alert.sShown.Single().Message);
        // Each Buy logs Start and then Really Failed, including the two answered before they
        // reached the store.
        Assert.Equal(new[] { "Buy item01 Start", "Buy item01 Really Failed", "Buy item09 Start", "Buy item09 Really Failed", "Buy item01 Start", "Buy item01 Really Failed" }, Analytics.sCustomEvents);

        iap.OpenPrivacyPolity();
        iap.OpenTermsOfUse();
        Assert.Equal(new[] { "http://welvetia.example/privacypolicy.html", "http://welvetia.example/tos.html" }, Application.OpenedURLs);
        // 7777 does not match the app id, so an alert beginning with the pGlobalAppNum warning
        // appears.
        iap.pGlobalAppNum = 7777;
        Assert.StartsWith("需要把 pGlobalAppNum", Alert.sShown.Last().Message);
    }

    [Fact]
    public void Iap_ApprovedPurchases_AndRestoreGivesBackOnlyTheNonConsumable()
    {
        World.Fresh();
        DDIap iap = DDIap.sInstance;
        iap.RegComsumable可消耗("coins");
        iap.RegNonComsumable不可消耗("noads");
        iap.pGlobalAppNum = 1002;
        HashSet<string> bought = null;
        // Registered before Init; once initialised, it reports an empty set, since nothing has
        // been bought yet.
        iap.RegFindBoughtDelay(items => bought = items);
        iap.Init();
        EngineHost.Step(2);
        Assert.Empty(bought);
        var answers = new List<string>();
        // A static flag, so it keeps this value after the test unless something resets it.
        UnityPurchasing.sApprovePurchases = true;
        iap.Buy("coins", (id, error) => answers.Add(id + ": " + error));
        EngineHost.Step(2);
        iap.Buy("noads", (id, error) => answers.Add(id + ": " + error));
        EngineHost.Step(2);
        // An empty error string marks a successful purchase.
        Assert.Equal(new[] { "coins: ", "noads: " }, answers);
        Assert.Contains("Buy noads Really Success", Analytics.sCustomEvents);
        var restored = new List<string>();
        iap.RestoreImmediately(restored.Add);
        EngineHost.Wait(2.5f);
        // The restore has not answered after 2.5 s but has after 3.5 s, and it gives back only the
        // non-consumable.
        Assert.Empty(restored);
        EngineHost.Wait(1);
        Assert.Equal(new[] { "noads" }, restored);
        // Registering again after the purchase reports the bought set right away, with no frame
        // run.
        iap.RegFindBoughtDelay(items => bought = items);
        Assert.Equal(new[] { "noads" }, bought);
    }

    [Fact]
    public void DemoScreen_StartedOnItsOwn_IapAdsAndTogglesFromItsButtons()
    {
        World.FreshGame("Test");
        Game.Tap("OnIapInit");
        // The demo's number 7777 does not match the g1002 app id, so the warning alert appears as
        // soon as IAP starts.
        Assert.Equal("需要把 pGlobalAppNum 修改成com.welvetia.gABCD 的 ABCD 相同。7777, com.welvetia.g1002", Alert.sShown.Last().Message);
        EngineHost.Step();
        Alert.sShown.Clear();
        // The store started with the demo's own items, under its app number.
        Game.Tap("OnShowProductInfo");
        // Each of the four items gives two alerts, its name first (for example
        // g7777item_consumable) and then an empty one.
        Assert.Equal(new[] { "item_consumable", "item_nonconsumable", "item_subscription_auto", "item_subscription_auto_m" }.SelectMany(i => new[] { "g7777" + i, "" }),
            Alert.sShown.Select(a => a.Message));
        Alert.sShown.Clear();
        Game.Tap("OnIapBuy1111");
        EngineHost.Step();
        Assert.Equal("PaymentDeclined 购买item_consumable失败", Alert.sShown.Last().Title + " " + Alert.sShown.Last().Message);

        Alert.sShown.Clear();
        // With TAll off and only TAdmob on, the reward request brings no alert; once TAll is back
        // on, the same button brings one.
        Game.Find("TAll").GetComponent<Toggle>().isOn = false;
        Game.Find("TAdmob").GetComponent<Toggle>().isOn = true;
        EngineHost.Wait(1.5f);
        Game.Tap("RewardAdOnShow");
        EngineHost.Wait(0.5f);
        Assert.Empty(Alert.sShown);
        Game.Find("TAll").GetComponent<Toggle>().isOn = true;
        Game.Tap("RewardAdOnShow");
        EngineHost.Wait(0.5f);
        Assert.Equal("DDAd.sInstance.RewardAdShow 有   收到奖励", Alert.sShown.Single().Message);

        Game.Tap("OnGotoMainScene");
        EngineHost.Step();
        Assert.Equal("main", Game.TopScene.name);
    }

    [Fact]
    public void StartupAndResumeStatistics_SendTheDeviceParametersThroughDDWWW()
    {
        Fresh();
        float kept = 0;
        string log = Logged(() =>
        {
            _DDUploadInfo.UploadStartupEvent();
            _DDUploadInfo.UploadResumeEvent(); // within 5 minutes of the start-up: nothing sent
            World.Until(() => sLog.ToString().Contains("UploadStartup() done"));
            // 301 s passes the 300 s (5 minute) window after start-up, so this resume is sent.
            EngineHost.Wait(301);
            kept = Time.realtimeSinceStartup;
            _DDUploadInfo.UploadResumeEvent();
            World.Until(() => sLog.ToString().Contains("UploadResume() done"));
        });
        // Keeps the log lines that start with UploadS or UploadR and cuts each one from its first
        // http onward, which leaves exactly two sent URLs: start-up, then resume.
        string[] sent = log.Split('\n').Where(l => l.StartsWith("UploadS") || l.StartsWith("UploadR")).Select(l => l.Substring(l.IndexOf("http")).Trim()).ToArray();
        Assert.Equal(2, sent.Length);
        Assert.StartsWith("http://stats.example/ddad/adv2/adv2_android_ini.php?adv=2&appid=com.welvetia.g1002&appname=&appversion=1.0&localtime=", sent[0]);
        Assert.Contains("&platform=android&unityversion=stand-in&screen=", sent[0]);
        Assert.Contains("&appnum=1002&deviceid=" + SystemInfo.deviceUniqueIdentifier + "&cputype=", sent[0]);
        // Only the resume URL carries keepsecond.
        Assert.DoesNotContain("keepsecond", sent[0]);
        Assert.Matches("&twolanguage=[a-z]+$", sent[0]);
        Assert.StartsWith("http://stats.example/ddad/php/resume.php?adv=2&appid=com.welvetia.g1002&", sent[1]);
        Assert.Contains("&deviceid=" + SystemInfo.deviceUniqueIdentifier + "&keepsecond=" + WWW.EscapeURL(kept.ToString()) + "&cputype=", sent[1]);

        // A device five hours behind UTC.
        string zone = Environment.GetEnvironmentVariable("TZ");
        // POSIX Etc zones invert the sign, so Etc/GMT+5 is UTC-5 and the expected offset is -300
        // minutes.
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT+5");
        // Clears the cache so that TimeZoneInfo.Local reads TZ again.
        TimeZoneInfo.ClearCachedData();
        try
        {
            Assert.Contains("&timezone=-300&", _DDUploadInfo.GetUploadUrlParams());
        }
        finally
        {
            // Restores the earlier TZ even when the assert fails; a null value removes the
            // variable again.
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void EventLog_ReachesFacebookAndAnalytics()
    {
        World.FreshGame();
        DDAnalytics.LogEvent("level up");
        // With Analytics disabled, events still reach FB's app events but no longer reach
        // Analytics' custom events.
        Analytics.enabled = false;
        DDAnalytics.LogEvent("quiet");
        Assert.Equal(new[] { "level up", "quiet" }, FB.sAppEvents);
        Assert.Equal(new[] { "level up" }, Analytics.sCustomEvents);
    }
}
