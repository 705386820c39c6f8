/*
 * Round-trips a map through its text file. One MapDataManager, pointed at a fresh temporary
 * folder, saves a 48-tile map as Saved.txt, and a second one parses that text with Dev_MapLoad.
 * The test then checks that the load-end event fired and that the name, a tile and the end hints
 * came back.
 */
using System.IO;
using Xunit;

public class MapFileTests
{
    [Fact]
    public void ASavedMapLoadsBackWithItsTilesAndHints()
    {
        var dir = Path.Combine(Path.GetTempPath(), "puzzle-map-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var maps = new MapDataManager { mapDirectory = dir };
        maps.mapData = new MapDataManager.MapData
        {
            sizeType = 1, clearCount = 2, targetColorType = 3, mapName = "Saved", colorPackage = "Basic",
            tileData = new sbyte[48], startPointHint = new ushort[] { 1, 2 }, endPointHint = new ushort[] { 40, 47 }
        };
        // Tile 5 is given a non-zero value so the load can be checked against something other than
        // the default 0.
        maps.mapData.tileData[5] = 3;
        maps.MapSave("Saved");

        bool loaded = false;
        MapDataManager.Dev_MapLoadEnd done = () => loaded = true;
        MapDataManager.dev_MapLoadEnd += done;
        var reader = new MapDataManager();
        reader.Dev_MapLoad(File.ReadAllText(Path.Combine(dir, "Saved.txt")));
        MapDataManager.dev_MapLoadEnd -= done;

        Assert.True(loaded);
        Assert.Equal("Saved", reader.mapData.mapName);
        Assert.Equal(3, reader.mapData.tileData[5]);
        Assert.Equal(new ushort[] { 40, 47 }, reader.mapData.endPointHint);
        Directory.Delete(dir, true);
    }
}
