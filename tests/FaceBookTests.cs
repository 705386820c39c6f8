/*
 * Runs two devices in turn on one temporary cloud folder. The first logs in as a given Facebook
 * user, takes its name and its locale's country, and gains 40 brain points. The second, given that
 * user as a friend, logs in, finds them with 40 points in the friends ranking, and is still
 * connected after a relaunch. A cancelled login leaves the button on its login sprite and
 * isFBConnect false.
 */
using System;
using System.IO;
using UnityEngine.UI;
using Xunit;

public class FaceBookTests
{
    /// <summary>
    /// One string, split on '|' into the host commands that open the options and press the Facebook
    /// button.
    /// </summary>
    const string Login = "click Title/Option|wait 1|click OptionPanel/FaceBook|wait 2";

    [Fact]
    public void LoggingInTakesTheProfileFindsFriendsInTheRankingAndLasts()
    {
        var cloud = Path.Combine(Path.GetTempPath(), "puzzle-cloud-" + Guid.NewGuid().ToString("N"));
        using (var friend = new Play(cloud, s => s.FacebookUser = "2000000000000002:Friend One:ko_KR"))
        {
            friend.Do(Login.Split('|'));
            Assert.Equal("Friend One", friend.Text("Title/Name"));
            // KR is the country part of the ko_KR locale given for this user.
            Assert.Equal("KR", UserData.GetUserNation());
            friend.Do("click OptionPanel/Close", "wait 1");
            UserData.SetBrainPoint(40, false);
            // The wait runs frames after the points change, before the first device is closed and
            // the second one starts.
            friend.Do("wait 1");
        }
        using (var p = new Play(cloud, s => s.FacebookFriends = "2000000000000002:Friend One"))
        {
            p.Do(Login.Split('|'));
            Assert.Equal("FBConnected", p.Obj("OptionPanel/FaceBook").GetComponent<Image>().sprite.name);
            p.Do("click OptionPanel/Close", "wait 1", "click Title/Rank", "wait 2", "click BrainRank/Tabs/Friends", "wait 2");
            var row = p.Obj("BrainRank/List/Content").transform.GetChild(0);
            Assert.Equal("Friend One", row.Find("Name").GetComponent<Text>().text);
            Assert.Equal("40", row.Find("point").GetComponent<Text>().text);

            p.Restart().Do("wait 2", "click Title/Option", "wait 1");
            Assert.Equal("FBConnected", p.Obj("OptionPanel/FaceBook").GetComponent<Image>().sprite.name);
            Assert.Equal("1000000000000001", UserData.Instance.FBMyID);
        }
    }

    [Fact]
    public void ACancelledLoginLeavesThePlayerLoggedOut()
    {
        using (var p = new Play(null, s => s.FacebookCancel = true))
        {
            p.Do(Login.Split('|'));
            Assert.Equal("FBLogin", p.Obj("OptionPanel/FaceBook").GetComponent<Image>().sprite.name);
            Assert.False(UserData.Instance.saveData.isFBConnect);
        }
    }
}
