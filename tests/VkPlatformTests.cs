/*
 * Tests that the VK platform manager drives a recording Android bridge, and that it maps JSON both
 * ways. LastCall reads the arguments a test needs back from the single bridge object that setup
 * created. The first test covers the bridge path: parameters are sent, Show is called, and the
 * platform's answer is routed through the registered Unity callback to the manager's event. The
 * other tests cover unsupported platforms, default values and culture-independent parsing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Com.Drasara.DwarfRush.Model.VkPlatform;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class VkPlatformTests : GameTest
{
    private static object[] LastCall(string method)
    {
        // Single throws unless exactly one bridge object exists. Last picks the newest call with
        // that name, so repeated calls read their latest arguments.
        return AndroidJavaObject.created.Single().calls.Last(call => call.Key == method).Value;
    }

    [Fact]
    public void TheBridgeGetsTheConfigsParametersAndShowAndHandsOnThePlatformsAnswer()
    {
        // The parameters reach the bridge as one JSON string, so parsing them back checks what was
        // actually sent.
        VkPlatformBaseParams sent = new VkPlatformBaseParams(JSONNode.Parse((string)LastCall("setBaseParameters")[0]));
        Assert.Equal(10.0, sent.moneyForConnect);
        Assert.Equal(2.5, sent.moneyForShareOnWall);
        Assert.Equal("Come and play the map with me!", sent.messageShareOnWall);
        Assert.Equal(new[] { "101", "102" }, sent.OtherGroups);

        VkPlatformManager.Instance.Show();
        Assert.Empty(LastCall("show"));

        List<VKPlatformAnswer> answers = new List<VKPlatformAnswer>();
        VkPlatformDelegate listener = answers.Add;
        VkPlatformManager.Instance.OnPlatformAnswerCome += listener;
        object[] callback = LastCall("setUnityCallback");
        // The object and method names come from the registered callback, so the answer travels the
        // same route a platform reply would.
        GameObject.Find((string)callback[0]).SendMessage((string)callback[1], "{\"money_recieved\": 25}");
        // Unsubscribing keeps the singleton's event from holding this list into later tests.
        VkPlatformManager.Instance.OnPlatformAnswerCome -= listener;

        Assert.Equal(25.0, answers.Single().moneyRecieved);
    }

    [Fact]
    public void TheEditorHasABridgeThatOnlyLogsAndOtherPlatformsAreUnsupported()
    {
        // Any bridge built for these platforms would raise this count.
        int bridges = AndroidJavaObject.created.Count;
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            foreach (RuntimePlatform platform in new[] { RuntimePlatform.LinuxEditor, RuntimePlatform.LinuxPlayer })
            {
                // The nonpublic constructor builds a fresh manager for each platform instead of
                // reusing the singleton.
                Application.platform = platform;
                ((VkPlatformManager)Activator.CreateInstance(typeof(VkPlatformManager), true)).Show();
            }
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Equal(bridges, AndroidJavaObject.created.Count);
        // RemoveEmptyEntries drops the empty piece after the final newline.
        Assert.Equal(new[] { "Not supported on editor", "Not supported on editor", "Warning: VkPlatform. Sorry, current platform is not supported" },
            log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void MissingKeysReadAsZeroOrEmptyAndTheParametersRoundTrip()
    {
        Assert.Equal(0.0, new VKPlatformAnswer("{}").moneyRecieved);
        VkPlatformBaseParams empty = new VkPlatformBaseParams(JSONNode.Parse("{}"));
        Assert.Equal(0.0, empty.moneyForInvite);
        Assert.Equal("", empty.gameGroupId);
        Assert.Empty(empty.OtherGroups);

        VkPlatformBaseParams groups = new VkPlatformBaseParams(JSONNode.Parse("{\"other_groups\": [\"7\", \"8\"], \"money_invite\": 1.5}"));
        VkPlatformBaseParams again = new VkPlatformBaseParams(JSONNode.Parse(groups.ToJSON().ToString()));
        Assert.Equal(new[] { "7", "8" }, again.OtherGroups);
        Assert.Equal(1.5, again.moneyForInvite);

        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        // With a comma separator, the value 1.5 must still parse from "1.5".
        CultureInfo.CurrentCulture = comma;
        try
        {
            Assert.Equal(1.5, new VkPlatformBaseParams(JSONNode.Parse(groups.ToJSON().ToString())).moneyForInvite);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
