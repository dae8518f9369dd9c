/*
 * Each test runs the player through G.PlayProcess against its own prefs file, launching twice on
 * the same file to see what a later launch keeps. Screens are cut apart at each "== " marker.
 */
using System.IO;
using System.Linq;
using Xunit;

// Jobs that need a fresh launch: the example player in a process of its own, fed typed commands.
public class LaunchTests
{
    /// <summary>
    /// Keeps only the last screen, marker restored: "== Intro…== Home…" gives "== Home…".
    /// </summary>
    static string Last(string output)
    {
        return "== " + output.Split("== ").Last();
    }

    [Fact]
    public void J1_FirstLaunchShowsTheTeamPickerAndLaterLaunchesTheSavedHome()
    {
        string prefs = G.TempFile();
        string first = G.PlayProcess(prefs, "wait 1", "wait 1.5", "wait 3", "click Flamengo", "click >", "wait 1");
        string[] screens = first.Split("== ");
        Assert.StartsWith("Intro\nlabels: MIREVEL\n", screens[2]);
        Assert.Contains("CARREGANDO...", screens[3]);
        Assert.StartsWith("PickTeam\nlabels: ESCOLHA SEU TIME", screens[4]);

        // Prefs lines are a key, a tab and a value, added here before the second launch.
        File.AppendAllText(prefs, "FLAMENGO_TEAM_SCORE\t1200\nTEAM_DISTANCE\t350\n");
        // the saved team's score unlocks the saved character from the first screen on
        string launch = G.PlayProcess(prefs, Enumerable.Repeat("wait 0.25", 24).ToArray());
        Assert.DoesNotContain("$1000", launch);
        string later = Last(launch);
        Assert.StartsWith("== Home\n", later);
        Assert.Contains("JOGAR | 1200 | 350m", later);
        Assert.Contains("| Badu |", later);
        Assert.Contains("escudo_flamengo", later);
        Assert.Contains("music: soundtrackMenu", later);
    }

    [Fact]
    public void J8_SoundAndQualityAreToggledAndKeptAtTheNextLaunch()
    {
        string prefs = G.TempFile();
        File.WriteAllText(prefs, "CURRENT_PLAYER_TEAM\tFlamengo\n");
        string settings = Last(G.PlayProcess(prefs, "wait 6", "click AJUSTES", "wait 1",
            "click SOM", "click GRAFICOS", "wait 1"));
        Assert.Contains("sprites: som_desligado | graficos_baixos\n", settings);
        Assert.EndsWith("music: \n", settings);

        // The second launch starts with sound and quality still off, then the same clicks turn
        // both back on.
        string later = G.PlayProcess(prefs, "wait 6", "click AJUSTES", "wait 1", "click SOM", "click GRAFICOS", "wait 1");
        string[] screens = later.Split("== ");
        Assert.StartsWith("Home\n", screens[2]);
        Assert.EndsWith("music: \n", screens[2]);
        Assert.Contains("sprites: som_desligado | graficos_baixos\n", screens[4]);
        Assert.DoesNotContain("som_desligado", screens.Last());
        Assert.DoesNotContain("graficos_baixos", screens.Last());
        Assert.Contains("music: soundtrackMenu", screens.Last());
    }
}
