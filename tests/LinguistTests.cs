/*
 * Loads the shipped dictionary through a fresh Linguist and reads one string in English and then
 * in Korean.
 */
using UnityEngine;
using Xunit;

public class LinguistTests
{
    [Fact]
    public void ReadsTheShippedTableInBothLanguages()
    {
        World.Reset();
        new GameObject("Data").AddComponent<Linguist>();
        World.WakeAll();

        // SetLanguage changes which text GetString returns for the same UID.
        Linguist.Inst.SetLanguage(LanguageUID.ENGLISH);
        Assert.Equal("Leaderboard", Linguist.Inst.GetString(StringUID.LEADERBOARD));
        Linguist.Inst.SetLanguage(LanguageUID.KOREAN);
        Assert.Equal("순위표", Linguist.Inst.GetString(StringUID.LEADERBOARD));
    }
}
