/*
 * Follows the screens of a fresh launch: title music and a title showing 0 stars, then Start
 * leading to the chapter screen in the MainChapter state, and Right moving to chapter 2. Escape
 * then goes back, after a 3-second wait, to a title whose Start button is fully opaque, in the
 * MainTitle state.
 */
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchShowsTheTitleThenTheChaptersAndBack()
    {
        using (var p = new Play())
        {
            Assert.Contains("[music] TitleBGM", p.Out.ToString());
            Assert.True(p.Shown("Title/Start"));
            Assert.Equal("0", p.Text("Title/Star"));

            p.Do("click Title/Start", "wait 2");
            Assert.False(p.Shown("Title"));
            Assert.True(p.Shown("Chapter/ScrollView/Viewport/Content/Chapter1/Panel/Open"));
            Assert.Equal(MainState.State.MainChapter, MainState.Instance.state);

            p.Do("click Chapter/Right", "wait 1");
            Assert.True(p.Shown("Chapter2/Cover"));
            Assert.Equal(2, UserData.Instance.nowChater);

            p.Do("key Escape", "wait 3");
            Assert.True(p.Shown("Title"));
            Assert.Equal(1f, p.Obj("Title/Start").GetComponent<UnityEngine.UI.Image>().color.a);
            Assert.Equal(MainState.State.MainTitle, MainState.Instance.state);
        }
    }
}
