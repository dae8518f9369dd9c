/*
 * Keeps the current run's coin and distance totals, which Reset clears. At run end,
 * UpdateScoreAndDistance folds them into the current team's stored score and best distance through
 * CharacterTeamController.
 */
using UnityEngine;

public class ScoreController : Singleton<ScoreController>
{
    //main score 
    int totalCoins;
    float bestDistance;

    //intermediary
    int currentCoinTotal;
    float currentDistanceTotal;

    protected ScoreController() {}

    public void Init()
    {
    }

    public void Reset()
    {
        currentCoinTotal = 0;
        currentDistanceTotal = 0;
    }

    public void AddCoin()
    {
        currentCoinTotal++;
    }

    public void AddCoins( int coins )
    {
        currentCoinTotal += coins;
    }

    public int ReturnTotalCoins()
    {

        return totalCoins;
    }

    public int ReturnCurrentTotalCoins()
    {
        return currentCoinTotal;
    }

    public void AddDistance( float dist )
    {
        currentDistanceTotal += dist;
    }

    public void UpdateScoreAndDistance()
    {
        int score   = Singleton<CharacterTeamController>.Instance.GetCurrentTeamScore();

        if ( Singleton<CharacterTeamController>.Instance.GetCurrentCharacter() == Character.Jijo )
        {
            // Jijo earns a 20% bonus, truncated toward zero: 17 coins gives 3.4, so 3 extra and 20
            // in total. Because this changes currentCoinTotal, a second call in the same run adds
            // the bonus and the team score again.
            float extraScore    = currentCoinTotal * 0.20f;
            currentCoinTotal    += (int)extraScore;
        }
        // The team score is read before the run's coins are added, so totalCoins equals the team's
        // new stored score.
        totalCoins  = score + currentCoinTotal;

        Singleton<CharacterTeamController>.Instance.AddCurrentTeamScore( currentCoinTotal ); 


        int distance            = Singleton<CharacterTeamController>.Instance.GetCurrentTeamDistance();
        bestDistance            = distance;

        // With a stored 120 and a run of 150.7, bestDistance becomes 150.7 and the team stores
        // 150; otherwise bestDistance keeps the stored value.
        if ( distance < currentDistanceTotal )
        {
            bestDistance = currentDistanceTotal;

            Singleton<CharacterTeamController>.Instance.SetCurrentTeamDistance( (int)currentDistanceTotal );
        }
    }

    public float ReturnCurrentTotalDistance()
    {
        return currentDistanceTotal;
    }

    public float ReturnBestDistance()
    {
        return bestDistance;
    }


    public void Tick()
    {}
}
