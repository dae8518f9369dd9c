/*
 * End-of-run screen. The intro plays the panel tweens forward and shows the saved coin total. It
 * counts the run's coins up from zero with iTween, prints the run distance, activates one
 * achievement object picked by coin bracket, and fills a random tip from an XML asset. Exit
 * reverses the tweens. The two button callbacks switch layout and then restart or exit through
 * GameController.
 */
using UnityEngine;
using System.Xml;

public class InterfaceLayoutEndGame : MonoBehaviour, InterfaceLayoutScreen {

    public UITweener backgroundTweener;
    public UITweener endLevelContainerTweener;
    public UILabel scoreCoinsLabel;
    public UILabel scoreDistanceLabel;
	public UILabel totalCoinsLabel;
	public UILabel dicasTituloLabel;
	public UILabel dicasTextoLabel;

	public GameObject conquista_1sandalha;
	public GameObject conquista_roupasNovas;
	public GameObject conquista_tenisNovo;
	public GameObject conquista_bicicletaNova;
	public GameObject conquista_videoGame;
	public GameObject conquista_computador;
	public GameObject conquista_viagemParaPraia;
	public GameObject conquista_moto;
	public GameObject conquista_carroUsado;
	public GameObject conquista_carroNovo;
	public GameObject conquista_veleiro;
	public GameObject conquista_suv;
	public GameObject conquista_lancha;
	public GameObject conquista_casaLegal;
	public GameObject conquista_milionario;
	public GameObject currentConquistaObject;


	public TextAsset dicasXml;

    public UISprite jijo20percenteSprite;

    public void Init() {
    }

    public void AnimateIntro() {
        
        backgroundTweener.enabled = true;
        endLevelContainerTweener.enabled = true;
        backgroundTweener.PlayForward();
        endLevelContainerTweener.PlayForward();
        
        // These delays are set to 0.8 here and back to 0 in AnimateExit.
        backgroundTweener.delay = 0.8f;
        endLevelContainerTweener.delay = 0.8f;

		// totalCoins is the accumulated total from ReturnTotalCoins. The run's own coins come from
		// ReturnCurrentTotalCoins.
		int totalCoins =  Singleton<ScoreController>.Instance.ReturnTotalCoins();
        int totalRunCoins = Singleton<ScoreController>.Instance.ReturnCurrentTotalCoins();
        float totalRunDistance =  Singleton<ScoreController>.Instance.ReturnCurrentTotalDistance();

        // The fixed ",00" is appended to the integer, so 1234 coins shows as "1234,00".
        totalCoinsLabel.text = totalCoins + ",00";

        if (Singleton<CharacterTeamController>.Instance.GetCurrentCharacter() == Character.Jijo) {
            jijo20percenteSprite.enabled = true;
            scoreCoinsLabel.alignment = NGUIText.Alignment.Right;
        } else {
            jijo20percenteSprite.enabled = false;
            scoreCoinsLabel.alignment = NGUIText.Alignment.Center;
        }

        scoreCoinsLabel.text = "0";

        // Counts from 0 to the run's coins over 3 seconds after a 1.5-second delay, calling
        // tweenCoinParam with each value. A run with zero coins skips the tween and the label
        // stays "0".
        if (totalRunCoins > 0) {
            iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",totalRunCoins, "time",3f, "delay",1.5f,"onupdatetarget",gameObject,  "onstart","tweenCoinParamStart", "onupdate","tweenCoinParam", "easetype",iTween.EaseType.linear));
        }

        scoreDistanceLabel.text = (int) totalRunDistance + string.Empty;

		// The previous achievement is hidden first, so only the newly chosen one is active after
		// repeated showings.
		if (currentConquistaObject != null) {
			currentConquistaObject.SetActive(false);
		}

		// The brackets are contiguous on the saved total. Example: 250 fails the first two tests,
		// then passes > 100 and < 301, giving conquista_tenisNovo. Exactly 1000001 reaches the
		// last branch. A negative total falls into the first bracket.
		if (totalCoins <= 20) {
			currentConquistaObject = conquista_1sandalha;
		} else if (totalCoins > 20 && totalCoins < 101) {
			currentConquistaObject = conquista_roupasNovas;
		} else if (totalCoins > 100 && totalCoins < 301) {
			currentConquistaObject = conquista_tenisNovo;
		} else if (totalCoins > 300 && totalCoins < 801) {
			currentConquistaObject = conquista_bicicletaNova;
		} else if (totalCoins > 800 && totalCoins < 1501) {
			currentConquistaObject = conquista_videoGame;
		} else if (totalCoins > 1500 && totalCoins < 3001) {
			currentConquistaObject = conquista_computador;
		} else if (totalCoins > 3000 && totalCoins < 6001) {
			currentConquistaObject = conquista_viagemParaPraia;
		} else if (totalCoins > 6000 && totalCoins < 10001) {
			currentConquistaObject = conquista_moto;
		} else if (totalCoins > 10000 && totalCoins < 15001) {
			currentConquistaObject = conquista_carroUsado;
		} else if (totalCoins > 15000 && totalCoins < 40001) {
			currentConquistaObject = conquista_carroNovo;
		} else if (totalCoins > 40000 && totalCoins < 80001) {
			currentConquistaObject = conquista_veleiro;
		} else if (totalCoins > 80000 && totalCoins < 180001) {
			currentConquistaObject = conquista_suv;
		} else if (totalCoins > 180000 && totalCoins < 400001) {
			currentConquistaObject = conquista_lancha;
		} else if (totalCoins > 400000 && totalCoins < 1000001) {
			currentConquistaObject = conquista_casaLegal;
		} else if (totalCoins > 1000000) {
			currentConquistaObject = conquista_milionario;
		} 
		
		currentConquistaObject.SetActive(true);


		LoadTips();
    }

    public void tweenCoinParamStart() {
    }

    /// <summary>
    /// iTween passes the current tweened value here, and it is shown as plain digits.
    /// </summary>
    public void tweenCoinParam(int param) {
        scoreCoinsLabel.text = string.Empty + param;
    }

    public void AnimateExit() {
        backgroundTweener.delay = 0;
        endLevelContainerTweener.delay = 0;
        backgroundTweener.PlayReverse();
        endLevelContainerTweener.PlayReverse();
    }

	public void LoadTips() {
		XmlDocument loadedXML = new XmlDocument();
		// With the resolver null, loading resolves no external entities or DTDs.
		loadedXML.XmlResolver = null;
		loadedXML.LoadXml(dicasXml.text);

		// Takes the document's second child node as the tip list, which assumes one node, such as
		// the XML declaration, comes before it. Each tip's text is read from that tip's second
		// child node.
		XmlNode nodeList = loadedXML.ChildNodes[1];
		int dicasCount = nodeList.ChildNodes.Count;

		// Random.Range with ints excludes its maximum, so the index falls between 0 and count − 1.
		int dicaRandom = Random.Range(0, dicasCount);

		dicasTextoLabel.text = nodeList.ChildNodes[dicaRandom].ChildNodes[1].InnerText;
	}

    public void Tick() {
    }

    public void RestartGame_Callback() {
        // The layout switches to Game before the run is reset. The Game intro also moves the
        // camera to its playing position.
        Singleton<InterfaceController>.Instance.ShowLayout(LayoutScreen.Game);
        Singleton<GameController>.Instance.RestartGame();
        
    }

    public void ExitGame_Callback() {
        Singleton<InterfaceController>.Instance.ShowLayout(LayoutScreen.Home);     
        Singleton<GameController>.Instance.ExitGame();  
    }
}
