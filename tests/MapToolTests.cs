/*
 * Tests the user map editor. PaintAndClear fills the 48-tile Size1 board, tiles 1 to 24 with
 * colour 1 and 25 to 48 with colour 2, and test plays it with one drag from tile 1 to tile 48. The
 * first test uploads that map, finds it in the bucket folder and the list, and checks that a
 * second map gets hints from its own play only. The second test checks that test play is refused
 * for a one-colour board and, after the target is changed, for a missing target colour, with play
 * mode left off.
 */
using System.IO;
using System.Linq;
using Xunit;

public class MapToolTests
{
    /// <summary>
    /// Clicks the palette colour once, then enters every tile from 'from' through 'to' inclusive,
    /// numbered from 1 as in the board's object names, so Paint(p, 2, 25, 48) paints the last 24
    /// tiles.
    /// </summary>
    static void Paint(Play p, int color, int from, int to)
    {
        p.Do("click MapCreate/Palette/Color" + color);
        for (int i = from; i <= to; i++) p.Do("enter Tool/Board/Size1/" + i);
    }

    static void PaintAndClear(Play p)
    {
        p.Do("click UserMapEditor/Create", "wait 1");
        Paint(p, 1, 1, 24);
        Paint(p, 2, 25, 48);
        p.Do("click MapCreate/Play", "down Tool/Board/Size1/1", "enter Tool/Board/Size1/48", "up", "wait 3");
    }

    [Fact]
    public void APaintedMapIsTestedThenUploadedAndListed()
    {
        using (var p = new Play())
        {
            p.Do("click Title/Editor", "wait 1");
            PaintAndClear(p);
            Assert.True(p.Shown("MapCreate/Upload_Panel"));
            // Object names count from 1 and hints from 0, so the drag from tile 1 to tile 48 is
            // stored as 0 to 47.
            Assert.Equal(new ushort[] { 0 }, MapDataManager.Instance.tempStartPointHint.ToArray());
            Assert.Equal(new ushort[] { 47 }, MapDataManager.Instance.tempEndPointHint.ToArray());

            p.Do("click Upload_Panel/InputField Halves", "click Upload_Panel/Upload", "wait 2");
            Assert.True(p.Shown("MapCreate/UploadCheck_Panel"));
            Assert.Equal(1, UserData.GetMyMapCount());
            var bucket = Directory.GetFiles(Amazon.AwsStore.BucketPath("maps"));
            Assert.Single(bucket);
            // The map name entered as Halves appears upper-cased, as the file's prefix here and as
            // the list row's name below.
            Assert.StartsWith("HALVES-", Path.GetFileName(bucket[0]));

            p.Do("click UploadCheck_Panel/OK", "wait 1", "click UserMapEditor/List", "wait 1");
            Assert.Equal("HALVES", p.Text("EditorMapPanel/List/Content/MapRow(Clone)/Name"));
            Assert.Equal("1", p.Text("UserMapEditor/MapCount"));

            // A second map's hints are the moves of its own test play only.
            p.Do("click EditorMapPanel/Back", "wait 1");
            PaintAndClear(p);
            // A start-hint list holding only 0 means the first map's moves were not kept in the
            // temporary hints.
            Assert.Equal(new ushort[] { 0 }, MapDataManager.Instance.tempStartPointHint.ToArray());
        }
    }

    [Fact]
    public void TestPlayIsRefusedWithoutTheTargetColourOrASecondColour()
    {
        using (var p = new Play())
        {
            p.Do("click Title/Editor", "wait 1", "click UserMapEditor/Create", "wait 1");
            Paint(p, 1, 1, 48);
            p.Do("click MapCreate/Play", "wait 1");
            Assert.Equal("Must have at least two colors", p.Text("Popups/Information/description"));
            p.Do("click Information/OK", "wait 1", "click Edit/Target", "click MapCreate/Play", "wait 1");
            Assert.Equal("Target color doesn't exist\nPlease change target", p.Text("Popups/Information/description"));
            Assert.False(p.Obj("MapCreate/Tool").GetComponent<User_MapToolManager>().isMapPlay);
        }
    }
}
