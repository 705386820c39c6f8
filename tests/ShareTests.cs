/*
 * Clears stage 1 of chapter 1 and then shares the result, checking that the picture is written to
 * ShareImage.png in the player's data folder and that the game returns to the clear screen. On
 * Android, sharing also starts an activity whose intent carries that file. On another platform,
 * only the file and the return are checked.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ShareTests
{
    [Fact]
    public void SharingAClearSavesThePictureOpensTheChooserAndComesBack()
    {
        using (var p = new Play())
        {
            p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/1", "wait 2", "down Size1/1", "enter Size1/48", "up", "wait 3");
            // Emptying the recorded activities means index 0 below is the share intent, not
            // anything started while reaching the clear screen.
            AndroidJavaObject.StartedActivities.Clear();
            p.Do("click ChapterMapClear/Share/Other");
            Assert.False(p.Obj("MainCanvas").activeSelf);
            Assert.Equal("1-1", p.Text("ShareCanvas/Share/BaseMode/Stage"));
            var image = Path.Combine(p.Data, "ShareImage.png");
            Assert.True(File.Exists(image));
            Assert.Contains("putExtra(\"android.content.Intent.EXTRA_STREAM\", android.net.Uri.fromFile(java.io.File(\"" + image + "\")", AndroidJavaObject.StartedActivities[0].ToString());

            // Two seconds later the share canvas is hidden and the clear screen shows again.
            p.Do("wait 2");
            Assert.True(p.Shown("GamePlay/ChapterMapClear"));
            Assert.False(p.Obj("ShareCanvas/Share").activeSelf);
        }
    }

    [Fact]
    public void OffAndroidSharingSavesThePictureAndComesBack()
    {
        using (var p = new Play(null, s => s.Platform = RuntimePlatform.IPhonePlayer))
        {
            p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/1", "wait 2", "down Size1/1", "enter Size1/48", "up", "wait 3");
            p.Do("click ChapterMapClear/Share/FaceBook", "wait 2");
            Assert.True(File.Exists(Path.Combine(p.Data, "ShareImage.png")));
            Assert.True(p.Shown("GamePlay/ChapterMapClear"));
        }
    }
}
