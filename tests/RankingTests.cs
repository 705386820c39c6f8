/*
 * Checks the brain-point ranking shared through one cloud folder and its server. The first device
 * reaches 250 points, which adds the "Autoportrait" painting to its special packages. A second
 * device clears stage 1, ranks 2, and lists the other player at 250 above itself at 30. The second
 * test stops the rank server for one opening of the ranking, starts a new one on the same port,
 * and expects the next opening to list exactly one row.
 */
using System;
using System.IO;
using Xunit;

public class RankingTests
{
    [Fact]
    public void TheRankingListsPlayersByBrainPointsAcrossDevices()
    {
        var cloud = Path.Combine(Path.GetTempPath(), "puzzle-cloud-" + Guid.NewGuid().ToString("N"));
        using (var p = new Play(cloud))
        {
            // Reaching the third level gives its painting.
            UserData.SetBrainPoint(250, false);
            p.Do("wait 2");
            Assert.Contains("Autoportrait", UserData.GetSpecialPackageBuyList());
        }
        using (var p = new Play(cloud))
        {
            // Clearing stage 1 is what gives this device its 30 points, below the other device's
            // 250.
            p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/1", "wait 2", "down Size1/1", "enter Size1/48", "up", "wait 3");
            Assert.Equal("2", p.Text("Title/BrainRank"));
            p.Do("click ChapterMapClear/Exit", "wait 2", "click StageButtonPanel/Back", "wait 1", "click Chapter/Rank", "wait 2");
            var rows = p.Obj("BrainRank/List/Content").transform;
            Assert.Equal(3, rows.childCount);
            Assert.Equal("250", rows.GetChild(1).Find("point").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("30", rows.GetChild(2).Find("point").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(UserData.GetUserName(), rows.GetChild(2).Find("Name").GetComponent<UnityEngine.UI.Text>().text);
            Assert.NotEqual(UserData.GetUserName(), rows.GetChild(1).Find("Name").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("2", p.Text("BrainRank/MyRank"));
        }
    }

    [Fact]
    public void AFailedRankingRequestLeavesNoHandlerForTheNextOne()
    {
        using (var p = new Play())
        {
            // The rank server is down while the ranking opens once, then back.
            var field = typeof(Game).GetField("rankServer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            ((RankServer)field.GetValue(p.Game)).Dispose();
            // The game's private rankServer field was reached by reflection and its server
            // stopped, so this first opening of the ranking cannot reach it.
            p.Do("click Title/Rank", "wait 2", "click BrainRank/Close", "wait 1");
            // The new server listens on the same port as the stopped one and uses rank-server.json
            // in the cloud folder under this device's data.
            using (new RankServer(p.port, Path.Combine(p.Data, "cloud", "rank-server.json")))
            {
                p.Do("click Title/Rank", "wait 2");
                // One row means the list was filled by the second request alone, with nothing
                // added from the failed one.
                Assert.Equal(1, p.Obj("BrainRank/List/Content").transform.childCount);
            }
        }
    }
}
