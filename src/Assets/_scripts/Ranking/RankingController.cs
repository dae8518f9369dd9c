/*
 * Client for an HTTP ranking service. It stores the player's id and nick in PlayerPrefs after
 * registration, signs requests with an MD5 of the integration key plus id and nick, posts per-team
 * scores, and fetches XML rankings that it writes into the ranking layout. Each network call
 * builds a WWW request and hands it to a coroutine that yields until the request finishes. After a
 * successful CreateUser it uploads every team's local score and refreshes the ranking list, and
 * PostScore also refreshes the list once its post completes.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using UnityEngine;


public class RankingController : Singleton<RankingController>
{
    /// <summary>
    /// Mixed into every auth hash: CreateUser hashes it alone, and the other requests hash it
    /// followed by the id and nick.
    /// </summary>
    private string IK = "YOUR_INTEGRATION_KEY";
    public string static_host_url = "http://ranking-server.example/";
    private string dynamic_host_url = string.Empty;

    private RankingController() {}

    /// <summary>
    /// PlayerPrefs keys; HasLogin treats the presence of the id key as being registered.
    /// </summary>
    public static string USER_ID = "USER_ID";
    public static string USER_NICK = "USER_NICK";


    #region Init
    public void Init()
    {
    }
    #endregion

    #region CreateUserResponse
    public bool HasLogin()
    {
        return PlayerPrefs.HasKey(USER_ID);
    }

    public int GetId()
    {
        // Returns -1 when no id is stored, and GetNick returns an empty string; UpdateRankingList
        // and PostScore check HasLogin before using either.
        return PlayerPrefs.GetInt(USER_ID, -1);
    }

    public string GetNick()
    {
        return PlayerPrefs.GetString(USER_NICK, string.Empty);
    }
    #endregion

    #region GetRankingList
    public void UpdateRankingList()
    {
        if (!HasLogin())
            return;
        
        // For example, id 42 and nick "ANA" hash the string IK + "42" + "ANA", and that hash and
        // the id go into the query string.
        string hash             = Md5Utility.Md5Sum(IK + GetId() + GetNick());
        string url              = static_host_url + "app?auth=" + hash + "&id=" + GetId();

        WWW www = new WWW(url);

        // The loading indicator shown here is hidden by the coroutine once the request finishes,
        // whether or not it failed.
        Singleton<InterfaceController>.Instance.layoutRanking.ShowRankingLoading();

        StartCoroutine(UpdateRankingList_Coroutine(www));
    }

    public IEnumerator UpdateRankingList_Coroutine(WWW www)
    {
        yield return www;

        Singleton<InterfaceController>.Instance.layoutRanking.HideRankingLoading();

        //in case of internet error
        if (!string.IsNullOrEmpty(www.error))
        {
            // A network error ends the coroutine without touching the ranking entries.
            yield break;
        }

        //resultNode
        XmlDocument xmlDoc = new XmlDocument();

        using (StringReader sr = new StringReader(www.text))
        {
            // With namespaces off, prefixed names are read literally, and with no XmlResolver the
            // reader fetches no external resources while parsing.
            using (XmlReader xtr = new XmlTextReader(sr) { Namespaces = false, XmlResolver = null }) //You must set Namespases to false
            {
                xmlDoc.Load(xtr);
            }
        }

        InterfaceLayoutRanking rankingLayout = Singleton<InterfaceController>.Instance.layoutRanking;

        // Expects a root "result" element with children users_top_score, users_top_distance,
        // times_top and posicao; if one is missing, the following member access throws a
        // NullReferenceException and ends the coroutine.
        XmlNode resultNode              = xmlDoc.SelectSingleNode("result");
        XmlNode usersTopScorenode       = resultNode.SelectSingleNode("users_top_score");

        //read user ranking
        int i                           = 0;

        foreach (XmlNode node in usersTopScorenode.ChildNodes)
        {
            // Lets indices 0 through 10 through, so at most 11 entries are shown; once i reaches
            // 11 it is no longer incremented and every later node is skipped.
            if (i > 10)
                continue;

            string nick                 = string.Empty;
            XmlNode nickNode            = node.SelectSingleNode("nick");
            // Each entry must have a nick child, while the score falls back to "0" when its child
            // is absent.
            nick                        = nickNode.InnerText.ToUpper();

            string score                = "0";
            XmlNode scoreNode           = node.SelectSingleNode("score");
            if (scoreNode != null)
            {
                score                   = scoreNode.InnerText;
            }
                
            rankingLayout.SetTopUserScore(i, nick, score);

            i++;
        }

        XmlNode usersTopDistancenode    = resultNode.SelectSingleNode("users_top_distance");

        i = 0;

        foreach (XmlNode node in usersTopDistancenode.ChildNodes)
        {
            if (i > 10)
                continue;
            
            string nick                 = string.Empty;
            XmlNode nickNode            = node.SelectSingleNode("nick");
            nick                        = nickNode.InnerText.ToUpper();

            string distancia            = "0";
            // The distance list uses the same 11-entry cap and falls back to "0" when the
            // distancia child is missing.
            XmlNode distanciaNode       = node.SelectSingleNode("distancia");

            if (distanciaNode != null)
            {
                distancia               = distanciaNode.InnerText;
            }

            rankingLayout.SetTopUserDistance(i, nick, distancia);

            i++;
        }

        //read team ranking
        XmlNode teamTopNode             = resultNode.SelectSingleNode("times_top");
        
        i                               = 0;
        
        // Team entries have no cap; each needs an integer id child, and i passes the entry's order
        // in the list to SetTopTeam alongside that id.
        foreach (XmlNode node in teamTopNode.ChildNodes)
        {
            int id                      = -1;
            XmlNode idNode              = node.SelectSingleNode("id");
            id                          = int.Parse(idNode.InnerText);
            
            string score                = "0";
            XmlNode scoreNode           = node.SelectSingleNode("score");
            if (scoreNode != null)
            {
                score                   = scoreNode.InnerText;
            }
            
            rankingLayout.SetTopTeam(id, i, score);
            
            i++;
        }

        //read user def
        XmlNode currentPlayerPositionNode   = resultNode.SelectSingleNode("posicao").FirstChild;

        i                                   = 0;

        rankingLayout.SetUserCurrentScorePosition(              currentPlayerPositionNode.ChildNodes[0].InnerText, string.Empty);
        rankingLayout.SetUserCurrentDistancePosition(           currentPlayerPositionNode.ChildNodes[1].InnerText, string.Empty);
    }
    #endregion

    #region CreateUser
    public void CreateUser(string nick)
    {
        WWWForm form            = new WWWForm();
        form.AddField("nick", nick);

        // Registration signs with the hash of IK alone, since no id or nick is stored yet.
        string ik               = Md5Utility.Md5Sum(IK);
        string url              = static_host_url + "admin/user/create?auth=" + ik;

        WWW www                 = new WWW(url, form);
        StartCoroutine(CreateUser_Coroutine(www));
    }

    IEnumerator CreateUser_Coroutine(WWW www)
    {
        yield return www;

        //in case of internet error
        if (!string.IsNullOrEmpty(www.error))
        {
            Singleton<InterfaceController>.Instance.layoutHome.ShowInternetWarning();
            yield break;
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(www.text);

        XmlNode resultNode                          = xmlDoc.SelectSingleNode("result");

        // The response is read by position: child 0 holds the validity flag (Boolean.Parse ignores
        // case), child 1 the message used on failure, and child 2 the user info with the id and
        // then the nick on success.
        bool isValid                                = Boolean.Parse(resultNode.ChildNodes[0].InnerText);

        if (isValid)
        {
            XmlNode userInfoNode                    = resultNode.ChildNodes[2];

            int userId                              = Int32.Parse(userInfoNode.ChildNodes[0].InnerText);
            string userNick                         = userInfoNode.ChildNodes[1].InnerText;

            // Storing the id here makes HasLogin true, which the following UpdateRankingList
            // requires.
            PlayerPrefs.SetInt(USER_ID, userId);
            PlayerPrefs.SetString(USER_NICK, userNick);

            // Both start at once and run concurrently, so the score uploads and the ranking fetch
            // are not ordered and the fetched list may not include the uploads yet.
            StartCoroutine( ConsolidaScoresLocal() );
            UpdateRankingList();

            // The layout learns of success only three seconds later; on failure it is told at
            // once, with the server's message.
            yield return new WaitForSeconds(3);

            Singleton<InterfaceController>.Instance.layoutRanking.CreateUser_Response(isValid, "ok");
        }
        else
        {
            string response                         = resultNode.ChildNodes[1].InnerText;

            Singleton<InterfaceController>.Instance.layoutRanking.CreateUser_Response(isValid, response);
        }
    }
    #endregion

    #region PostScore
    /// <summary>
    /// Field names match those in PostScore; the team is sent as its numeric id from GetTeamId.
    /// </summary>
    private WWWForm RetornaFormTime( int score, int distance, Team team )
    {
        WWWForm form        = new WWWForm();
        
        form.AddField("score", score);
        form.AddField("distancia", distance);
        form.AddField("usuario", GetId());
        form.AddField("time", GetTeamId(team));

        return form;
    }

    public IEnumerator ConsolidaScoresLocal()
    {
        // Every upload shares the current team's distance, while each team posts its own score.
        int currentDistance = Singleton<CharacterTeamController>.Instance.GetCurrentTeamDistance();

        int teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore( Team.ABC );

        string hash         = Md5Utility.Md5Sum(IK + GetId() + GetNick());
        string url          = static_host_url + "app/game/create?auth=" + hash + "&id=" + GetId();

        WWWForm form        = null;
        WWW www             = null;

        //create a ranking to every team

        if ( teamScore > 0 )
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.ABC );
             
            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Amarelo);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Amarelo );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.America);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.America );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Asa_de_Arapiraca);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Asa_de_Arapiraca );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Azul);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Azul );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Branco);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Branco );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Chapecoense);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Chapecoense );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Corinthians);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Corinthians );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Coritiba);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Coritiba );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.CRB);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.CRB );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Figueirense);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Figueirense );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Flamengo);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Flamengo );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Parana);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Parana );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Paranaense);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Paranaense );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.SportRecife);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.SportRecife );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Verde);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Verde );

            www = new WWW(url, form);
            yield return www;
        }


        teamScore = Singleton<CharacterTeamController>.Instance.GetTeamScore(Team.Vitoria);

        if (teamScore > 0)
        {
            form = RetornaFormTime( teamScore, currentDistance, Team.Vitoria );

            www = new WWW(url, form);
            yield return www;
        }
    }
    
    public void PostScore(int score, int distance, Team team)
    {
        if (!HasLogin())
            return;

        WWWForm form        = new WWWForm();

        form.AddField("score", score);
        form.AddField("distancia", distance);
        form.AddField("usuario", GetId());
        form.AddField("time", GetTeamId(team));

        string hash         = Md5Utility.Md5Sum(IK + GetId() + GetNick());
        string url          = static_host_url + "app/game/create?auth=" + hash + "&id=" + GetId();

        WWW www = new WWW(url, form);

        StartCoroutine(PostScore_Coroutine(www));
    }

    public IEnumerator PostScore_Coroutine(WWW www)
    {
        yield return www;

        UpdateRankingList();
    }

    int GetTeamId(Team team)
    {
        // Teams not listed in the switch map to -1.
        int teamId                                  = -1;

        switch (team)
        {
            case Team.ABC:
                teamId                              = 1;
                break;
            case Team.Amarelo:
                teamId                              = 2;
                break;
            case Team.America:
                teamId                              = 3;
                break;
            case Team.Asa_de_Arapiraca:
                teamId                              = 4;
                break;
            case Team.Azul:
                teamId                              = 5;
                break;
            case Team.Branco:
                teamId                              = 6;
                break;
            case Team.Chapecoense:
                teamId                              = 7;
                break;
            case Team.Corinthians:
                teamId                              = 8;
                break;
            case Team.Coritiba:
                teamId                              = 9;
                break;
            case Team.CRB:
                teamId                              = 10;
                break;
            case Team.Figueirense:
                teamId                              = 11;
                break;
            case Team.Flamengo:
                teamId                              = 12;
                break;
            case Team.Parana:
                teamId                              = 13;
                break;
            case Team.Paranaense:
                teamId                              = 14;
                break;
            case Team.SportRecife:
                teamId                              = 15;
                break;
            case Team.Verde:
                teamId                              = 16;
                break;
            case Team.Vitoria:
                teamId                              = 17;
                break;
        }

        return teamId;
    }
    #endregion
}
