/*
 * Checks when ads show and how long they hold up play, and how the privacy policy is asked for and
 * kept in sync. Most tests boot the main scene and register bare level prefabs through Room. They
 * count frames with Host.Frame until the between-levels overlay stops blocking raycasts, and
 * compare each count with a plain load to see whether an ad was waited for.
 * AndroidAppodealClient.RewardedVideoAvailable is shared static state, so each test that clears it
 * sets it back in a finally block. The privacy tests start the scene with their own prefs folder
 * or policy URL, and the sync test answers from a local PolicyServer thread.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AppodealAds.Unity.Android;
using Belvero.Extensions.Ads.Api;
using Belvero.Extensions.Ads.Impl;
using UnityEngine;
using Xunit;

public class AdsAndPrivacyTests : Fixture
{
    const string Dialog = "/Interface/Privacy/Dialog";

    /// <summary>
    /// An empty component that only hosts the coroutines FramesToEnd starts.
    /// </summary>
    public class Runner : MonoBehaviour { }

    // A web server on 127.0.0.1 that answers each request with the next queued status and page.
    sealed class PolicyServer : IDisposable
    {
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// The test thread queues answers here and the serving thread takes them, one per request,
        /// in order.
        /// </summary>
        readonly BlockingCollection<(int, string)> _pages = new BlockingCollection<(int, string)>();
        public readonly string Url;

        public PolicyServer()
        {
            _listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/";
            // A background thread, so a server still blocked in AcceptTcpClient does not keep the
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Answer(int status, string page) { _pages.Add((status, page)); }

        void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = _listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        stream.ReadTimeout = 5000;
                        string request = "";
                        byte[] buffer = new byte[4096];
                        // Reads only until the blank line that ends the headers, so a request body
                        // is never read. A client that sends nothing fails the read after 5
                        // seconds, and the catch then ends the server.
                        for (int n; !request.Contains("\r\n\r\n") && (n = stream.Read(buffer, 0, buffer.Length)) > 0;) request += Encoding.ASCII.GetString(buffer, 0, n);
                        // With no answer queued within 10 seconds the thread returns, and no later
                        // request is answered.
                        if (!_pages.TryTake(out (int status, string page) answer, 10000)) return;
                        byte[] body = Encoding.UTF8.GetBytes(answer.page);
                        // Each reply gives the reason phrase "X" and the body length, and closes
                        // the connection, so one connection carries one request.
                        stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + answer.status + " X\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                        stream.Write(body);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stopping the listener makes the blocked AcceptTcpClient throw, which ends Serve through
        /// its catch, and later requests find nothing listening.
        /// </summary>
        public void Dispose() { _listener.Stop(); }
    }

    static bool Shows(string path) { return GameObject.Find(path) != null; }

    static void Room(int id)
    {
        // The prefab is named "Level7" for id 7 but registered as "Levels/Level007". It has no
        // door and no help controller.
        GameObject p = Host.Prefab("Level" + id);
        p.AddComponent<LevelController>().id = id;
        Host.RegisterAsset(string.Format("Levels/Level{0:D3}", id), p);
    }

    // The frames until the between-levels overlay lets input through again; the banner hides meanwhile.
    int FramesToLoad(int id = 0)
    {
        if (id > 0) Game.LoadLevel(id);
        Assert.False(Shows("AdBanner"));
        int n = 0;
        // Capped at 300 frames so that a load whose overlay never clears still returns.
        for (; Game.blackHoverBetweenLevelsCanvasGroup.blocksRaycasts && n < 300; n++) Host.Frame();
        Assert.True(Shows("AdBanner"));
        return n;
    }

    [Fact]
    public void LevelsAboveSixWaitForEveryEighthInterstitial()
    {
        Boot();
        Room(6);
        Room(7);
        int plain = FramesToLoad(7);
        for (int i = 0; i < 6; i++) Assert.Equal(plain, FramesToLoad(7));
        Assert.Equal(plain, FramesToLoad(6));
        // Seven loads of level 7 and one of level 6 each take the plain count. The next load of
        // level 7, the eighth of a level above six, waits 16 to 20 frames longer, and the one
        // after it is plain again.
        Assert.InRange(FramesToLoad(7), plain + 16, plain + 20);
        Assert.Equal(plain, FramesToLoad(7));
    }

    void Skip()
    {
        Host.Tap(GameObject.Find("/Interface/Inventory/PauseButton"));
        Wait(0.6f);
        Host.Tap(GameObject.Find("/Interface/PauseDialog/SkipButton"));
    }

    [Fact]
    public void SkipWaitsForTheRewardedVideo()
    {
        Boot();
        Room(1);
        Room(2);
        Room(3);
        int plain = FramesToLoad(1);
        Skip();
        Wait(0.6f);
        Host.Tap(GameObject.Find("/Interface/RewardedDialog/YesButton"));
        // Accepting the rewarded video makes the skip's load take 14 to 20 frames more than the
        // plain load of level 1.
        Assert.InRange(FramesToLoad(), plain + 14, plain + 20);
        AndroidAppodealClient.RewardedVideoAvailable = false;
        try
        {
            Skip();
            Assert.False(Shows("/Interface/RewardedDialog"));
            // With no video available the skip neither asks nor waits: its load takes at most the
            // plain count, and at least two frames fewer.
            Assert.InRange(FramesToLoad(), plain - 2, plain);
        }
        finally
        {
            AndroidAppodealClient.RewardedVideoAvailable = true;
        }
        // Two skips from level 1 leave level 3 playing.
        Assert.Equal(3, Game.GetCurrentLevel().id);
    }

    string HelpTab()
    {
        Host.Tap(GameObject.Find("/Interface/Inventory/HelpButton"));
        Wait(0.6f);
        // Each shown tab adds its name, so two tabs shown at once would give a string such as
        // "AdsNoAds" and fail the equality checks.
        string tab = Shows("/Interface/HelpDialog/Content/TabAds") ? "Ads" : "";
        tab += Shows("/Interface/HelpDialog/Content/TabNoAds") ? "NoAds" : "";
        tab += Shows("/Interface/HelpDialog/Content/TabNoHelp") ? "NoHelp" : "";
        Host.Tap(GameObject.Find("/Interface/HelpDialog/ContinueButton"));
        Wait(0.6f);
        return tab;
    }

    [Fact]
    public void HelpDialogShowsTheTabThatFits()
    {
        // Only level 1 gets a HelpController. Level 2, built by Room, has none, and the test
        // expects that to give the NoHelp tab.
        NewLevel(1).GetComponent<LevelController>().helpController = Host.Prefab("Help").AddComponent<HelpController>();
        Room(2);
        Load(1);
        Assert.Equal("Ads", HelpTab());
        AndroidAppodealClient.RewardedVideoAvailable = false;
        try
        {
            Assert.Equal("NoAds", HelpTab());
        }
        finally
        {
            AndroidAppodealClient.RewardedVideoAvailable = true;
        }
        Load(2);
        Assert.Equal("NoHelp", HelpTab());
    }

    // Frames until the coroutine ends.
    static int FramesToEnd(IEnumerator routine)
    {
        bool done = false;
        IEnumerator Track()
        {
            // Yielding the routine runs it as a nested coroutine, so done is set only after it
            // ends.
            yield return routine;
            done = true;
        }
        new GameObject("Runner").AddComponent<Runner>().StartCoroutine(Track());
        int n = 0;
        // done is checked before each frame, so 0 means the routine ended inside StartCoroutine
        // without waiting a frame. The count stops at 300.
        for (; !done && n < 300; n++) Host.Frame();
        return n;
    }

    [Fact]
    public void AdControllerCountsInterstitialsAndWaitsForTheAdToClose()
    {
        Boot();
        AdController debug = AdController.Create<DebugAdAdapter>();
        for (int i = 1; i < 8; i++) Assert.False(debug.Show(AdType.Interstitial));
        // The debug adapter turns down the first seven interstitial requests and shows the eighth.
        Assert.True(debug.Show(AdType.Interstitial));
        // The test expects the request right after a shown interstitial to end at once, with no
        // frame waited.
        Assert.Equal(0, FramesToEnd(debug.ShowAndWaitForClose(AdType.Interstitial)));
        Assert.True(debug.Show(AdType.RewardedVideo) && debug.Show(AdType.Banner));
        for (int i = 1; i < 8; i++) debug.Show(AdType.Interstitial);
        // After seven more requests this one is shown, and the coroutine ends 75 to 80 frames
        // later.
        Assert.InRange(FramesToEnd(debug.ShowAndWaitForClose(AdType.Interstitial)), 75, 80);
        AndroidAppodealClient.RewardedVideoAvailable = false;
        try
        {
            AdController appodeal = AdController.Create<AppodealAdAdapter>();
            // With no rewarded video from the Appodeal client the wait ends at once, and Show
            // reports false.
            Assert.Equal(0, FramesToEnd(appodeal.ShowAndWaitForClose(AdType.RewardedVideo)));
            Assert.False(appodeal.Show(AdType.RewardedVideo));
        }
        finally
        {
            AndroidAppodealClient.RewardedVideoAvailable = true;
        }
    }

    [Fact]
    public void PrivacyIsAskedUntilAcceptedAndRemembered()
    {
        // A fresh folder for each run, so no earlier acceptance is read. The finally block deletes
        // it.
        string prefs = Path.Combine(Path.GetTempPath(), "privacy-" + Guid.NewGuid());
        try
        {
            Game = MainScene.Start(prefs, "http://127.0.0.1:9/");
            Assert.True(Shows(Dialog) && !Shows("AdBanner"));
            Host.Tap(GameObject.Find(Dialog + "/ReadButton"));
            // The read button opens exactly one URL, which is recorded in Application.OpenedUrls.
            Assert.Single(Application.OpenedUrls);
            // A level started before the policy is accepted loads with no ads.
            Room(7);
            Game.LoadLevel(7);
            Host.Seconds(1.5f);
            // Within 1.5 s the level is current and the overlay no longer blocks input, so no
            // interstitial held the load up.
            Assert.True(Game.GetCurrentLevel().id == 7 && !Game.blackHoverBetweenLevelsCanvasGroup.blocksRaycasts);
            Host.Tap(GameObject.Find(Dialog + "/AcceptButton"));
            Assert.True(!Shows(Dialog) && Shows("AdBanner"));
            // A second start with the same folder finds the acceptance, so the dialog is gone and
            // the banner and main menu show.
            Game = MainScene.Start(prefs, "http://127.0.0.1:9/");
            Assert.True(!Shows(Dialog) && Shows("AdBanner") && Shows("/Interface/MainMenu"));
        }
        finally
        {
            Directory.Delete(prefs, true);
        }
    }

    [Fact]
    public void PrivacySyncAnswersByTheOnlineDate()
    {
        var codes = new List<PrivacySync.ResponseCode>();
        void Expect(PrivacySync.ResponseCode code, Action check)
        {
            int count = codes.Count;
            check();
            // Every 5 ms it steps a frame, for up to 1000 rounds, about 5 seconds, until a code
            // arrives. Exactly one new code, the expected one, must then have come.
            for (int i = 0; i < 1000 && codes.Count == count; i++)
            {
                Thread.Sleep(5);
                Host.Frame();
            }
            Assert.Equal(new[] { code }, codes.GetRange(count, codes.Count - count));
        }
        using (PolicyServer server = new PolicyServer())
        {
            // No prefs folder here. The policy URL points at the local server.
            Game = MainScene.Start(null, server.Url);
            MainScene.Privacy.OnResponse(codes.Add);
            Host.Tap(GameObject.Find(Dialog + "/AcceptButton"));
            Assert.False(Shows(Dialog));
            // There is no Check call here: a request already sent is held by the server until this
            // answer is queued. The newer date on the page gives PrivacyUpdated.
            Expect(PrivacySync.ResponseCode.PrivacyUpdated, () => server.Answer(200, "<p>Last updated: 01.06.2030</p>"));
            Assert.Equal("01.06.2030", PlayerPrefs.GetString("PrivacyPolicy.LocalVersionDate"));
            // The test expects the dialog to show again once the policy has been updated.
            Assert.True(Shows(Dialog));
            Expect(PrivacySync.ResponseCode.PrivacyNotChanged, () =>
            {
                server.Answer(200, "<p>Last updated: 01.06.2030</p>");
                MainScene.Privacy.Check();
            });
            Expect(PrivacySync.ResponseCode.VersionNotFound, () =>
            {
                // A page without a date gives VersionNotFound.
                server.Answer(200, "<p>Updated today</p>");
                MainScene.Privacy.Check();
            });
            Expect(PrivacySync.ResponseCode.NetworkError, () =>
            {
                // An HTTP 500 is reported as a network error, the same code as a failed
                // connection.
                server.Answer(500, "");
                MainScene.Privacy.Check();
            });
            server.Dispose();
            // With the listener stopped the request cannot connect, which also gives NetworkError.
            Expect(PrivacySync.ResponseCode.NetworkError, MainScene.Privacy.Check);
        }
    }
}
