/*
 * Checks that DataManager values of each kind (int, bool, string with tab and newline, date) come
 * back unchanged after Save and a new game started on the same prefs file. It also checks that an
 * empty or null key is neither stored nor found, and that stored text that cannot be read as the
 * requested type yields the caller's default.
 */
using System;
using UnityEngine;
using Xunit;

public class DataManagerTests
{
    [Fact]
    public void StoredDataIsKeptAcrossASaveAndAReload()
    {
        string prefs = TestGame.NewPrefsPath();
        DataManager data = TestGame.Start(prefs).dataManager;
        data.SetInt("GemCount", 120);
        data.SetBool("isMute", true);
        data.SetString("name", "a\tb\nc");
        data.SetDate("day", new DateTime(2026, 12, 13, 10, 30, 0));
        data.Save();

        // Starting a second game on the same prefs path means these reads come from the saved
        // file, not from the first game's memory.
        data = TestGame.Start(prefs).dataManager;
        Assert.Equal(120, data.GetInt("GemCount"));
        Assert.True(data.GetBool("isMute"));
        Assert.Equal("a\tb\nc", data.GetString("name"));
        Assert.Equal(new DateTime(2026, 12, 13, 10, 30, 0), data.GetDate("day"));
    }

    [Fact]
    public void AnEmptyKeyIsIgnoredAndUnreadableValuesKeepTheDefault()
    {
        DataManager data = TestGame.Start().dataManager;
        data.SetInt("", 5);
        data.SetString(null, "x");
        Assert.False(data.HasKey(""));
        Assert.Equal(7, data.GetInt("", 7));
        Assert.Equal("d", data.GetString(null, "d"));

        data.SetString("flag", "yes");
        data.SetString("when", "not a date");
        // "yes" is not read as a boolean, so GetBool returns whichever default is passed, true in
        // one call and false in the next.
        Assert.True(data.GetBool("flag", true));
        Assert.False(data.GetBool("flag", false));
        Assert.Equal(new DateTime(2000, 1, 1), data.GetDate("when", new DateTime(2000, 1, 1)));
    }
}
