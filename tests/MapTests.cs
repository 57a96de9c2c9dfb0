/*
 * Plays the endless map and the campaign levels through the command script. Results are checked
 * through PlayerPrefs keys, object positions and components, the captured console and the requests
 * recorded by Server.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    [Fact]
    public void RunJumpsDiesSavesCheckpointsAndReachesTheEnd()
    {
        Register(1);
        Play("tap Menu.MainGame");
        Assert.True(Shown("TabToPlay"));
        Assert.Equal("QCube", Find("Model").GetComponent<MeshFilter>().mesh.name);
        // Two seconds into the run the player is expected between x 9 and 12, with the camera
        // following on x; a click gives upward velocity 8 and a CubeFlip animation.
        Play("tap Map1Stats.PlayMap1", "wait 2", "click", "wait 0.1");
        Transform player = Find("Player").transform;
        Assert.InRange(player.position.x, 9, 12);
        Assert.Equal(player.position.x, Find("Main Camera").transform.position.x);
        Assert.Equal(8, player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.StartsWith("CubeFlip", Find("Model").GetComponent<Animation>().clip);

        // Score then CP then Water: one coin, lives go from the fresh 4 down to 3, and the player
        // respawns at the x stored in DynamiCP.x.
        Play("pass Score", "pass CP", "wait 1", "touch Water");
        Assert.Equal(new[] { 1, 3 }, new[] { Coin1, PlayerPrefs.GetInt("Map1Life") });
        Assert.Equal(PlayerPrefs.GetFloat("DynamiCP.x"), player.position.x, 0.1);
        Assert.InRange(player.position.x, 9, 13);
        // Passing GCP is expected to store an x still in the 9 to 13 range as StaticCP.x.
        Play("pass GCP");
        Assert.InRange(PlayerPrefs.GetFloat("StaticCP.x"), 9, 13);

        // Reaching the end sets PromoEnd to Yes, which the EndMap promo code in MenuTests
        // requires.
        Play("pass TheEndMap1", "wait 1");
        Assert.Equal("Yes", PlayerPrefs.GetString("PromoEnd"));
        Assert.True(Shown("WaitNextUpdate"));
        Assert.Equal("You have reached the 'end point' ^_^", Text("TEndUp"));
        Assert.Equal(PlayerPrefs.GetFloat("DynamiCP.x"), player.position.x, 0.1);
        Play("tap Map1Stats.GoMenu");
        Assert.Equal("MMenu", Scene);
    }

    [Fact]
    public void LivesRefillToFourFiveSixOrTwelveAndLastCheckpointHolds()
    {
        Register(2);
        Play("tap Menu.MainGame");
        // Item keys stay set across iterations, so the expected refill after dying at one life
        // climbs from 4 to 5 with +1 Life and to 6 once +2 Life is set as well.
        foreach ((string item, int lives) in new[] { ("", 4), ("+1 Life", 5), ("+2 Life", 6) })
        {
            PlayerPrefs.SetInt(item, 1);
            PlayerPrefs.SetInt("Map1Life", 1);
            Play("tap Map1Stats.PlayMap1", "wait 1", "touch Water", "wait 0.1");
            Assert.Equal(lives, PlayerPrefs.GetInt("Map1Life"));
            Assert.True(Shown("TabToPlay"));
            // With no global checkpoint passed, the respawn is expected at x 0.
            Assert.Equal(0, Find("Player").transform.position.x);
        }
        Assert.NotEqual(0, Find("Model").transform.eulerAngles.z);
        // Both life items are still set here; with LifeX2 on as well, the refill is expected to be
        // 12, with LifeX2 shown instead of LifeX1.
        PlayerPrefs.SetString("LifeX2", "Yes");
        PlayerPrefs.SetInt("Map1Life", 1);
        Play("tap Map1Stats.PlayMap1", "wait 1", "pass GCP", "touch Water", "wait 0.1");
        Assert.Equal(12, PlayerPrefs.GetInt("Map1Life"));
        Assert.True(Shown("LifeX2") && !Shown("LifeX1"));
        // Respawn is expected at the GCP passed one second into the run, around x 4 to 6.
        Assert.InRange(Find("Player").transform.position.x, 4, 6);
    }

    [Fact]
    public void DistancesCountToTheNextGlobalCheckpointAndTheEnd()
    {
        Register();
        Play("tap Menu.MainGame");
        // The distances start at 100 and 400; after 21 seconds both are expected 4 to 7 units
        // lower.
        Assert.Equal(new[] { "100", "400" }, new[] { Text("DistansGCP"), Text("DistansEnd") });
        Play("tap Map1Stats.PlayMap1", "wait 21");
        Assert.InRange(int.Parse(Text("DistansGCP")), 93, 96);
        Assert.InRange(int.Parse(Text("DistansEnd")), 293, 296);
    }

    [Fact]
    public void AdsShowAfterEverySixDeathsUnlessNoAds()
    {
        Register();
        // The game's ad messages go to the console, so it is redirected into a buffer and restored
        // in finally because the redirect is process-wide.
        TextWriter console = Console.Out;
        StringWriter shown = new StringWriter();
        try
        {
            Console.SetOut(shown);
            // Five deaths show no interstitial; the sixth shows both a banner and an interstitial
            // and resets the SnowAD counter to 0.
            Play("tap Menu.MainGame", "touch Water", "touch Water", "touch Water", "touch Water", "touch Water");
            Assert.DoesNotContain("interstitial", shown.ToString());
            Play("touch Water", "wait 0.1");
            Assert.Contains("[ad] banner shown", shown.ToString());
            Assert.Contains("[ad] interstitial shown", shown.ToString());
            Assert.Equal(0, PlayerPrefs.GetInt("SnowAD"));

            // With NoAds, six deaths print nothing tagged [ad] and SnowAD reaches 6 without being
            // reset.
            PlayerPrefs.SetString("NoAds", "Yes");
            Play("tap Map1Stats.GoMenu", "tap Menu.MainGame");
            // Emptying the buffer limits the next checks to output from the NoAds round.
            shown.GetStringBuilder().Clear();
            Play("touch Water", "touch Water", "touch Water", "touch Water", "touch Water", "touch Water", "wait 0.1");
            Assert.DoesNotContain("[ad]", shown.ToString());
            Assert.Equal(6, PlayerPrefs.GetInt("SnowAD"));
            Find("Canvas").GetComponent<Map1Stats>().GoMenu();
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void CampaignLevelRunsDiesAndFinishesWithStarsReported()
    {
        Register();
        // This id must appear as id=7 in the winmap request the server records.
        PlayerPrefs.SetInt("IDPlayer", 7);
        using Server server = new Server();
        PlayerPrefs.SetString("NoAds", "Yes");
        // Loading level 0, leaving it and loading it again checks that a reloaded level comes up
        // on its TabToPlay screen.
        Play("tap MapCompany.LoadLevel 0", "tap Map2Stats.PlayMap2", "wait 0.1");
        Find("Canvas").GetComponent<Map2Stats>().GoMenu();
        Play("wait 0.1", "tap MapCompany.LoadLevel 0", "wait 0.1");
        Assert.True(Shown("TabToPlay"));
        // One death on the campaign level takes Map2Life from 4 to 3.
        Play("tap Map2Stats.PlayMap2", "wait 1", "click", "touch Water");
        Assert.Equal(3, PlayerPrefs.GetInt("Map2Life"));
        Assert.Equal(8, Find("Player").GetComponent<Rigidbody2D>().velocity.y);
        Play("wait 1", "pass CP2");
        Assert.InRange(PlayerPrefs.GetFloat("Map2DynamiCP.x"), 4, 6);
        // Finishing with 3 lives gives 2 stars and 15 gold, sets WinMap to 1 and refills lives to
        // 4; u_score2 in the report carries the same 2.
        Play("pass TheEndMap2", "wait 0.1");
        Assert.True(Shown("Finish"));
        Assert.Equal(new[] { "2", "15" }, new[] { Text("TStars"), Text("TCoin1") });
        Assert.Equal(new[] { 2, 15, 1, 4 }, new[] { PlayerPrefs.GetInt("StarMap_0"), Coin1, PlayerPrefs.GetInt("WinMap"), PlayerPrefs.GetInt("Map2Life") });
        Assert.Contains("/winmap.php?id=7&u_score1=0&u_score2=2", server.Requests);
        Play("tap Map2Stats.GoMenu");
        // Level 1 is expected to take clicks once WinMap reached 1.
        Assert.True(Find("Level1").GetComponent<CanvasGroup>().blocksRaycasts);
    }

    [Fact]
    public void CampaignStarsFollowLivesAndPayOnlyWhenBetter()
    {
        Register();
        Play("tap MapCompany.LoadLevel 2", "tap Map2Stats.PlayMap2");
        // Lives at the finish set the stars (1 life gives 1, 3 gives 2, 4 gives 3); coins are
        // running totals, so each better result adds 15 gold and the 3-star run also adds 1
        // diamond.
        foreach ((int lives, int stars, int coin1, int coin2) in new[] { (1, 1, 0, 0), (3, 2, 15, 0), (4, 3, 30, 1) })
        {
            PlayerPrefs.SetInt("Map2Life", lives);
            Play("pass TheEndMap2", "wait 0.1");
            Assert.Equal(new[] { stars, coin1, coin2 }, new[] { PlayerPrefs.GetInt("StarMap_2"), Coin1, PlayerPrefs.GetInt("Coin2") });
            Assert.False(Shown("FinishRepeat"));
        }
        // A fourth finish with no better stars shows FinishRepeat and leaves the stars and gold
        // unchanged.
        Play("pass TheEndMap2", "wait 0.1");
        Assert.True(Shown("FinishRepeat"));
        Assert.EndsWith("re-passed!", Text("TextWin2"));
        Assert.Equal(new[] { 3, 30, 0 }, new[] { PlayerPrefs.GetInt("StarMap_2"), Coin1, PlayerPrefs.GetInt("WinMap") });
    }
}
