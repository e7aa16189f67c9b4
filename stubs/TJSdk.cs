// Stand-in for the TJ ad, billing and app SDK (TJAds, TJIap, TJApp, TJCfg, TJSDKBase, TJ.DevKit, TJ.DM, TomatoJoy.TJAndroid), not rebuilt: no ad is ever available and nothing is ever paid, unless a test sets TJAds.testGrant or TJIap.testPaid.
using System;
using System.Collections.Generic;
using UnityEngine;
using Events = TJ.DevKit.EventType;

public class TJCallbacks
{
    readonly Dictionary<string, Delegate> callbacks = new Dictionary<string, Delegate>();

    public void Add(TJ.DevKit.EventType type, Action callback)
    {
        Keep(type.ToString(), callback);
    }

    public void Add(TJ.DevKit.EventType type, Action<List<TJIap.Param>> callback)
    {
        Keep(type.ToString(), callback);
    }

    internal bool Has(Events type)
    {
        return callbacks.ContainsKey(type.ToString());
    }

    internal void Raise(Events type)
    {
        callbacks.TryGetValue(type.ToString(), out Delegate callback);
        (callback as Action)?.Invoke();
    }

    internal void Raise(Events type, List<TJIap.Param> list)
    {
        callbacks.TryGetValue(type.ToString(), out Delegate callback);
        (callback as Action<List<TJIap.Param>>)?.Invoke(list);
    }

    void Keep(string name, Delegate callback)
    {
        callbacks.TryGetValue(name, out Delegate old);
        callbacks[name] = Delegate.Combine(old, callback);
    }
}

public static class TJAds
{
    public static bool testGrant;

    public enum Place { BANNER_DL, OTHERS }

    public class Param
    {
        public Place place;
        public TJCallbacks cbi = new TJCallbacks();
        public bool extraAd = true;
    }

    public static void ShowBanner(Param param)
    {
    }

    public static void RemoveBanner(Param param)
    {
    }

    public static void ShowNormal(Param param)
    {
        param.cbi.Raise(Events.没有广告);
    }

    public static void ShowReward(Param param)
    {
        if (testGrant)
            param.cbi.Raise(Events.发放奖励);
        else if (param.cbi.Has(Events.没有广告))
            param.cbi.Raise(Events.没有广告);
        else
            param.cbi.Raise(Events.不发奖励);
    }
}

public static class TJIap
{
    public static bool testPaid;

    public class Param
    {
        public TJ.DM.Product product;
        public TJCallbacks cbi = new TJCallbacks();
    }

    public static void Purchase(Param param)
    {
        param.cbi.Raise(testPaid ? Events.发放奖励 : Events.不发奖励);
    }

    public static void QueryAll(Param param)
    {
        param.cbi.Raise(Events.结束, new List<Param>());
    }

    public static void Consume(Param param)
    {
    }
}

public static class TJApp
{
    public static string channel = "";

    public static void Quit()
    {
        Application.Quit();
    }
}

public static class TJCfg
{
    public static bool adOpen = false;
}

public class TJSDKBase
{
    public static readonly TJSDKBase Instance = new TJSDKBase();

    public string sharePath = "";

    public void Setup()
    {
    }

    public void ShowToast(string text)
    {
        Debug.Log("Toast: " + text);
    }

    public void Share(string title, string text, string imagePath, string link)
    {
        Debug.Log("Share: " + title + " | " + text + " | " + imagePath + " | " + link);
    }

    public void Share(string title, string text, string imagePath, string link, Action onSuccess, Action onFail)
    {
        Share(title, text, imagePath, link);
    }
}

namespace TJ.DevKit
{
    public enum EventType { 发放奖励, 不发奖励, 没有广告, 曝光, 关闭, 结束 }

    public static class TJDK
    {
        public static GameObject GO;
    }
}

namespace TJ.DM
{
    public class Product
    {
        public static readonly Product _test = new Product("test");
        public static readonly Product _解锁第二关 = new Product("解锁第二关");
        public static readonly Product _解锁第三关 = new Product("解锁第三关");
        public static readonly Product _10次复活 = new Product("10次复活");
        public static readonly Product _无限复活 = new Product("无限复活");

        public readonly string name;

        Product(string name)
        {
            this.name = name;
        }
    }
}

namespace TomatoJoy.TJAndroid.TJMiniAd
{
    public class TJDataItem
    {
    }

    public class TJMain
    {
    }
}
