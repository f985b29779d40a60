// Plays the scenes that example/ builds, line by line as a player types them, on the stand-in's frames.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static engine state and console output. Each test's Game.Load runs a frame whose
/// scene load clears the objects, coroutines and invokes. The frame count is never reset, so times
/// are measured from values recorded during the test.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Captures console output once Begin redirects to it, so the printed tick lines can be parsed
    /// by Ticks. For example, a tick printed at 12.50 with a start of 12.00 counts as 0.5.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    float clicked;

    static string[] Do(string line) => Game.Do(line).Split('\n');
    static Transform Find(string name) => GameObject.Find(name).transform;

    // The main scene, just after the first click.
    string[] Begin()
    {
        Game.Load();
        Console.SetOut(output);
        // The main scene is built at the end of this frame, and clicked is read after it.
        Game.Do("start");
        clicked = Time.time;
        return Do("click");
    }

    // The ticks' times, from the click (or the given time) on.
    double[] Ticks(float from) => Regex.Matches(output.ToString(), @"\[(\S+)s\] ♪ tick")
        .Select(m => Math.Round(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) - from, 2)).Where(t => t >= 0).ToArray();

    [Fact]
    public void StartButtonLoadsTheMainScene()
    {
        Assert.Contains("[start]", Game.Load());
        Assert.Contains("クリックで進む", Do("start"));
        // Once the main scene is loaded, the Start object is gone and no frame runs.
        Assert.Equal("the start button is not there", Game.Do("start"));
    }

    [Fact]
    public void ClickHidesTheStoryThenCurtainsCloseAndOpenOnTheButtons()
    {
        // Right after the click, only the status line is visible.
        Assert.StartsWith("curtains", Begin().Single());
        Game.Do("wait 3");
        Assert.InRange(Find("CurtainL").position.x, -1.54f, -1.46f);
        Assert.InRange(Find("CurtainR").position.x, 1.46f, 1.54f);
        Assert.Equal(new[] { "上矢印と下矢印で", "メトロノームを調整しよう！！", "40BPM" }, Do("wait 6")[..3]);
        Assert.NotNull(GameObject.Find("Play"));
        Game.Do("wait 3");
        Assert.True(Find("CurtainL").position.x <= -5 && Find("CurtainR").position.x >= 5);
    }

    [Fact]
    public void MetronomeTicksTheRandomTempoFromTwoToSevenSeconds()
    {
        Begin();
        Game.Do("wait 8");
        // The period is 60 / (rand × 10) seconds, so rand 6 means 60 BPM and a 1 s period.
        double period = 60f / (GameObject.Find("Metoronom").GetComponent<metoronom>().rand * 10);
        var ticks = Ticks(clicked);
        // Expects ticks from 2 s to 7 s after the click. With a 1 s period that is floor(5) + 1 =
        // 6 ticks. The 1e-4 absorbs float error when 5 / period is whole.
        Assert.Equal((int)Math.Floor(5 / period + 1e-4) + 1, ticks.Length);
        // Each tick may come up to just over one frame late, but never early.
        Assert.All(ticks.Select((t, i) => t - 2 - i * period), late => Assert.InRange(late, -1e-4, 0.0101));
    }

    [Fact]
    public void ArrowsMoveTheWeightTenBpmAPressWithin40To230()
    {
        Begin();
        Game.Do("wait 9");
        // At 40 BPM the weight is at y 0, and "up" leaves it at 40 BPM.
        Assert.Contains("40BPM", Do("up"));
        Assert.Equal(0, Find("omori").position.y);
        Assert.Contains("50BPM", Do("down"));
        // The first down gives 50 BPM and these 18 give 230. The next down stays at 230, where y
        // is 19 × -0.15 = -2.85.
        for (int i = 0; i < 18; i++) Game.Do("down");
        Assert.Contains("230BPM", Do("down"));
        Assert.Equal(-2.85f, Find("omori").position.y, 0.001f);
        Assert.Contains("220BPM", Do("up"));
        Assert.Equal(-2.7f, Find("omori").position.y, 0.001f);
    }

    [Fact]
    public void PlaybackTicksTheChosenTempoForFiveSecondsWhileTheNeedleSwings()
    {
        Begin();
        Game.Do("wait 9");
        Game.Do("down");
        Game.Do("down");
        // After two downs the tempo is 60 BPM. Tick times are measured from just before the first
        // play.
        float pressed = Time.time;
        Game.Do("play");
        // The test expects 60 BPM to still show after "up" while playing. It also expects the
        // second play to add no ticks, since the assertion below is exact.
        Assert.Contains("60BPM", Do("up"));
        Game.Do("play");
        var needle = Find("metoro's hari");
        float low = 0, high = 0;
        for (int i = 0; i < 500; i++)
        {
            // Samples the needle every frame for 5 s, mapping angles above 180 to negative ones.
            Game.Do("wait 0.01");
            float z = needle.localEulerAngles.z > 180 ? needle.localEulerAngles.z - 360 : needle.localEulerAngles.z;
            (low, high) = (Math.Min(low, z), Math.Max(high, z));
        }
        Game.Do("wait 0.1");
        // Five ticks one second apart, the first at 0.5 s. The needle must swing to about ±40° and
        // end at exactly 0.
        Assert.Equal(new[] { 0.5, 1.5, 2.5, 3.5, 4.5 }, Ticks(pressed));
        Assert.InRange(low, -41.5f, -38.5f);
        Assert.InRange(high, 38.5f, 41.5f);
        Assert.Equal(0, needle.localEulerAngles.z);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void AnswerShowsTheRightTempoAndWhetherTheWeightMatches(bool right)
    {
        Begin();
        Assert.Equal("the answer button is not there", Game.Do("answer"));
        Game.Do("wait 9");
        int rand = GameObject.Find("Metoronom").GetComponent<metoronom>().rand;
        // The weight starts at 40 BPM, which is rand 4. A right answer uses rand - 4 downs, while
        // a wrong one uses one more: with rand 5, that is 50 BPM against 60 BPM.
        for (int i = right ? 4 : 3; i < rand; i++) Game.Do("down");
        Assert.Contains("正解は。。。", Do("answer"));
        // Skips the first two visible lines.
        Assert.Equal(new[] { $"{rand * 10}BPM", right ? "正解！！" : "不正解！！" }, Do("wait 2")[2..4]);
    }

    [Fact]
    public void AfterTheAnswerOnlyAClickBackToTheTitleDoesAnything()
    {
        Begin();
        Game.Do("wait 9");
        Game.Do("answer");
        Game.Do("wait 2");
        float weight = Find("omori").position.y, result = Time.time;
        Game.Do("down");
        Game.Do("play");
        // The second-to-last line, since the status line comes last.
        Assert.Equal("クリックでタイトルに戻る", Do("wait 2")[^2]);
        Assert.Equal(weight, Find("omori").position.y);
        Assert.Empty(Ticks(result));
        Assert.Contains("[start]", Do("click"));
    }

    [Fact]
    public void KaatenClosesToOneAndAHalfOnTheFirstClickAndStays()
    {
        Game.Load();
        // Added to the title scene after Load. Its Start runs on the next frame.
        var curtain = new GameObject("kaaten").AddComponent<kaaten>().transform;
        curtain.position = new Vector3(-5, 0, 0);
        Game.Do("wait 1");
        Assert.Equal(-5, curtain.position.x);
        Game.Do("click");
        Game.Do("wait 3");
        Assert.InRange(curtain.position.x, -1.5f, -1.47f);
    }

    [Fact]
    public void TestSlidesItsObjectHalfAUnitAFrame()
    {
        Game.Load();
        var slider = new GameObject("test").AddComponent<test>().transform;
        Game.Do("wait 0.1");
        // 0.1 s is 10 frames, and 10 × 0.5 gives 5.
        Assert.Equal(5f, slider.position.x);
    }
}
