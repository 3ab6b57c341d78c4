/*
 * Checks what sits beside play: studio link buttons, the licence request and package check made at
 * launch, player input on scene 1, the cube's material switch, and how the dictionary treats
 * malformed entries. Each test begins with Game.Start or World.Reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BesideTests
{
    [Fact]
    public void DeveloperButtonsOpenTheStudiosPages()
    {
        Game.Start();
        // Each button prints one line while the console is redirected, so the trimmed output
        // splits into exactly four entries in the order the buttons were sent.
        string output = Game.Output("send GameManager Homepage", "send GameManager TwitterBtn", "send GameManager FacebookBtn", "send GameManager InstaBtn");
        Assert.Equal(new[] { "Open URL: http://studio.example/home", "Open URL: https://twitter.com/examplestudio",
            "Open URL: https://www.facebook.com/examplestudio", "Open URL: https://instagram.com/examplestudio" },
            output.Trim().Split('\n').Select(l => l.Trim()));
    }

    [Fact]
    public void LicenceRequestAtStartSendsTheSettingsKeyAndIsRefused()
    {
        // Set before launch because the launch's licence request reads it; the finally restores
        // the shared settings for the tests that follow.
        AndroidNativeSettings.Instance.base64EncodedPublicKey = "PUBLIC";
        try
        {
            Assert.Contains("Licence request with key \"PUBLIC\": NOT_LICENSED", Game.Output(() => Game.Start()));
        }
        finally { AndroidNativeSettings.Instance.base64EncodedPublicKey = ""; }
    }

    [Fact]
    public void PackageCheckReadsTheInstalledPackage()
    {
        // Cleared first so that a true value afterwards can only have come from the launch.
        csGajja.isGajja = false;
        Game.Start();
        Assert.Equal(1, csGajja.currentCode);
        Assert.True(csGajja.isGajja);
    }

    [Fact]
    public void PlayerAxesAndShiftDriveTheAnimatorAndVelocity()
    {
        Game.Start();
        // The wait lets scene 1 load its Player, and axes (1, 1) then give velocity (0.4, 0, 1).
        // Vectors are compared as printed text, so float noise below the printed precision is
        // ignored.
        Game.Run("scene 1", "wait 0.1", "axis 1 1");
        Player player = Object.FindObjectOfType<Player>();
        Assert.Equal(new Vector3(0.4f, 0f, 1f).ToString(), player.rbody.velocity.ToString());
        Assert.Equal(1f, player.anim.parameters["inputH"]);
        Game.Run("hold leftshift");
        // Holding shift triples both parts, 0.4 to 1.2 and 1 to 3, and sets run.
        Assert.Equal(new Vector3(1.2f, 0f, 3f).ToString(), player.rbody.velocity.ToString());
        Assert.Equal(true, player.anim.parameters["run"]);
        // Backward input gives only (0, 0, -1) even with shift still held: no sideways part and no
        // speed-up.
        Game.Run("axis 1 -1");
        Assert.Equal(new Vector3(0f, 0f, -1f).ToString(), player.rbody.velocity.ToString());
        Game.Run("key 1");
        Assert.Equal("idle", player.anim.state);
    }

    [Fact]
    public void MaterialChangeTakesItsIndexAtStartThenCustomOrUnlit()
    {
        Game.Start();
        Game.Run("scene 1", "wait 0.1");
        Renderer cube = GameObject.Find("Cube").GetComponent<Renderer>();
        Assert.Equal("unlit", cube.material.name);
        Game.Run("send Cube custom");
        Assert.Equal("custom", cube.material.name);
        Game.Run("send Cube unlit");
        Assert.Equal("unlit", cube.material.name);
    }

    [Fact]
    public void LinguistWarnsAboutBadEntriesAndLoadsTheRest()
    {
        World.Reset();
        // The text mixes a comment node, an unknown tag, a repeated ENGLISH, a FRENCH child, a
        // second BUY entry, and an entry with only Korean.
        Resources.Register("Text/StringDictionary", new TextAsset("<DICTIONARY><!-- c --><NOPE><ENGLISH>x</ENGLISH></NOPE>" +
            "<BUY><ENGLISH>Buy</ENGLISH><FRENCH>Acheter</FRENCH><ENGLISH>Again</ENGLISH><KOREAN>구매</KOREAN></BUY>" +
            "<BUY><ENGLISH>Twice</ENGLISH></BUY><SFX><KOREAN>효과음</KOREAN></SFX></DICTIONARY>"));
        new GameObject("Data").AddComponent<Linguist>();
        string output = Game.Output(World.WakeAll);
        Assert.Equal(4, output.Split("Warning:").Length - 1);
        Assert.Contains("NOPE", output);
        // The first English text wins over the later Again and the second entry's Twice.
        Assert.Equal("Buy", Linguist.Inst.GetString(StringUID.BUY));
        Linguist.Inst.SetLanguage(LanguageUID.KOREAN);
        Assert.Equal("구매", Linguist.Inst.GetString(StringUID.BUY));
        Assert.Equal("효과음", Linguist.Inst.GetString(StringUID.SFX));
    }
}
