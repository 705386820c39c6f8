/*
 * Follows the stage 1 and stage 3 tutorials as tile events happen: a first step and a no-tile
 * prompt on stage 1, a hint after a failed drag on stage 3, and the tutorial gone once each stage
 * is cleared.
 */
using Xunit;

public class TutorialTests
{
    [Fact]
    public void TheStageTutorialFollowsTheTileEvents()
    {
        using (var p = new Play())
        {
            p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/1", "wait 2");
            Assert.True(p.Shown("TutorialStage/Tu01/Step1"));
            p.Do("click Tu01/Step1", "wait 1");
            Assert.True(p.Shown("Tu01/NotTile"));
            p.Do("down Size1/1");
            Assert.False(p.Shown("Tu01/NotTile"));
            p.Do("enter Size1/48", "up", "wait 3");
            Assert.False(p.Shown("GamePlay/TutorialStage"));

            UserData.SetColorStageLock(1, 3);
            p.Do("click ChapterMapClear/Exit", "wait 1", "click Stages/3", "wait 2");
            // Dragging tile 4 onto tile 2 leaves the stage uncleared and shows the Tu03 hint. The
            // reverse drag then clears it.
            p.Do("down Size2/4", "enter Size2/2", "up", "wait 3");
            Assert.True(p.Shown("TutorialStage/Tu03/Hint"));
            p.Do("down Size2/2", "enter Size2/4", "up", "wait 3");
            Assert.True(p.Shown("GamePlay/ChapterMapClear"));
            Assert.False(p.Shown("GamePlay/TutorialStage"));
        }
    }
}
