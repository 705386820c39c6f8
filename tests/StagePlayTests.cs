/*
 * Plays chapter 1 scenarios: a clear, a failed move, a quick clear followed by a retry, buying a
 * hint, and stepping through hints. Results are read both from the screen and from UserData. One
 * test restarts the game to show that clears, stars and unlocked stages persist.
 */
using UnityEngine.UI;
using Xunit;

public class StagePlayTests
{
    /// <summary>
    /// Leaves the game on stage 1 of chapter 1. The caller owns the returned Play and disposes it
    /// with using.
    /// </summary>
    static Play AtStage1()
    {
        var p = new Play();
        p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/1", "wait 2");
        return p;
    }

    [Fact]
    public void ClearingStage1KeepsTheClearTheStarsAndStage2Open()
    {
        using (var p = AtStage1())
        {
            Assert.Equal("1", p.Text("GameInfo/Moves"));
            Assert.Equal(48, p.Obj("Board/Size1").transform.childCount);
            // Dragging from tile 1 to tile 48 clears the stage in one move, leaving 10 stars and
            // 30 brain points.
            p.Do("down Size1/1", "enter Size1/48", "up", "wait 3");
            Assert.True(p.Shown("GamePlay/ChapterMapClear"));
            Assert.True(UserData.GetColorStageClear(0, 0));
            Assert.True(UserData.GetColorStageLock(1, 2));
            Assert.Equal(10, UserData.GetUserStar());
            Assert.Equal(30, UserData.GetBrainPoint());

            // After a restart the star total is still 10, and the stage buttons show cleared and
            // open sprites, so progress survived.
            p.Restart().Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1");
            Assert.Equal(10, UserData.GetUserStar());
            Assert.Equal("StageCleared", p.Obj("Stages/1").GetComponent<Image>().sprite.name);
            Assert.Equal("StageOpen", p.Obj("Stages/2").GetComponent<Image>().sprite.name);
        }
    }

    [Fact]
    public void TheTimerCountsOnceASecondAfterAQuickClearAndTheBestTimeKeepsTwoDigits()
    {
        using (var p = new Play())
        {
            // Cleared before the timer's one-second start, then retried.
            p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/1", "down Size1/1", "enter Size1/48", "up", "wait 3");
            p.Do("click ChapterMapClear/Retry", "wait 6");
            // Six seconds after the retry the timer reads 00:06, one count per second, even though
            // the earlier clear came before it started.
            Assert.Equal("00:06", p.Text("GameInfo/Timer"));
            p.Do("wait 6", "down Size1/1", "enter Size1/48", "up", "wait 3");
            // ToString("00") pads the best time, so 3 seconds must appear as 00:00:03.
            Assert.Equal("00:00:" + UserData.GetMyTopTimeStage(1, 1).ToString("00"), p.Text("GamePlay/ClearInfo/BestTime"));
        }
    }

    [Fact]
    public void LosingTheTargetColourFailsAndResetsTheBoard()
    {
        using (var p = AtStage1())
        {
            // Dragging the other way, tile 48 onto tile 1, loses the target colour. The stage does
            // not clear, moves return to 1, tile 1 is type 1 again and no clear is recorded.
            p.Do("down Size1/48", "enter Size1/1", "up", "wait 3");
            Assert.False(p.Shown("GamePlay/ChapterMapClear"));
            Assert.Equal("1", p.Text("GameInfo/Moves"));
            Assert.Equal(1, p.Obj("Board/Size1/1").GetComponent<Main_TileType>().tileType);
            Assert.False(UserData.GetColorStageClear(0, 0));
        }
    }
}

public class HintTests
{
    [Fact]
    public void AHintCostsAHundredStarsAndIsRefusedBelowThat()
    {
        using (var p = new Play())
        {
            p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/1", "wait 2");
            p.Do("click GameInfo/Hint", "click HintCheckPanel/Yes", "wait 1");
            Assert.Equal("Insufficient stars", p.Text("Popups/Information/description"));
            Assert.False(p.Obj("Board").GetComponent<GamePlay>().isHintMode);

            // With 150 stars the hint is granted and costs 100, leaving 50.
            UserData.SetUserStar(150, false);
            p.Do("click Information/OK", "wait 1", "click GameInfo/Hint", "click HintCheckPanel/Yes", "wait 1");
            Assert.True(p.Obj("Board").GetComponent<GamePlay>().isHintMode);
            Assert.Equal(50, UserData.GetUserStar());
        }
    }

    [Fact]
    public void HintStepsReplayTheMapsHintsWithoutJudgingAndStepBack()
    {
        using (var p = new Play())
        {
            UserData.SetUserStar(100, false);
            UserData.SetColorStageLock(1, 2);
            p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/2", "wait 2");
            p.Do("click GameInfo/Hint", "click HintCheckPanel/Yes", "wait 1");
            p.Do("click HintSteps/Next", "wait 2", "click HintSteps/Next", "wait 2");
            var tiles = p.Obj("Board/Size1");
            // After two Next steps all 48 tiles are type 2, yet no clear screen appears and moves
            // read 0, so hint steps are not judged.
            for (int i = 0; i < 48; i++) Assert.Equal(2, tiles.transform.GetChild(i).GetComponent<Main_TileType>().tileType);
            Assert.False(p.Shown("GamePlay/ChapterMapClear"));
            Assert.Equal("0", p.Text("GameInfo/Moves"));

            // Previous undoes one step: tile 0 is back to type 1 and moves read 2.
            p.Do("click HintSteps/Previous", "wait 1");
            Assert.Equal(1, tiles.transform.GetChild(0).GetComponent<Main_TileType>().tileType);
            Assert.Equal("2", p.Text("GameInfo/Moves"));
        }
    }
}
