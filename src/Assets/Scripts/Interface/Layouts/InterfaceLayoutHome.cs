/*
 * Runs the home screen, where the player browses characters, sees the current team's coins and
 * best distance, and opens play, ranking, settings or team selection. AnimateIntro subscribes to
 * the scroll view's drag events and plays the entry tweens. AnimateExit removes those handlers and
 * reverses the tweens, so the two are called in pairs. A character can change in three ways: a
 * finished scroll drag, a horizontal swipe read in Tick, or the next/previous callbacks. Each ends
 * in a CharacterTeamController.ChangeCharacter_ call, and the swipe and callback paths also spring
 * the scroll view to that character. CheckLockedCharacters marks characters as blocked for the
 * current team or locked below a coin threshold, and the next/previous order skips the same
 * blocked characters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class InterfaceLayoutHome : MonoBehaviour, InterfaceLayoutScreen
{
	/* Vars */
	public UITweener playButtonTweener;
	/// <summary>
	/// Along with playButtonTweener and charSelectionTweener, enabled and given a 0.5 s delay in
	/// AnimateIntro, then reversed with no delay in AnimateExit.
	/// </summary>
	public UITweener scoreStatsTweener;
	public UITweener charSelectionTweener;

	public UILabel scoreTotalCoinsLabel;
	public UILabel bestDistanceLabel;
	public UITweener bestDistanceTween;

	public UIScrollView charSelectionScrollView;
	public UICenterOnChild charSelectionCenteronChild;
	/// <summary>
	/// True only between the scroll view's onDragStarted and the matching onDragFinished; while
	/// true, Tick ignores touches so a drag is not also read as a swipe.
	/// </summary>
	public bool isScrollDragging;

	public GameObject currentCharInfoHeaderObject;
	public GameObject currentCharInfoTextObject;
	public GameObject currentCharInfoArrowObject;
	/// <summary>
	/// Whether the character info panel is open; ShowCurrentCharInfo_Callback flips it and
	/// AnimateIntro resets it to closed.
	/// </summary>
	private bool currentCharInfoShow;

	public UITweener nextCharacterTweener;
	public UITweener previousCharacterTweener;

	public UISprite changeTeamWarning;
	public UITweener changeTeamWarningBackgroundTweener;
	public UITweener changeTeamWarningTweener;

	public UITweener characterBlockedTweener;
	public UITweener characterBlockedBackgroundTweener;

	public UITweener noInternetTweener;
	public UITweener noInternetBackgroundTweener;

	/// <summary>
	/// Character to scroll back to when the blocked-character warning is dismissed; written by
	/// ShowBlockedCharacterWarning.
	/// </summary>
	private Character lastSelectedCharacter;

	public UISprite lockedSprite;
	public UILabel lockedValueLabel;

	public UITweener characterLockedTweener;
	public UITweener characterLockedBackgroundTweener;
	public UIButton buttonPlaySprite;

	public UITweener currentCharInfoTweener;
	public UILabel currentCharName;
	public UILabel currentCharDescription;
	public UILabel currentCharSpecial;

	/// <summary>
	/// Per-character badges toggled by CheckLockedCharacters: Locked shows while the score is at or
	/// below that character's threshold, Blocked while the current team cannot use the character;
	/// Ico, Jijo and Balum have no Blocked sprite because no team blocks them.
	/// </summary>
	public UISprite baduLockedSprite;
	public UISprite baduIconSprite;
	public UISprite baduBlockedSprite;

	public UISprite neoLockedSprite;
	public UISprite neoIconSprite;
	public UISprite neoBlockedSprite;

	public UISprite icoLockedSprite;
	public UISprite icoIconSprite;

	public UISprite babuLockedSprite;
	public UISprite babuIconSprite;
	public UISprite babuBlockedSprite;

	public UISprite zoioLockedSprite;
	public UISprite zoioIconSprite;
	public UISprite zoioBlockedSprite;

	public UISprite jijoLockedSprite;
	public UISprite jijoIconSprite;

	public UISprite balumLockedSprite;
	public UISprite balumIconSprite;

	/// <summary>
	/// Reference sprites, one per team; only their spriteName is read, copied into
	/// currentSelectedTeamSprite by SetCurrentCharacterTeamSprite.
	/// </summary>
	public UISprite americaTeamSprite;
	public UISprite arapiracaTeamSprite;
	public UISprite chapeconeseTeamSprite;
	public UISprite coritibaTeamSprite;
	public UISprite corinthiansTeamSprite;
	public UISprite crbTeamSprite;
	public UISprite figueirenseTeamSprite;
	public UISprite flamengoTeamSprite;
	public UISprite paranaTeamSprite;
	public UISprite paranaenseTeamSprite;
	public UISprite sportrecifeTeamSprite;
	public UISprite vitoriaTeamSprite;
	public UISprite abcTeamSprite;
	public UISprite amareloTeamSprite;
	public UISprite azulTeamSprite;
	public UISprite brancoTeamSprite;
	public UISprite verdeTeamSprite;

	public UISprite currentSelectedTeamSprite;

	// Swipe controls
	float swipeStrafeLimit = 120.0f;
	/// <summary>
	/// Point the current swipe is measured from; reset at each touch start and after each triggered
	/// swipe.
	/// </summary>
	private Vector2 touchStartPosition;
	/// <summary>
	/// Set once a swipe has changed the character, so one continued finger movement changes it only
	/// once; cleared when the touch ends or no touch is active.
	/// </summary>
	private bool swipeLock;


	/* Functions */
	public void Init()
	{
		// Only resets the drag flag; the drag event handlers are attached later, in AnimateIntro.
		isScrollDragging = false;
	}

	public void ShowChangeTeamWarning()
	{
		changeTeamWarning.enabled = true;
		// Duration and delay are set on every show because both warning callbacks zero them to
		// make the reverse snap shut.
		changeTeamWarningTweener.duration = 0.7f;
		changeTeamWarningTweener.delay    = 0.2f;

		changeTeamWarningBackgroundTweener.duration = 0.7f;
		
		changeTeamWarningTweener.PlayForward();
		changeTeamWarningBackgroundTweener.PlayForward();
	}

	/// <summary>
	/// Hides the warning at once: with zero duration and delay, PlayReverse jumps straight to the
	/// start state; no controller call is made.
	/// </summary>
	public void ShowChangeTeamWarning_CancelCallback()
	{
		changeTeamWarning.enabled = false;
		changeTeamWarningTweener.duration = 0.0f;
		changeTeamWarningTweener.delay    = 0.0f;

		changeTeamWarningBackgroundTweener.duration = 0.0f;
		
		changeTeamWarningTweener.PlayReverse();
		changeTeamWarningBackgroundTweener.PlayReverse();
	}

	/// <summary>
	/// Same instant hide as the cancel callback, then asks the controller to carry out the pending
	/// team change.
	/// </summary>
	public void ShowChangeTeamWarning_ConfirmCallback()
	{
		changeTeamWarning.enabled = false;
		changeTeamWarningTweener.duration = 0.0f;
		changeTeamWarningTweener.delay    = 0.0f;

		changeTeamWarningBackgroundTweener.duration = 0.0f;
		
		changeTeamWarningTweener.PlayReverse();
		changeTeamWarningBackgroundTweener.PlayReverse();

		// Proceed
		CharacterTeamController.Instance.ConfirmChangeTeam();
	}

	public void SetCurrentCharacterName(string name)
	{
		currentCharName.text = name;
	}

	public void SetCurrentCharacterDescription(string description)
	{
		currentCharDescription.text = description;
	}

	public void SetCurrentCharacterSpecial(string special)
	{
	}

	/// <summary>
	/// Copies only the sprite name from the matching reference sprite, so the displayed sprite
	/// keeps its own widget settings; a team with no case leaves the current name unchanged.
	/// </summary>
	public void SetCurrentCharacterTeamSprite(Team team)
	{
		switch(team)
		{
			case Team.Asa_de_Arapiraca:
				currentSelectedTeamSprite.spriteName = arapiracaTeamSprite.spriteName;
				break;
			case Team.America:
				currentSelectedTeamSprite.spriteName = americaTeamSprite.spriteName;
				break;
			case Team.Chapecoense:
				currentSelectedTeamSprite.spriteName = chapeconeseTeamSprite.spriteName;
				break;
			case Team.Coritiba:
				currentSelectedTeamSprite.spriteName = coritibaTeamSprite.spriteName;
				break;
			case Team.Corinthians:
				currentSelectedTeamSprite.spriteName = corinthiansTeamSprite.spriteName;
				break;
			case Team.CRB:
				currentSelectedTeamSprite.spriteName = crbTeamSprite.spriteName;
				break;
			case Team.Figueirense:
				currentSelectedTeamSprite.spriteName = figueirenseTeamSprite.spriteName;
				break;
			case Team.Flamengo:
				currentSelectedTeamSprite.spriteName = flamengoTeamSprite.spriteName;
				break;
			case Team.Parana:
				currentSelectedTeamSprite.spriteName = paranaTeamSprite.spriteName;
				break;
			case Team.Paranaense:
				currentSelectedTeamSprite.spriteName = paranaenseTeamSprite.spriteName;
				break;
			case Team.SportRecife:
				currentSelectedTeamSprite.spriteName = sportrecifeTeamSprite.spriteName;
				break;
			case Team.Vitoria:
				currentSelectedTeamSprite.spriteName = vitoriaTeamSprite.spriteName;
				break;
			case Team.ABC:
				currentSelectedTeamSprite.spriteName = abcTeamSprite.spriteName;
				break;
			case Team.Amarelo:
				currentSelectedTeamSprite.spriteName = amareloTeamSprite.spriteName;
				break;
			case Team.Azul:
				currentSelectedTeamSprite.spriteName = azulTeamSprite.spriteName;
				break;
			case Team.Branco:
				currentSelectedTeamSprite.spriteName = brancoTeamSprite.spriteName;
				break;
			case Team.Verde:
				currentSelectedTeamSprite.spriteName = verdeTeamSprite.spriteName;
				break;
		}
	}

	/// <summary>
	/// The handlers added here are removed in AnimateExit, so intro and exit are called in pairs.
	/// </summary>
	public void AnimateIntro()
	{
		// UInput
		charSelectionScrollView.onDragStarted += OnScrollViewDragStarted;
		charSelectionScrollView.onDragFinished += OnScrollViewDragFinished;

		// Camera
		CameraController.Instance.ChangeCameraPosition(CameraPosition.PlayerSelection);

		// Visuals
		playButtonTweener.enabled = true;
		scoreStatsTweener.enabled = true;
		charSelectionTweener.enabled = true;

		// Clears per-visit state so a stale drag, swipe lock or open info panel from an earlier
		// visit does not carry over.
		currentCharInfoShow = false;

		isScrollDragging = false;

		swipeLock = false;

		// Refreshes the badges now and defers the controller's lock check by one second.
		StartCoroutine(CheckLockedCharacterCoroutine());

		playButtonTweener.delay    = 0.5f;
		scoreStatsTweener.delay    = 0.5f;
		charSelectionTweener.delay = 0.5f;

		scoreStatsTweener.PlayForward();		// Score
		playButtonTweener.PlayForward();		// Play
		charSelectionTweener.PlayForward();		// Characters

		// Both values belong to the current team. Example: a best distance of 350 shows "350m" and
		// plays its tween after a 2 s delay; 0 shows "0m" with no tween.
		int totalCoins    = CharacterTeamController.Instance.GetCurrentTeamScore();
		int bestDistance  = CharacterTeamController.Instance.GetCurrentTeamDistance();

		scoreTotalCoinsLabel.text = totalCoins.ToString();
		bestDistanceLabel.text    = bestDistance + "m";

		// If there's a bestDistance, animate the text
		if(bestDistance > 0)
		{
			bestDistanceTween.enabled = true;
			bestDistanceTween.duration = 1.0f;
			bestDistanceTween.delay = 2.0f;
			bestDistanceTween.PlayForward();
		}

		// Test spwap arrows
		if(CharacterTeamController.Instance.GetCurrentCharacter() == Character.Barrico)
		{
			// Barrico is first and Balum last in the next/previous order, so the arrow pointing
			// past either end is reversed rather than played forward.
			previousCharacterTweener.PlayReverse();
		}
		else
		{
			previousCharacterTweener.PlayForward();
		}

		if(CharacterTeamController.Instance.GetCurrentCharacter() == Character.Balum)
		{
			nextCharacterTweener.PlayReverse();
		}
		else
		{
			nextCharacterTweener.PlayForward();
		}
	}


	/// <summary>
	/// Runs the badge refresh immediately, then after one second of scaled game time hands over to
	/// CharacterTeamController.CheckLockedCharacter.
	/// </summary>
	public IEnumerator CheckLockedCharacterCoroutine()
	{
		CheckLockedCharacters();
		yield return new WaitForSeconds(1.0f);
		CharacterTeamController.Instance.CheckLockedCharacter();
	}


	/// <summary>
	/// Each badge is decided by team first and coins second. A blocking team greys the icon to half
	/// brightness and hides the padlock whatever the score. Otherwise the padlock shows unless the
	/// score strictly exceeds the threshold: 1000 coins leaves Badu locked, 1001 unlocks him.
	/// Thresholds rise 1000, 5000, 10000, 15000, 20000, 25000, 30000 from Badu to Balum; Barrico
	/// has no check.
	/// </summary>
	public void CheckLockedCharacters()
	{
		int totalCoins = CharacterTeamController.Instance.GetCurrentTeamScore();

		// Badu
		if(CharacterTeamController.Instance.GetCurrentTeam() == Team.Corinthians ||
		   CharacterTeamController.Instance.GetCurrentTeam() == Team.Paranaense ||
		   CharacterTeamController.Instance.GetCurrentTeam() == Team.Parana)
		{
			baduIconSprite.color = new Color(0.5f, 0.5f, 0.5f);
			baduBlockedSprite.enabled = true;
			baduLockedSprite.enabled = false;
		}
		else
		{
			baduIconSprite.color = new Color(1.0f, 1.0f, 1.0f);
			baduBlockedSprite.enabled = false;

			if(totalCoins > 1000)
			{
				baduLockedSprite.enabled = false;
			}
			else
			{
				baduLockedSprite.enabled = true;
			}
		}

		// Neo
		if(CharacterTeamController.Instance.GetCurrentTeam() == Team.Corinthians ||
		   CharacterTeamController.Instance.GetCurrentTeam() == Team.Paranaense ||
		   CharacterTeamController.Instance.GetCurrentTeam() == Team.Parana ||
		   CharacterTeamController.Instance.GetCurrentTeam() == Team.Figueirense)
		{
			// Neo's blocking set is Badu's three teams plus one more; Zoio below is blocked by
			// that extra team alone.
			neoIconSprite.color = new Color(0.5f, 0.5f, 0.5f);
			neoBlockedSprite.enabled = true;
			neoLockedSprite.enabled = false;
		}
		else
		{
			neoIconSprite.color = new Color(1.0f, 1.0f, 1.0f);
			neoBlockedSprite.enabled = false;

			if(totalCoins > 5000)
			{
				neoLockedSprite.enabled = false;
			}
			else
			{
				neoLockedSprite.enabled = true;
			}
		}

		// Ico
		if(totalCoins > 10000)
		{
			// Ico, Jijo and Balum are never blocked by a team, so only the coin threshold applies
			// to them.
			icoLockedSprite.enabled = false;
		}
		else
		{
			icoLockedSprite.enabled = true;
		}

		// Babu
		if(CharacterTeamController.Instance.GetCurrentTeam() == Team.Corinthians ||
		   CharacterTeamController.Instance.GetCurrentTeam() == Team.Paranaense ||
		   CharacterTeamController.Instance.GetCurrentTeam() == Team.Parana)
		{
			babuIconSprite.color = new Color(0.5f, 0.5f, 0.5f);
			babuBlockedSprite.enabled = true;
			babuLockedSprite.enabled = false;
		}
		else
		{
			babuIconSprite.color = new Color(1.0f, 1.0f, 1.0f);
			babuBlockedSprite.enabled = false;

			if(totalCoins > 15000)
			{
				babuLockedSprite.enabled = false;
			}
			else
			{
				babuLockedSprite.enabled = true;
			}
		}
		
		// Zoio
		if(CharacterTeamController.Instance.GetCurrentTeam() == Team.Figueirense)
		{
			zoioIconSprite.color = new Color(0.5f, 0.5f, 0.5f);
			zoioBlockedSprite.enabled = true;
			zoioLockedSprite.enabled = false;
		}
		else
		{
			zoioIconSprite.color = new Color(1.0f, 1.0f, 1.0f);
			zoioBlockedSprite.enabled = false;

			if(totalCoins > 20000)
			{
				zoioLockedSprite.enabled = false;
			}
			else
			{
				zoioLockedSprite.enabled = true;
			}
		}

		// Jijo
		if(totalCoins > 25000)
		{
			jijoLockedSprite.enabled = false;
		}
		else
		{
			jijoLockedSprite.enabled = true;
		}

		// Balum
		if(totalCoins > 30000)
		{
			balumLockedSprite.enabled = false;
		}
		else
		{
			balumLockedSprite.enabled = true;
		}
	}

	/// <summary>
	/// Removes the handlers added in AnimateIntro and reverses every entry tween with no delay. The
	/// padlock and its label are disabled directly rather than through SetCharacterLocked, so the
	/// play button sprite is left as it is.
	/// </summary>
	public void AnimateExit()
	{
		// UInput
		charSelectionScrollView.onDragStarted -= OnScrollViewDragStarted;
		charSelectionScrollView.onDragFinished -= OnScrollViewDragFinished;

		// Visuals
		playButtonTweener.delay   = 0.0f;
		scoreStatsTweener.delay    = 0.0f;
		charSelectionTweener.delay = 0.0f;

		playButtonTweener.PlayReverse();		// Play
		scoreStatsTweener.PlayReverse();		// Score
		charSelectionTweener.PlayReverse();		// PLayer Selection

		nextCharacterTweener.PlayReverse();
		previousCharacterTweener.PlayReverse();

		// Stop locked animations
		lockedSprite.enabled = false;
		lockedValueLabel.enabled = false;

		// Animate description out
		currentCharInfoTweener.enabled = true;
		currentCharInfoTweener.PlayReverse();
	}

	public void OnScrollViewDragStarted()
	{
		isScrollDragging = true;
	}

	/// <summary>
	/// The guard drops finish events with no registered start, and clearing the flag first means
	/// one drag selects at most once. The character comes from the tag of the child UICenterOnChild
	/// has centered; a tag not listed leaves the selection unchanged.
	/// </summary>
	public void OnScrollViewDragFinished()
	{
		if(isScrollDragging == false)
		{
			return;
		}
		else
		{
			isScrollDragging = false;
		}

		string centeredObjectTag = charSelectionCenteronChild.centeredObject.tag;

		switch(centeredObjectTag)
		{
			case "Tag_UIBarrico":
				{
					CharacterTeamController.Instance.ChangeCharacter_Barrico();
				}
				break;

			case "Tag_UIBadu":
				{
					CharacterTeamController.Instance.ChangeCharacter_Badu();
				}
				break;

			case "Tag_UINeo":
				{
					CharacterTeamController.Instance.ChangeCharacter_Neo();
				}
				break;

			case "Tag_UIIco":
				{
					CharacterTeamController.Instance.ChangeCharacter_Ico();
				}
				break;

			case "Tag_UIBabu":
				{
					CharacterTeamController.Instance.ChangeCharacter_Babu();
				}
				break;

			case "Tag_UIZoio":
				{
					CharacterTeamController.Instance.ChangeCharacter_Zoio();
				}
				break;

			case "Tag_UIJijo":
				{
					CharacterTeamController.Instance.ChangeCharacter_Jijo();
				}
				break;

			case "Tag_UIBalum":
				{
					CharacterTeamController.Instance.ChangeCharacter_Balum();
				}
				break;
		}
	}


	/// <summary>
	/// Reads only the first touch, and only while no scroll drag is running. Horizontal travel
	/// beyond swipeStrafeLimit (120) changes the character. Example: start at x=100 and move to
	/// x=230, difference 130 &gt; 120, selects the previous character; moving to x=-30 gives -130
	/// &lt; -120 and selects the next.
	/// </summary>
	public void Tick()
	{
		if(Input.touchCount > 0 && isScrollDragging == false)
	    {
			Touch mTouch = Input.touches[0];
			
			switch (mTouch.phase)
			{
				case TouchPhase.Began:
					{
						touchStartPosition = mTouch.position;
						swipeLock = false;
					}
					break;
					
				case TouchPhase.Moved:
					{
						// Once locked, further movement in the same touch is ignored until the
						// finger lifts.
						if(swipeLock == true)
						{
							return;
						}
						
						if(mTouch.position.x - touchStartPosition.x > swipeStrafeLimit)
						{
							PreviousCharacterCallback();
							touchStartPosition = mTouch.position;
							swipeLock = true;
						}
						else if(mTouch.position.x - touchStartPosition.x < -swipeStrafeLimit)
						{
							NextCharacterCallback();
							touchStartPosition = mTouch.position;
							swipeLock = true;
						}
					}
					break;
					
				case TouchPhase.Ended:
					{
						swipeLock = false;
					}
					break;
			}
	    }
		else
		{
			// No touch, or a scroll drag in progress: unlock so the next touch can swipe again.
			swipeLock = false;
		}
	}

	/// <summary>
	/// Swaps the play button's normal sprite and shows the padlock and value text only when locked;
	/// the default empty value clears the label when unlocking.
	/// </summary>
	public void SetCharacterLocked(bool locked, string value = "")
	{
		if(locked)
		{
			buttonPlaySprite.normalSprite = "button_play_disabled";
		}
		else
		{
			buttonPlaySprite.normalSprite = "button_play";
		}

		lockedSprite.enabled = locked;
		lockedValueLabel.enabled = locked;
		lockedValueLabel.text = value;
	}

	/// <summary>
	/// Plays the blocked warning in and remembers which character the matching hide scrolls back
	/// to.
	/// </summary>
	public void ShowBlockedCharacterWarning(Character lastCharacter)
	{
		characterBlockedTweener.duration = 0.7f;
		characterBlockedTweener.delay    = 0.2f;

		characterBlockedBackgroundTweener.duration = 0.7f;
		
		characterBlockedTweener.PlayForward();
		characterBlockedBackgroundTweener.PlayForward();

		lastSelectedCharacter = lastCharacter;
	}

	/// <summary>
	/// The zeroed timing makes the reverse snap shut, then the scroll view springs back to the
	/// remembered character; if no show came first, lastSelectedCharacter holds the enum's default
	/// value.
	/// </summary>
	public void HideBlockedCharacterWarning()
	{
		characterBlockedTweener.duration = 0.0f;
		characterBlockedTweener.delay    = 0.0f;

		characterBlockedBackgroundTweener.duration = 0.0f;
		
		characterBlockedTweener.PlayReverse();
		characterBlockedBackgroundTweener.PlayReverse();

		ForceSelectScrollViewCharacter(lastSelectedCharacter);
	}

	public void ShowInternetWarning()
	{
		noInternetTweener.duration = 0.7f;
		noInternetTweener.delay    = 0.2f;

		noInternetBackgroundTweener.duration = 0.7f;
		
		noInternetTweener.PlayForward();
		noInternetBackgroundTweener.PlayForward();
	}
	
	public void HideInternetWarning()
	{
		noInternetTweener.duration = 0.0f;
		noInternetTweener.delay    = 0.0f;

		noInternetBackgroundTweener.duration = 0.0f;
		
		noInternetTweener.PlayReverse();
		noInternetBackgroundTweener.PlayReverse();

		// Dismissing the no-internet warning also restarts the login warning on the ranking
		// layout.
		InterfaceController.Instance.layoutRanking.RestartLoginWarning();
	}
	
	/// <summary>
	/// Springs the scroll panel with SpringPanel.Begin, strength 6, to a fixed local position per
	/// character, with x more negative further down the order. This only moves the view and makes
	/// no controller call; an unlisted character leaves the panel where it is.
	/// </summary>
	public void ForceSelectScrollViewCharacter(Character lastCharacter)
	{
		switch (lastCharacter)
		{
			case Character.Barrico:
				{
					SpringPanel.Begin(charSelectionScrollView.gameObject, new Vector3(-48.1f, 73f, 0), 6f);
				};
				break;
			
			case Character.Badu:
				{
					SpringPanel.Begin(charSelectionScrollView.gameObject, new Vector3(-172.1f, 73f, 0), 6f);
				};
				break;
			
			case Character.Neo:
				{
					SpringPanel.Begin(charSelectionScrollView.gameObject, new Vector3(-287.1f, 73f, 0), 6f);
				};
				break;
			
			case Character.Ico:
				{
					SpringPanel.Begin(charSelectionScrollView.gameObject, new Vector3(-401.2f, 73f, 0), 6f);
				};
				break;
			
			case Character.Babu:
				{
					SpringPanel.Begin(charSelectionScrollView.gameObject, new Vector3(-517.1f, 73f, 0), 6f);
				};
				break;
			
			case Character.Zoio:
				{
					SpringPanel.Begin(charSelectionScrollView.gameObject, new Vector3(-632f, 73f, 0), 6f);
				};
				break;
			
			case Character.Jijo:
				{
					SpringPanel.Begin(charSelectionScrollView.gameObject, new Vector3(-749.7f, 73f, 0), 6f);
				};
				break;
			
			case Character.Balum:
				{
					SpringPanel.Begin(charSelectionScrollView.gameObject, new Vector3(-862.1f, 73f, 0), 6f);
				};
				break;
		}
	}
	
	/// <summary>
	/// Steps forward through Barrico, Badu, Neo, Ico, Babu, Zoio, Jijo, Balum, skipping characters
	/// that CheckLockedCharacters marks as blocked, and updates both the controller and the scroll
	/// view. currentChar is read once, so only one branch matches even after a change; from Balum
	/// nothing happens.
	/// </summary>
	public void NextCharacterCallback()
	{
		// Force change selection to next character
		Character currentChar = CharacterTeamController.Instance.GetCurrentCharacter();
		Team currentTeam = CharacterTeamController.Instance.GetCurrentTeam();
		
		if(currentChar == Character.Barrico)
		{
			// Example: for a team in the three-team set both Badu and Neo are blocked, so Barrico
			// jumps straight to Ico.
			if(currentTeam == Team.Paranaense || currentTeam == Team.Corinthians || currentTeam == Team.Parana)
			{
				CharacterTeamController.Instance.ChangeCharacter_Ico();
				ForceSelectScrollViewCharacter(Character.Ico);
			}
			else
			{
				CharacterTeamController.Instance.ChangeCharacter_Badu();
				ForceSelectScrollViewCharacter(Character.Badu);	
			}
		}
		
		if(currentChar == Character.Badu)
		{
			// The one team that blocks Neo but not Badu sends Badu on to Ico.
			if(currentTeam == Team.Figueirense)
			{
				CharacterTeamController.Instance.ChangeCharacter_Ico();
				ForceSelectScrollViewCharacter(Character.Ico);
			}
			else
			{
				CharacterTeamController.Instance.ChangeCharacter_Neo();
				ForceSelectScrollViewCharacter(Character.Neo);
			}
		}
		
		if(currentChar == Character.Neo)
		{
			CharacterTeamController.Instance.ChangeCharacter_Ico();
			ForceSelectScrollViewCharacter(Character.Ico);
		}
		
		if(currentChar == Character.Ico)
		{
			// Babu is blocked for the three-team set, so Ico skips to Zoio.
			if(currentTeam == Team.Paranaense || currentTeam == Team.Corinthians || currentTeam == Team.Parana)
			{
				CharacterTeamController.Instance.ChangeCharacter_Zoio();
				ForceSelectScrollViewCharacter(Character.Zoio);
			}
			else
			{
				CharacterTeamController.Instance.ChangeCharacter_Babu();
				ForceSelectScrollViewCharacter(Character.Babu);
			}
		}
		
		if(currentChar == Character.Babu)
		{
			// Zoio is blocked for that single team, so Babu skips to Jijo.
			if(currentTeam == Team.Figueirense)
			{
				CharacterTeamController.Instance.ChangeCharacter_Jijo();
				ForceSelectScrollViewCharacter(Character.Jijo);
			}
			else
			{
				CharacterTeamController.Instance.ChangeCharacter_Zoio();
				ForceSelectScrollViewCharacter(Character.Zoio);
			}
		}
		
		if(currentChar == Character.Zoio)
		{
			CharacterTeamController.Instance.ChangeCharacter_Jijo();
			ForceSelectScrollViewCharacter(Character.Jijo);
		}
		
		if(currentChar == Character.Jijo)
		{
			CharacterTeamController.Instance.ChangeCharacter_Balum();
			ForceSelectScrollViewCharacter(Character.Balum);
		}
	}
	
	/// <summary>
	/// Mirrors NextCharacterCallback backwards with the same skips; from Barrico nothing happens.
	/// </summary>
	public void PreviousCharacterCallback()
	{
		// Force change selection to previous character
		Character currentChar = CharacterTeamController.Instance.GetCurrentCharacter();
		Team currentTeam = CharacterTeamController.Instance.GetCurrentTeam();

		if(currentChar == Character.Balum)
		{
			CharacterTeamController.Instance.ChangeCharacter_Jijo();
			ForceSelectScrollViewCharacter(Character.Jijo);
		}
		
		if(currentChar == Character.Jijo)
		{
			if(currentTeam == Team.Figueirense)
			{
				CharacterTeamController.Instance.ChangeCharacter_Babu();
				ForceSelectScrollViewCharacter(Character.Babu);
			}
			else
			{
				CharacterTeamController.Instance.ChangeCharacter_Zoio();
				ForceSelectScrollViewCharacter(Character.Zoio);
			}
		}
		
		if(currentChar == Character.Zoio)
		{
			if(currentTeam == Team.Paranaense || currentTeam == Team.Corinthians || currentTeam == Team.Parana)
			{
				CharacterTeamController.Instance.ChangeCharacter_Ico();
				ForceSelectScrollViewCharacter(Character.Ico);
			}
			else
			{
				CharacterTeamController.Instance.ChangeCharacter_Babu();
				ForceSelectScrollViewCharacter(Character.Babu);
			}
		}
		
		if(currentChar == Character.Babu)
		{
			CharacterTeamController.Instance.ChangeCharacter_Ico();
			ForceSelectScrollViewCharacter(Character.Ico);
		}
		
		if(currentChar == Character.Ico)
		{
			// Ico has two backward skips: the three-team set blocks Badu and Neo, landing on
			// Barrico, while the single team blocks only Neo, landing on Badu.
			if(currentTeam == Team.Paranaense || currentTeam == Team.Corinthians || currentTeam == Team.Parana)
			{
				CharacterTeamController.Instance.ChangeCharacter_Barrico();
				ForceSelectScrollViewCharacter(Character.Barrico);
			}
			else if(currentTeam == Team.Figueirense)
			{
				CharacterTeamController.Instance.ChangeCharacter_Badu();
				ForceSelectScrollViewCharacter(Character.Badu);
			}
			else
			{
				CharacterTeamController.Instance.ChangeCharacter_Neo();
				ForceSelectScrollViewCharacter(Character.Neo);
			}
		}
		
		if(currentChar == Character.Neo)
		{
			CharacterTeamController.Instance.ChangeCharacter_Badu();
			ForceSelectScrollViewCharacter(Character.Badu);
		}
		
		if(currentChar == Character.Badu)
		{
			CharacterTeamController.Instance.ChangeCharacter_Barrico();
			ForceSelectScrollViewCharacter(Character.Barrico);
		}
	}

	/// <summary>
	/// A locked character gets the locked warning instead of a game; otherwise the game layout is
	/// shown before GameController starts the game.
	/// </summary>
	public void PlayGame_Callback()
	{
		if(CharacterTeamController.Instance.IsCurrentCharacterLocked())
		{
			characterLockedTweener.duration = 0.7f;
			characterLockedTweener.delay    = 0.2f;
			
			characterLockedBackgroundTweener.duration = 0.7f;
			
			characterLockedTweener.PlayForward();
			characterLockedBackgroundTweener.PlayForward();
		}
		else
		{
			InterfaceController.Instance.ShowLayout(LayoutScreen.Game);
			GameController.Instance.StartGame();
		}
	}

	/// <summary>
	/// Zeroed timing makes the warning vanish at once; PlayGame_Callback restores 0.7 s and 0.2 s
	/// on the next show.
	/// </summary>
	public void CharacterLockedWarning_Callback()
	{
		characterLockedTweener.duration = 0.0f;
		characterLockedTweener.delay    = 0.0f;
		
		characterLockedBackgroundTweener.duration = 0.0f;
		
		characterLockedTweener.PlayReverse();
		characterLockedBackgroundTweener.PlayReverse();
	}
	


	public void ShowRanking_Callback()
	{
		InterfaceController.Instance.ShowLayout(LayoutScreen.Ranking);
	}
	
	public void ShowSettings_Callback()
	{
		InterfaceController.Instance.ShowLayout(LayoutScreen.Settings);
	}

	/// <summary>
	/// Toggles the info panel, turning the arrow to 0 degrees when open and 180 when closed; the
	/// tweener is re-enabled each time so it plays in either direction.
	/// </summary>
	public void ShowCurrentCharInfo_Callback()
	{
		currentCharInfoShow = !currentCharInfoShow;

		if(currentCharInfoShow)
		{
			currentCharInfoArrowObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			currentCharInfoTweener.enabled = true;
			currentCharInfoTweener.PlayForward();
		}
		else
		{
			currentCharInfoArrowObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
			currentCharInfoTweener.enabled = true;
			currentCharInfoTweener.PlayReverse();
		}
	}

	public void ChangeTeam_Callback()
	{
		InterfaceController.Instance.ShowLayout(LayoutScreen.PickTeam);
	}
}
