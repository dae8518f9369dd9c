/*
 * Each test makes a nick of its own, since the in-memory server keeps every nick for the whole
 * test run and refuses one already taken. Some steps point static_host_url at a free port with
 * nothing listening and restore it in finally, so later tests reach the server again.
 */
using System;
using UnityEngine;
using Xunit;

// The ranking screen against the ranking stand-in on a loopback port.
[Collection("game")]
public class RankingTests : GameTest
{
    static bool Shows(string text) { return Player.Screen().Contains(text); }

    /// <summary>
    /// Six hex characters of a new Guid keep each nick from clashing with any made earlier in the
    /// run.
    /// </summary>
    static string NewNick(string name) { return name + Guid.NewGuid().ToString("N").Substring(0, 6); }

    // The value beside the nick in the top list by coins or by distance
    static string Listed(string nick, bool byDistance)
    {
        InterfaceLayoutRanking ranking = InterfaceController.Instance.layoutRanking;
        UILabel[] nicks = byDistance ? ranking.rankingDistanceNickList : ranking.rankingScoreNickList;
        UILabel[] values = byDistance ? ranking.rankingDistanceTotalList : ranking.rankingScoreValueList;
        // Labels show nicks upper-cased, so the match is on nick.ToUpper(); null when the nick is
        // not in that top list.
        int index = Array.FindIndex(nicks, label => label.text == nick.ToUpper());
        return index < 0 ? null : values[index].text;
    }

    static void CreateNick(string nick)
    {
        // Opens the ranking login, types the nick and waits four seconds for the server's answer.
        G.Run("click RANKING", "wait 1", "type NickInput " + nick, "click ENTRAR", "wait 4");
    }

    [Fact]
    public void J9_ANewNickPostsTheLocalTeamScoresAndShowsTheRanking()
    {
        G.NewSave("Flamengo", "FLAMENGO_TEAM_SCORE", "300", "ABC_TEAM_SCORE", "40", "AMARELO_TEAM_SCORE", "5", "TEAM_DISTANCE", "120");
        string nick = NewNick("maria");
        // An empty nick stays on the login, with its button and no server message.
        string empty = G.Run("click RANKING", "wait 1", "type NickInput", "click ENTRAR", "wait 1");
        Assert.Contains("CRIE SEU APELIDO", empty);
        Assert.Contains("sprites: button_login\n", empty);
        Assert.DoesNotContain("ja esta em uso", empty);

        G.Run("type NickInput " + nick, "click ENTRAR", "wait 4");
        Assert.True(RankingController.Instance.HasLogin());
        string ranking = G.Run("click SAIR", "wait 1", "click RANKING", "wait 2");
        Assert.DoesNotContain("CRIE SEU APELIDO", ranking);
        // 345 is the sum of the local team scores set by NewSave: 300 + 40 + 5.
        Assert.Equal("345", Listed(nick, false));
        InterfaceLayoutRanking layout = InterfaceController.Instance.layoutRanking;
        Assert.Equal(nick, layout.currentPlayerNickScore.text);
        Assert.Matches("^[1-9][0-9]*$", layout.currentPlayerPositionScoreLabel.text);
        Assert.Matches("^[1-9][0-9]*$", layout.currentPlayerPositionDistanceLabel.text);

        ranking = G.Run("click DISTANCIA", "wait 0.5");
        // The distance list shows the TEAM_DISTANCE of 120 with an m, and the score 345 is gone.
        Assert.Contains("| 120m", ranking);
        Assert.Equal("120m", Listed(nick, true));
        Assert.DoesNotContain("| 345 |", ranking);

        ranking = G.Run("click TIMES", "wait 0.5");
        Assert.Contains("escudo_flamengo", ranking);
        Assert.Contains("escudo_abc", ranking);
        // The team list shows shields, not nicks; JOGADORES then MOEDAS brings back the players
        // ranked by coins.
        Assert.DoesNotContain(nick.ToUpper(), ranking);
        Assert.Contains(nick.ToUpper(), G.Run("click JOGADORES", "click MOEDAS", "wait 0.5"));
    }

    [Fact]
    public void J9_ATakenNickShowsTheServersMessageAndNoServerShowsTheWarning()
    {
        string nick = NewNick("joao");
        G.NewSave("Flamengo");
        CreateNick(nick);
        Assert.True(RankingController.Instance.HasLogin());
        string url = RankingController.Instance.static_host_url;
        RankingController.Instance.static_host_url = "http://127.0.0.1:" + G.FreePort() + "/";
        try
        {
            // with no server the ranking still opens, its lists as they were
            G.Run("click SAIR", "wait 1", "click RANKING", "wait 2");
            // The failed request must log no script error, not just leave the screen open.
            Assert.Empty(Host.Errors);
            Assert.Equal(LayoutScreen.Ranking, G.Layout);
        }
        finally
        {
            RankingController.Instance.static_host_url = url;
        }

        G.NewSave("Flamengo");
        // The same nick from a new save is refused with the server's message, and the login stays.
        CreateNick(nick);
        Assert.False(RankingController.Instance.HasLogin());
        Assert.True(Shows("O apelido " + nick + " ja esta em uso"));
        Assert.True(Shows("button_login"));

        RankingController.Instance.static_host_url = "http://127.0.0.1:" + G.FreePort() + "/";
        try
        {
            // With no server, creating a nick shows the connection warning in place of the login
            // button until OK.
            G.Run("type NickInput " + NewNick("ana"), "click ENTRAR", "wait 2");
            Assert.True(Shows("Sem conexao com a internet."));
            Assert.False(Shows("button_login"));
            G.Run("click OK", "wait 1");
            Assert.False(Shows("Sem conexao com a internet."));
            Assert.True(Shows("button_login"));
        }
        finally
        {
            RankingController.Instance.static_host_url = url;
        }
    }

    [Fact]
    public void J7_WithANickTheRunIsPostedAndTheRankingHasIt()
    {
        string nick = NewNick("pedro");
        G.NewSave("Flamengo");
        CreateNick(nick);
        G.Run("click SAIR", "wait 1");
        RunTests.Play("Barrico");
        // Seven coins one metre apart from 4 m ahead, then after 1.5 s a ManWall 6 m ahead.
        for (int i = 0; i < 7; i++) RunTests.Spawn(PoolType.Coin, 4f + i);
        G.Run("wait 1.5");
        RunTests.Spawn(PoolType.ManWall, 6f);
        G.Run("wait 5");
        string ranking = G.Run("click SAIR", "wait 1", "click RANKING", "wait 2");
        Assert.Contains(nick.ToUpper(), ranking);
        // The posted run shows in the coin ranking with 7, one for each coin spawned.
        Assert.Equal("7", Listed(nick, false));
    }
}
