/*
 * Checks UIPop against the built scene. Opening a popup plays a sound, asks for an interstitial
 * and brings it in within 0.3 s, and closing leaves it inactive after 0.2 to 0.25 s. The tests
 * also cover the countdown on popup 2, the half-second tap guard and quitting. The saved sound
 * level is checked by running the example as a child process, so that each saved state is read
 * fresh.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UIPopTests
{
    private readonly UIPop pop;

    public UIPopTests()
    {
        Host.Clear();
        Program.Build();
        pop = Program.Find("UIPop").GetComponent<UIPop>();
    }

    private static float Scale(string path) => Program.Find(path).transform.localScale.x;

    [Fact]
    public void PopupOpensWithSoundAndAdThenClosesToInactive()
    {
        StringWriter output = new StringWriter();
        // Output is captured so the lines printed for the sound and the ad can be checked.
        Console.SetOut(output);
        pop.OpenPopup(4);
        Program.Wait(0.3f);
        Assert.Contains("plays PopupOpen", output.ToString());
        Assert.Contains("interstitial", output.ToString());
        // A tween's last step uses progress 1, so after 0.3 s the values sit exactly on their
        // ends.
        Assert.Equal(0.7f, Program.Find("UIPop/Popup4/BG").GetComponent<Image>().color.a);
        Assert.Equal(1f, Scale("UIPop/Popup4/Inbox"));

        pop.ClosePopup(4);
        Program.Wait(0.2f);
        // The popup is still active at 0.2 s and has gone by 0.25 s.
        Assert.True(Program.Find("UIPop/Popup4").activeSelf);
        Program.Wait(0.05f);
        Assert.False(Program.Find("UIPop/Popup4").activeSelf);
    }

    [Fact]
    public void ContinuePopupStartsTheCountdownOnceOpen()
    {
        pop.OpenPopup(2);
        Program.Wait(0.25f);
        // At 0.25 s the countdown has not started yet, and by 0.35 s its first number is growing.
        Assert.Equal(0f, Scale("UIPop/Popup2/Inbox/Number0"));
        Program.Wait(0.1f);
        Assert.True(Scale("UIPop/Popup2/Inbox/Number0") > 0);
    }

    [Fact]
    public void CountdownGrowsOneNumberASecondUntilKilled()
    {
        // Popup 2 is never opened here. Host resumes coroutines whether their object is active or
        // not, so the countdown still runs.
        pop.ContinueCounter();
        Program.Wait(2.5f);
        // After 2.5 s, Number0 has shrunk back to 0 and Number2 is at full size, which is one
        // number for each second.
        Assert.Equal(0f, Scale("UIPop/Popup2/Inbox/Number0"));
        Assert.Equal(1f, Scale("UIPop/Popup2/Inbox/Number2"));

        pop.KillContinueCounter();
        Program.Wait(1f);
        Assert.Equal(0f, Scale("UIPop/Popup2/Inbox/Number3"));
    }

    [Fact]
    public void ProtectedButtonIgnoresTapsForHalfASecond()
    {
        CWExtension.TreasureChestManager.Instance.ShowTreature();
        const string path = "TreasureChest/TreatureBG/CrazyClickBtn";
        pop.OnceClickProtector(Program.Find(path).GetComponent<Button>());
        // 27 frames is still inside the guard, and after 30 frames (0.5 s) the tap goes through.
        Program.Wait(0.45f);
        Assert.False(Program.Click(path));
        Program.Wait(0.05f);
        Assert.True(Program.Click(path));
    }

    [Fact]
    public void AppQuitQuitsTheApplication()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed afterwards so it does not stay attached to the static event for
        // later tests.
        Application.quitting += onQuit;
        pop.AppQuit();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void SettingsShowTheSavedSoundLevelElseTheDefault()
    {
        // The directory starts empty, so the first run finds no PlayerPrefs.txt and shows the
        // default 0.5.
        string dir = Directory.CreateTempSubdirectory().FullName;
        Assert.Contains("slider 0.5", RunExample(dir));
        File.WriteAllText(Path.Combine(dir, "PlayerPrefs.txt"), "IsSoundSave=0.8\nBestScore=120\n");
        Assert.Contains("slider 0.8", RunExample(dir));
    }

    /// <summary>Entity loads once a process, so each saved state gets an example of its own.</summary>
    private static string RunExample(string dir)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location)
        { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process example = Process.Start(start);
        // Closing the input right after writing lets the child see the end of input. ReadToEnd
        // then returns all of its output.
        example.StandardInput.Write("open 4\nprint UIPop/Popup4/Inbox/SoundSlider\nquit\n");
        example.StandardInput.Close();
        return example.StandardOutput.ReadToEnd();
    }
}
