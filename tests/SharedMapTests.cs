/*
 * Exercises user-made maps shared through a cloud folder. Each Play opened on the same folder acts
 * as a separate device. One session builds, test-plays and uploads a map, and later sessions list,
 * play, like or randomly pick it, with counts read back in yet another session. Each test gets a
 * fresh folder, so uploads don't mix, and deletes it at the end.
 */
using System;
using System.IO;
using Xunit;

public class SharedMapTests
{
    /// <summary>
    /// A new GUID in the name gives every call its own folder, so repeated or parallel runs never
    /// see each other's maps.
    /// </summary>
    static string NewCloud() { return Path.Combine(Path.GetTempPath(), "puzzle-cloud-" + Guid.NewGuid().ToString("N")); }

    /// <summary>A player on one device paints, tests and uploads a two-colour map.</summary>
    static void Upload(string cloud, string name)
    {
        // The session is disposed before returning, so anything a later Play sees came through the
        // cloud folder. The two-tile map is cleared in one drag before the upload panel is used.
        using (var p = new Play(cloud))
        {
            p.Do("click Title/Editor", "wait 1", "click UserMapEditor/Create", "wait 1", "click MapCreate/Palette/Color1", "enter Tool/Board/Size1/1", "click MapCreate/Palette/Color2", "enter Tool/Board/Size1/2");
            p.Do("click MapCreate/Play", "down Tool/Board/Size1/1", "enter Tool/Board/Size1/2", "up", "wait 3");
            p.Do("click Upload_Panel/InputField " + name, "click Upload_Panel/Upload", "wait 2", "click UploadCheck_Panel/OK", "wait 1");
        }
    }

    [Fact]
    public void AnotherDeviceListsDownloadsPlaysAndLikesAnUploadedMap()
    {
        var cloud = NewCloud();
        Upload(cloud, "first map");
        using (var p = new Play(cloud))
        {
            p.Do("click Title/Editor", "wait 1", "click UserMapEditor/List", "wait 1", "click EditorMapPanel/List/Content/MapRow(Clone)", "wait 1");
            Assert.Equal("#EB5757FF", p.Obj("EditorMapPanel/MapPanel/Size1/1").GetComponent<UnityEngine.UI.Image>().color.ToString());
            p.Do("click EditorMapPanel/Play", "wait 2");
            Assert.Equal("FIRST MAP", p.Text("GameInfo/MapInfo/MapName"));
            Assert.Equal("1", p.Text("EditorMapPanel/PlayCount"));
            // The trophy is clicked twice, yet the count stays 1, so a second click in the same
            // session does not add another like.
            p.Do("down Size1/1", "enter Size1/2", "up", "wait 3", "click EditorMapClear/Trophy", "click EditorMapClear/Trophy", "wait 1");
            Assert.Equal("1", p.Text("EditorMapPanel/TrophyCount"));
        }
        using (var p = new Play(cloud))
        {
            // A third session, sorted by likes, still reads one play and one trophy, so both
            // counts were stored with the map and not in the earlier session.
            p.Do("click Title/Editor", "wait 1", "click UserMapEditor/List", "wait 1", "click Sorting_Button/Likes", "wait 1", "click EditorMapPanel/List/Content/MapRow(Clone)", "wait 1");
            Assert.Equal("1", p.Text("EditorMapPanel/PlayCount"));
            Assert.Equal("1", p.Text("EditorMapPanel/TrophyCount"));
        }
        Directory.Delete(cloud, true);
    }

    [Fact]
    public void ScrollingToTheEndOfTheListLoadsTheNextPage()
    {
        using (var p = new Play())
        {
            p.Do("click Title/Editor", "wait 1", "click UserMapEditor/Create", "wait 1", "click MapCreate/Palette/Color1", "enter Tool/Board/Size1/1", "click MapCreate/Palette/Color2", "enter Tool/Board/Size1/2");
            p.Do("click MapCreate/Play", "down Tool/Board/Size1/1", "enter Tool/Board/Size1/2", "up", "wait 3");
            p.Obj("MapCreate/Tool/Board").GetComponent<User_MapToolGamePlay>().AutoMapUpLoad(21);
            p.Do("wait 25", "click Upload_Panel/Close", "click MapCreate/Back", "wait 1", "click UserMapEditor/List", "wait 1");
            var list = p.Obj("EditorMapPanel/List/Content");
            // The list holds 21 rows before scrolling. Pressing the 21st row and releasing at
            // ScrollEnd loads one more row, giving 22, and the added row at index 21 carries a map
            // id.
            Assert.Equal(21, list.transform.childCount);
            p.Do("down EditorMapPanel/List/Content/MapRow(Clone)[20]", "up EditorMapPanel/List/ScrollEnd", "wait 1");
            Assert.Equal(22, list.transform.childCount);
            // The ?? "" turns a null id into an empty string, so a missing id fails the same way
            // as an empty one.
            Assert.NotEqual("", list.transform.GetChild(21).GetComponent<MapDataInfo>().mapId ?? "");
        }
    }

    [Fact]
    public void ARandomMapClearedInFewerMovesLowersItsClearCount()
    {
        var cloud = NewCloud();
        using (var p = new Play(cloud))
        {
            // Colour 2 split by colour 3: tested in 3 moves, cleared in 2 by joining the 2s first.
            p.Do("click Title/Editor", "wait 1", "click UserMapEditor/Create", "wait 1", "click MapCreate/Palette/Color1", "enter Tool/Board/Size1/1", "click MapCreate/Palette/Color2", "enter Tool/Board/Size1/2", "enter Tool/Board/Size1/4", "click MapCreate/Palette/Color3", "enter Tool/Board/Size1/3", "click MapCreate/Play");
            foreach (var tile in new[] { 2, 3, 4 }) p.Do("down Tool/Board/Size1/1", "enter Tool/Board/Size1/" + tile, "up", "wait 1");
            p.Do("wait 2", "click Upload_Panel/InputField split", "click Upload_Panel/Upload", "wait 2", "click UploadCheck_Panel/OK", "wait 1");
        }
        using (var p = new Play(cloud))
        {
            p.Do("click Title/Editor", "wait 1", "click UserMapEditor/List", "wait 1", "click EditorMapPanel/Back", "wait 1", "click UserMapEditor/Random", "wait 2");
            // The test play took 3 moves, so the random map arrives with a clear count of 3.
            // Joining the two 2-tiles first (2 onto 3, then 1 onto 2) clears it in 2 moves, and
            // the count drops to 2.
            Assert.Equal(3, MapDataManager.Instance.aws_ClearCount);
            p.Do("down Size1/2", "enter Size1/3", "up", "wait 1", "down Size1/1", "enter Size1/2", "up", "wait 3");
            Assert.Equal(2, MapDataManager.Instance.aws_ClearCount);
            p.Do("click EditorMapClear/Exit", "wait 2", "click UserMapEditor/List", "wait 1", "click EditorMapPanel/List/Content/MapRow(Clone)", "wait 1");
            // Reopening the map from the list still reads 2, so the lower count was kept.
            Assert.Equal(2, MapDataManager.Instance.aws_ClearCount);
        }
        Directory.Delete(cloud, true);
    }
}
