/*
 * Each test starts from G.NewSave, a fresh save on the shared loaded game, drives it with typed
 * player commands and checks both the printed screen and the controllers' state. Sharing the
 * "game" collection with RankingTests keeps xUnit from running them in parallel against the one
 * game.
 */
using System;
using UnityEngine;
using Xunit;

// Jobs through the one loaded game, its scene and its frame loop, as the player plays them.
[Collection("game")]
public class GameTests : GameTest
{
    /// <summary>
    /// A substring test on the current screen printout, so a short text such as "PAUSA" also
    /// matches a longer line.
    /// </summary>
    static bool Shows(string text) { return Player.Screen().Contains(text); }

    [Fact]
    public void J2_ChangingTheTeamWarnsOnceAndBlockedCharactersGiveWayToBarrico()
    {
        G.NewSave("Flamengo");
        // A new prefs file of its own lacks the TEAMCHANGE_WARNING value that NewSave wrote, so
        // the next team change asks first.
        PlayerPrefs.Open(G.TempFile());
        PlayerPrefs.SetString("CURRENT_PLAYER_TEAM", "Flamengo");
        // Moves on to Badu, then opens the team picker with Badu still chosen.
        G.Run("click >", "wait 1", "click TIME", "wait 1");
        Assert.Equal(Character.Badu, CharacterTeamController.Instance.GetCurrentCharacter());

        G.Run("click Paranaense", "wait 1");
        Assert.True(Shows("Trocar de time?"));
        G.Run("click NAO", "wait 1");
        Assert.False(Shows("Trocar de time?"));
        Assert.Equal(Team.Flamengo, CharacterTeamController.Instance.GetCurrentTeam());

        // SIM applies the change: back home with the new shield, Barrico in place of Badu, his
        // shirt texture for the new team, and the team saved to prefs.
        string home = G.Run("click Paranaense", "wait 1", "click SIM", "wait 1.5");
        Assert.Equal(LayoutScreen.Home, G.Layout);
        Assert.Contains("escudo_paranaense", home);
        Assert.Contains("| Barrico |", home);
        Assert.Equal("Texturas/Personagens/Barrico/Paranaense", CharacterTeamController.Instance.barricoGameObject.GetComponent<CharacterSetup>().characterTeamShirtMaterial.mainTexture.name);
        Assert.Equal("Paranaense", PlayerPrefs.GetString("CURRENT_PLAYER_TEAM"));

        home = G.Run("click TIME", "wait 1", "click Vitoria", "wait 1.5");
        Assert.Equal(LayoutScreen.Home, G.Layout);
        Assert.DoesNotContain("Trocar de time?", home);
        Assert.Contains("escudo_vitoria", home);

        // Zoio plays for Paranaense but not for Figueirense
        G.Call("CharacterTeamController", "ChangeCharacter_Zoio");
        G.Run("click TIME", "wait 1", "click Paranaense", "wait 1");
        Assert.Equal(Character.Zoio, CharacterTeamController.Instance.GetCurrentCharacter());
        G.Run("click TIME", "wait 1", "click Figueirense", "wait 1");
        // Figueirense does not take Zoio, so the choice falls back to Barrico.
        Assert.Equal(Character.Barrico, CharacterTeamController.Instance.GetCurrentCharacter());

        // a character unlocked by the old team's score is locked at once for a new team without it
        PlayerPrefs.SetInt("FIGUEIRENSE_TEAM_SCORE", 1200);
        G.Call("CharacterTeamController", "ChangeCharacter_Badu");
        Assert.False(CharacterTeamController.Instance.IsCurrentCharacterLocked());
        // No wait after the click: the lock must hold as soon as the team changes.
        G.Run("click TIME", "wait 1", "click Vitoria");
        Assert.True(CharacterTeamController.Instance.IsCurrentCharacterLocked());
    }

    [Fact]
    public void J3_CharactersAreChosenByButtonsSwipeAndCarouselAndLockedOnesCannotPlay()
    {
        G.NewSave("Flamengo");
        Assert.Contains("| Badu |", G.Run("click >", "wait 1"));
        Assert.Contains("| Barrico |", G.Run("click <", "wait 1"));
        Assert.Contains("| Badu |", G.Run("swipe left", "wait 1"));
        Assert.Contains("| Barrico |", G.Run("swipe right", "wait 1"));

        // A drag of 240 to the left moves the carousel on to Neo, who still costs $5000 and so
        // cannot start a run.
        string neo = G.Run("drag -240", "wait 1");
        Assert.Contains("| Neo |", neo);
        Assert.Contains("$5000", neo);
        G.Run("click JOGAR", "wait 1");
        Assert.True(Shows("Personagem bloqueado!"));
        Assert.Equal(LayoutScreen.Home, G.Layout);
        G.Run("click OK", "wait 1");

        G.Run("click INFO", "wait 1");
        Assert.True(Shows("Neo: ve o jogo em camera lenta. | Especial: camera lenta"));
        G.Run("click INFO", "wait 1");
        Assert.False(Shows("Neo: ve o jogo"));

        G.NewSave("Corinthians");
        // This drag ends on a character Corinthians does not field, so the screen warns and
        // Barrico stays chosen.
        G.Run("drag -124", "wait 1");
        Assert.True(Shows("Este personagem nao joga pelo seu time."));
        Assert.Equal(Character.Barrico, CharacterTeamController.Instance.GetCurrentCharacter());
    }

    [Fact]
    public void J3_NextAndPreviousSkipTheCharactersBlockedForTheTeam()
    {
        // The expected character after each click; characters absent from a list are the ones
        // skipped for that team.
        Character[] corinthians = { Character.Ico, Character.Zoio, Character.Jijo, Character.Zoio, Character.Ico, Character.Barrico };
        Character[] figueirense = { Character.Badu, Character.Ico, Character.Babu, Character.Jijo, Character.Babu, Character.Ico, Character.Badu };
        foreach (Tuple<string, Character[]> team in new[] { Tuple.Create("Corinthians", corinthians), Tuple.Create("Figueirense", figueirense) })
        {
            G.NewSave(team.Item1);
            for (int i = 0; i < team.Item2.Length; i++)
            {
                // (n+1)/2 clicks go right and the rest go back left: Corinthians' six entries give
                // 3 right (Ico, Zoio, Jijo) and 3 left (Zoio, Ico, Barrico), and Figueirense's
                // seven give 4 right and 3 left.
                G.Run(i < (team.Item2.Length + 1) / 2 ? "click >" : "click <", "wait 0.5");
                Assert.Equal(team.Item2[i], CharacterTeamController.Instance.GetCurrentCharacter());
            }
        }
    }

    [Fact]
    public void J6_PauseStopsTheRunResumeGoesOnAndExitReturnsHome()
    {
        G.NewSave("Flamengo");
        G.Run("click JOGAR", "wait 3", "click II", "wait 1");
        Assert.True(Shows("PAUSA | CONTINUAR | SAIR"));
        float distance = ScoreController.Instance.ReturnCurrentTotalDistance();
        G.Run("wait 2");
        Assert.Equal(distance, ScoreController.Instance.ReturnCurrentTotalDistance());

        G.Run("click CONTINUAR", "wait 1");
        Assert.False(Shows("PAUSA"));
        Assert.True(ScoreController.Instance.ReturnCurrentTotalDistance() > distance);

        string home = G.Run("click II", "wait 0.5", "click SAIR", "wait 1.5");
        Assert.Equal(LayoutScreen.Home, G.Layout);
        Assert.Contains("music: soundtrackMenu", home);
        // Leaving resets the runner to wait for a start and puts time back at normal speed.
        Assert.True(G.Char.GetIsAwaitingStart());
        Assert.Equal(1f, Time.timeScale);
        // The player command for a button not on screen throws ArgumentException, so the pause
        // menu must be gone.
        Assert.Throws<ArgumentException>(() => G.Run("click CONTINUAR"));
    }

    [Fact]
    public void J10_TheOverlayShowsTheFrameRateAndTheLevelSpeed()
    {
        G.NewSave("Flamengo");
        G.Run("click JOGAR", "wait 6");
        // Exactly two overlay labels: frames a second, then level speed. The speed is parsed with
        // the invariant culture so a comma locale does not break it, and 3.001 rules out a speed
        // of exactly 3.
        Assert.Equal(2, Host.GuiLabels.Count);
        Assert.InRange(int.Parse(Host.GuiLabels[0]), 55, 65);
        Assert.InRange(float.Parse(Host.GuiLabels[1], System.Globalization.CultureInfo.InvariantCulture), 3.001f, 7f);
    }
}
