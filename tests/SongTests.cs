/*
 * Checks SongInterpreter: each line of a song file splits into six strings in one flat list,
 * ClearSong empties that list, and a missing file gives false.
 */
using System.IO;
using Xunit;

public class SongTests
{
    [Fact]
    public void ReadsASongIntoOneFlatListAndGivesFalseForAMissingFile()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "p:0.5,pos{2,0}\ntr:1,pos{-3,1}");
        var interpreter = new SongInterpreter();

        Assert.True(interpreter.LoadFile2(file));
        Assert.Equal(new[] { "p", "0.5", "pos", "2", "0", "", "tr", "1", "pos", "-3", "1", "" }, interpreter.InterpretSong());
        interpreter.ClearSong();
        Assert.Empty(interpreter.InterpretSong());

        // LoadFile is given a song name and LoadFile2 a path; each reports false when nothing is
        // found.
        Assert.False(interpreter.LoadFile("no such song"));
        Assert.False(interpreter.LoadFile2(file + ".missing"));
        Assert.Empty(interpreter.InterpretSong());
    }
}
