/*
 * Drives scene 0 through Scenes from an empty prefs file. The tests check that the policy dialog
 * appears on first launch, that declining toggles the cancel dialog and that accepting saves
 * PolicyPass and starts level 1. They also check that a saved pass skips the dialog and that,
 * without the overlay camera, no level loads.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The policy screen (scene 0) as the start builds it, each test with no saved prefs.
public class PolicyTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with no saved prefs;
    /// File.Delete does nothing when the file is absent.
    /// </summary>
    public PolicyTests() => File.Delete("PlayerPrefs.txt");

    static void Launch(bool overlay = true)
    {
        // The instance is static, so this is cleared to keep a camera from an earlier test from
        // leaking into a launch without one.
        MovieClipOverlayCameraBehaviour.instance = null;
        Scenes.overlay = overlay;
        Scenes.Load(0);
        // One frame runs Start on the new scripts.
        Scenes.Step("");
        // This is restored so that loads in later tests get the camera again.
        Scenes.overlay = true;
    }

    static bool Visible(string clip) => Scenes.Clip(clip).visible;

    [Fact]
    public void FirstLaunchShowsThePolicyDialogCentred()
    {
        Launch();
        var (dialog, cancel) = (Scenes.Clip("policyDialog"), Scenes.Clip("cancelDialog"));
        // 640 and 360 are half of Screen's 1280 by 720.
        Assert.Equal((true, 640f, 360f), (dialog.visible, dialog.x, dialog.y));
        Assert.Equal((false, 640f, 360f), (cancel.visible, cancel.x, cancel.y));
        Assert.False(Visible("nowLoading"));
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(File.Exists("PlayerPrefs.txt"));
    }

    [Fact]
    public void DeclineShowsAndHidesTheCancelDialog()
    {
        Launch();
        Scenes.Step("click noBtn");
        Assert.True(Visible("cancelDialog"));
        Scenes.Step("click cancelDialog");
        Assert.False(Visible("cancelDialog"));
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("PolicyPass"), Application.loadedLevel));
    }

    [Fact]
    public void AcceptSavesConsentAndPlays()
    {
        Launch();
        Scenes.Step("click okBtn");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("PolicyPass"), Application.loadedLevel));
        Assert.Equal((false, false, true), (Visible("policyDialog"), Visible("cancelDialog"), Visible("nowLoading")));
        Assert.Null(GameObject.Find("Policy"));
        // After level 1 loads, a landing, a tap and one more frame should give a jump velocity of
        // 10.
        Scenes.Step("land Floor");
        Scenes.Step("tap");
        Scenes.Step("");
        Assert.Equal(10, GameObject.Find("Char").GetComponent<Rigidbody>().velocity.y);
    }

    [Fact]
    public void LaterLaunchSkipsTheDialog()
    {
        PlayerPrefs.SetInt("PolicyPass", 1);
        Launch();
        Assert.Equal((false, true), (Visible("policyDialog"), Visible("nowLoading")));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void WithoutTheOverlayCameraNothingLoads()
    {
        PlayerPrefs.SetInt("PolicyPass", 1);
        Launch(overlay: false);
        Assert.Equal(0, Application.loadedLevel);
    }
}
