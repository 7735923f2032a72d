/*
 * Shows the running and final results of a relay race event and moves the player on to the next
 * race or to the rewards screen. OnActivate reads how many races are done and how many there are
 * from RelayManager, builds one row of items, times and numbers per race plus totals, a difficulty
 * meter and a header, lays them out and builds a flash animation clip. It then hands control to a
 * state machine: Update waits for snapshot textures (or a timeout) while the results are pushed
 * back in z, then starts either a cooldown that freezes animations when returning to the screen or
 * the intro / completed-race animation chain. OnAnimationFinished advances that chain until
 * Finished, and only in Finished does the Next button act. The per-race lists, racesDone and
 * raceCount are shared by all of these steps and index the same race by the same position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Screen driven by two inputs: Update, which handles the non-animating states, and
/// OnAnimationFinished, which advances the animating ones.
/// </summary>
public class RelayResultsScreen : CSRScreen
{
	/// <summary>
	/// Update handles Initialise, LoadingSnapshots and FinishedGotoRace; OnAnimationFinished
	/// handles AnimatingIntro, AnimatingCurrentRace, AnimatingCompletedRace, AnimatingWinnerLoser
	/// and AnimatingEntryRace; the rest are entered and left inside SwitchState or the cooldown
	/// coroutine.
	/// </summary>
	public enum ScreenState
	{
		Initialise = 0,
		LoadingSnapshots,
		AnimationCooldown,
		AnimatingIntro,
		AnimatingCurrentRace,
		AnimatingCompletedRace,
		AnimatingWinnerLoser,
		AnimatingEntryRace,
		AnimatingReturnToScreen,
		Finished,
		FinishedGotoRace,
		GoneToRace
	}

    /// <summary>
    /// Written only by SwitchState; read by Update, OnAnimationFinished and the gate at the top of
    /// OnNextButton.
    /// </summary>
    protected RelayResultsScreen.ScreenState CurrentState;
    
    // Local references
    public GameObject LoadingSpinner;
    public DummyTextButton ExitButton;
    public GoRaceButton NextButton;

    public GameObject PlayerRacesParent;
    public GameObject OpponentRacesParent;
    public GameObject PlayerTimesParent;
    public GameObject OpponentTimesParent;
    public GameObject DifficultyParent;
    public GameObject NumbersParent;
    public GameObject HeaderParent;
    public GameObject PlayerTotalTimeParent;
    public GameObject OpponentTotalTimeParent;

    public GameObject RaceItemOverlay;
    public GameObject VSOverlay;
    public GameObject CompleteOverlay;
    public GameObject Starburst;
    public GameObject PlayerTotalTime;
    public GameObject OpponentTotalTime;
    public SpriteText TotalTimeLabelLeft;
    public SpriteText TotalTimeLabelRight;
    
    public SpriteText PlayerResult;
    public SpriteText OpponentResult;

    // Prefabs
    public GameObject PlayerRaceItemPrefab;
    public GameObject OpponentRaceItemPrefab;
    public GameObject TimePrefab;
    public GameObject DifficultyPrefab;
    public GameObject NumberPrefab;
    public GameObject RelayHeaderPrefab;
    public FullScreenFlash Flash;

    // Results screen behaviour
    public float FlashAnimStartDelay;
    /// <summary>
    /// Gap in seconds between successive race-flash events in the generated RelayRaceFlash clip.
    /// </summary>
    public float FlashAnimEventTime = 0.1f;
    /// <summary>
    /// Added to the time of the last flash event to place the RelayCompletedRace event; see
    /// GenerateFlashAnimation for a worked example.
    /// </summary>
    public float FlashAnimCombineOffset;
    /// <summary>
    /// Compared against loadingTimer, which accumulates Time.deltaTime in seconds while in
    /// LoadingSnapshots.
    /// </summary>
    public float TimeoutBeforeLoadingSpinner;
    /// <summary>
    /// Once loadingTimer passes this, the screen proceeds even if TexturesLoaded still returns
    /// false.
    /// </summary>
    public float TimeoutBeforeSkipLoading;
    /// <summary>
    /// Unscaled row height; LayoutResults multiplies it by the y scale of PlayerRacesParent.
    /// </summary>
    public float RaceItemHeight;
    public float RaceItemWidth;
    public float TimePositionLerp;
    public float TimesVerticalOffset;
    public float NumbersVerticalOffset;
    public float BottomBarHeight;
    public float TotalTimesHeight;
    public float TotalTimesOffset;
    public float VSOverlayOffset;

    /// <summary>
    /// Tinted with the tier colour of the next race, only while races remain.
    /// </summary>
    public SpriteRoot[] TierColouredSprites;

    // Local variables
    private int raceCount;
    private int racesDone;
    /// <summary>
    /// Starts true; HideResults and ShowResults flip it so the z shift of 10 is applied at most
    /// once in each direction.
    /// </summary>
    private bool resultsVisible = true;
    /// <summary>
    /// Created only when racesDone &lt; raceCount, so it stays null once all races are done; the
    /// Init/Animate difficulty helpers check for null.
    /// </summary>
    private RelayRaceDifficulty difficulty;
    private float loadingTimer;

    // Race items
    private List<RelayRaceItemPlayer> playerItems = new List<RelayRaceItemPlayer>();
    private List<RelayRaceItemOpponent> opponentItems = new List<RelayRaceItemOpponent>();
    private List<RelayRaceTime> playerTimes = new List<RelayRaceTime>();
    private List<RelayRaceTime> opponentTimes = new List<RelayRaceTime>();
    private List<RelayRaceNumber> raceNumbers = new List<RelayRaceNumber>();

    private bool playerWon = false;
    private RelayRaceTime playerTotalTime;
    private RelayRaceTime opponentTotalTime;
    private RelayHeader relayHeader;

    /// <summary>
    /// Copied from zAlreadyOnStack in OnActivate; true means the screen came back from a race
    /// rather than being freshly pushed.
    /// </summary>
    private bool returningToScreen = false;

    public override ScreenID ID
    {
        get { return ScreenID.RelayResults; }
    }

    /// <summary>
    /// Back is allowed only before any race of the relay has been run, and never for a random
    /// relay.
    /// </summary>
    public override bool HasBackButton()
    {
        return racesDone == 0 && !RaceEventInfo.Instance.CurrentEvent.IsRandomRelay();
    }

    /// <summary>
    /// Instantiates every result object, fills the per-race lists, computes the totals and sets the
    /// label and result texts; LayoutResults must run afterwards because it positions the children
    /// created here.
    /// </summary>
    private void SetupResultPrefabs( RaceEventData relayEvent )
    {
        float playerTotalRaceTime = 0;  // running total of race times for results calculation in next step
        float opponentTotalRaceTime = 0;    // running total of race times for results calculation in next step

        // Passed to each race item so it knows whether any race has been run yet.
        bool racesDoneGreaterThanZero = racesDone > 0;

        // Each pass creates five objects (two race items, two times, one number) under their
        // parents, in race order.
        for (int i = 0; i < RelayManager.GetRaceCount(relayEvent); ++i)
        {
            float playerRaceTime = RelayManager.GetHumanRaceTime(i);
            float opponentRaceTime = RelayManager.GetAiRaceTime(i);

            playerTotalRaceTime += playerRaceTime;  
            opponentTotalRaceTime += opponentRaceTime;  

            RelayRaceItemPlayer newPlayerItem = GameObjectHelper.InstantiatePrefab<RelayRaceItemPlayer>(PlayerRaceItemPrefab, PlayerRacesParent);
            RelayRaceItemOpponent newOpponentItem = GameObjectHelper.InstantiatePrefab<RelayRaceItemOpponent>(OpponentRaceItemPrefab, OpponentRacesParent);
            RelayRaceTime newPlayerTime = GameObjectHelper.InstantiatePrefab<RelayRaceTime>(TimePrefab, PlayerTimesParent);
            RelayRaceTime newOpponentTime = GameObjectHelper.InstantiatePrefab<RelayRaceTime>(TimePrefab, OpponentTimesParent);
            RelayRaceNumber newNumber = GameObjectHelper.InstantiatePrefab<RelayRaceNumber>(NumberPrefab, NumbersParent);

            // True for races before the most recently completed one: with racesDone 3, races 0 and
            // 1 get TimeState.New and race 2 (just finished) and the rest get TimeState.Time.
            bool raceIsDifferenceTime     = i < racesDone - 1;
            RelayRaceTime.TimeState state = raceIsDifferenceTime ? RelayRaceTime.TimeState.New : RelayRaceTime.TimeState.Time;

            // Ties go to the player: the player flag is playerTime <= opponentTime and the
            // opponent flag is the strict opposite, so exactly one side is flagged per race.
            newPlayerItem.Setup(relayEvent, i, racesDoneGreaterThanZero, playerRaceTime <= opponentRaceTime);
            newOpponentItem.Setup(relayEvent, i, racesDoneGreaterThanZero, playerRaceTime > opponentRaceTime);
            newPlayerTime.Setup(playerRaceTime, 0, state, i < racesDone - 1);
            newOpponentTime.Setup(opponentRaceTime, 0, state, i < racesDone - 1);
            newNumber.Setup(i, racesDone, raceCount);

            playerItems.Add(newPlayerItem);
            opponentItems.Add(newOpponentItem);
            playerTimes.Add(newPlayerTime);
            opponentTimes.Add(newOpponentTime);
            raceNumbers.Add(newNumber);
        }

        // Total race times
        RelayRaceTime totalPlayerTime = GameObjectHelper.InstantiatePrefab<RelayRaceTime>(TimePrefab, PlayerTotalTimeParent);
        RelayRaceTime totalOpponentTime = GameObjectHelper.InstantiatePrefab<RelayRaceTime>(TimePrefab, OpponentTotalTimeParent);
        // With more than one race done the totals show a difference against the latest race;
        // otherwise they show a plain time with a difference of 0.
        bool racesDoneGreaterThanOne = racesDone > 1;
        RelayRaceTime.TimeState totalState = racesDoneGreaterThanOne ? RelayRaceTime.TimeState.Difference : RelayRaceTime.TimeState.Time;
        // Reads the time of the race at index racesDone - 1, the latest completed one, not an
        // earlier total.
        float previousPlayerTotal   = racesDoneGreaterThanOne ? RelayManager.GetHumanRaceTime(racesDone - 1) : 0;
        float previousOpponentTotal = racesDoneGreaterThanOne ? RelayManager.GetAiRaceTime(racesDone - 1) : 0;
        // Example: a summed player total of 62.0 with 32.0 for the latest race gives a difference
        // of 30.0.
        float playerTotalDifference   = playerTotalRaceTime - previousPlayerTotal;
        float opponentTotalDifference = opponentTotalRaceTime - previousOpponentTotal;

        totalPlayerTime.Setup( playerTotalRaceTime, playerTotalDifference, totalState, false);
        totalOpponentTime.Setup( opponentTotalRaceTime, opponentTotalDifference, totalState, false);

        // Both labels start as dashes; the real totals are shown through playerTotalTime and
        // opponentTotalTime.
        TotalTimeLabelLeft.Text = LocalisationManager.Translate("TEXT_STATS_SCREEN_TOTAL_TIME") + " ----";
        TotalTimeLabelRight.Text = "----";

        playerTotalTime = totalPlayerTime;
        opponentTotalTime = totalOpponentTime;

        // Difficulty meter
        if (racesDone < raceCount)
        {
            difficulty = GameObjectHelper.InstantiatePrefab<RelayRaceDifficulty>(DifficultyPrefab, DifficultyParent);
            difficulty.Setup(relayEvent, racesDone, 0, false, returningToScreen);
            NextButton.RaceText.Text = LocalisationManager.Translate("TEXT_BUTTON_RACE");
            Color tierColor = relayEvent.Group.RaceEvents[racesDone].GetHumanTierColor();
            foreach (SpriteRoot root in TierColouredSprites)
                root.SetColor(tierColor);
        }

        // Header
        var descriptor = TierXManager.Instance.ThemeDescriptor;

        // The header colour comes from the current theme's layout details rather than from the
        // event.
        DataSerialization.ThemeOptionLayoutDetails layoutDetails = ThemeLayoutExtension.GetThemeOptionLayoutDetails( descriptor );
        relayHeader = GameObjectHelper.InstantiatePrefab<RelayHeader>(RelayHeaderPrefab, HeaderParent);
        relayHeader.Setup(racesDone, raceCount, ColorExtensions.AsUnityColor(layoutDetails.Colour));

        // Winner or loser text
        playerWon = RelayManager.HumanWon();
        
        // On the final results the opponent text is singular for a switch-back race and plural
        // otherwise.
        if (racesDone == raceCount )
        {
            if (playerWon)
            {
                PlayerResult.Text = LocalisationManager.Translate("TEXT_RESULTS_WINNER");
                OpponentResult.Text = relayEvent.SwitchBackRace ? LocalisationManager.Translate("TEXT_RESULTS_LOSER") : LocalisationManager.Translate("TEXT_RESULTS_LOSERS") ;         
            }
            else
            {
                PlayerResult.Text = LocalisationManager.Translate("TEXT_RESULTS_LOSER");
                OpponentResult.Text = relayEvent.SwitchBackRace ? LocalisationManager.Translate("TEXT_RESULTS_WINNER") : LocalisationManager.Translate("TEXT_RESULTS_WINNERS");
            }
            // Replaces the Race text set above, since no race remains.
            NextButton.RaceText.Text = LocalisationManager.Translate("TEXT_MENU_ICON_NEXT");
        }
    }

    /// <summary>
    /// Positions are applied with Translate, so each call moves objects relative to where they
    /// already are rather than setting absolute positions.
    /// </summary>
    private void LayoutResults()
    {
        // Placement of results on the screen. Could be done better with a GridLayout
        // Parent game-objects and PositionItemsInGrid calls but the design will always
        // be rigid in this respect and per-item modification is required

        // vertical variables
        float verticalOffset    = 0;
        float scaleFactor       = PlayerRacesParent.transform.localScale.y;
        // Negative so that each successive row moves down the screen.
        float itemHeight         = -scaleFactor * RaceItemHeight;
        // Shifts the block to account for the bottom bar, the nav bar height and the totals row
        // beneath the races.
        float topOffset         = 0.5f * (BottomBarHeight - CommonUI.Instance.NavBar.GetHeight() + scaleFactor * TotalTimesHeight);
        // Half the height of all rows, so the first row starts above centre. Example: scale 1,
        // RaceItemHeight 40, 5 races gives 100, and rows land at 100, 60, 20, -20, -60 before
        // topOffset is added.
        float raceItemsTotHeight        = 0.5f * scaleFactor * RaceItemHeight * raceCount;
        float raceItemsHeightOffset     = raceItemsTotHeight + topOffset;
        float timesVerticalOffset       = scaleFactor * TimesVerticalOffset + raceItemsHeightOffset;
        float totalTimeVerticalOffset   = scaleFactor * TotalTimesOffset;
        float numbersVerticalOffset     = scaleFactor * NumbersVerticalOffset + raceItemsHeightOffset;
        float vsOverlayVerticalOffset   = VSOverlayOffset * scaleFactor;

        // Relies on child i of each parent being race i, which holds because SetupResultPrefabs
        // instantiates them in race order.
        for (int i = 0; i < raceCount; ++i)
        {
            PlayerRacesParent.transform.GetChild(i).Translate(0, verticalOffset + raceItemsHeightOffset, 0);
            OpponentRacesParent.transform.GetChild(i).Translate(0, verticalOffset + raceItemsHeightOffset, 0);
            PlayerTimesParent.transform.GetChild(i).Translate(0, verticalOffset + timesVerticalOffset, 0);
            OpponentTimesParent.transform.GetChild(i).Translate(0, verticalOffset + timesVerticalOffset, 0);
            NumbersParent.transform.GetChild(i).Translate(0, verticalOffset + numbersVerticalOffset, 0);
            verticalOffset += itemHeight;
        }
        // After the loop verticalOffset equals raceCount * itemHeight, so the totals sit one row
        // below the last race plus TotalTimesOffset.
        PlayerTotalTime.transform.Translate(0, verticalOffset + timesVerticalOffset + totalTimeVerticalOffset , 0);
        OpponentTotalTime.transform.Translate(0, verticalOffset + timesVerticalOffset + totalTimeVerticalOffset, 0);

        // Pick item - Rings this offset from the top item to the new pick
        if (racesDone < raceCount)
        {
            // The pick overlay rings the next race, at row racesDone.
            float pickOffset = itemHeight * racesDone;
            // raceCount / 2 is integer division: 5 races put the VS overlay on row 2, 4 races on
            // row 2 as well.
            float vsOffset = itemHeight * (raceCount / 2) + vsOverlayVerticalOffset;
            RaceItemOverlay.transform.Translate(0, pickOffset + raceItemsHeightOffset, 0);
            VSOverlay.transform.Translate(0, vsOffset + raceItemsHeightOffset, 0);
        }
        else
        {
            // If we have completed all races, elevate the race item overlay above the indicators
            RaceItemOverlay.transform.Translate(0, 0, 10.0f);
        }

        // General Completed overlay - Rings the race item items up to the most recently completed one. 
        if (racesDone > 0)
        {
            // Rings the latest completed race at row racesDone - 1, using the same extra offset as
            // the VS overlay.
            float completedOffset = itemHeight * (racesDone - 1) + vsOverlayVerticalOffset;
            CompleteOverlay.transform.Translate(0, completedOffset + raceItemsHeightOffset, 0);
        }

        // horizontal variables
        float horzScale = PlayerRacesParent.transform.localScale.x;
        // Space left over once the two race-item columns are taken from the screen width.
        float racesOffsetX = GUICamera.Instance.ScreenWidth - (horzScale * RaceItemWidth * 2);  // horizontal gap between player/opp times
        // Example: width 1000, scale 1, RaceItemWidth 300 leaves 400; with TimePositionLerp 0.5
        // each time moves 100 outward, left for the player and right for the opponent.
        float timeOffset = TimePositionLerp * 0.5f * racesOffsetX;
       
        for (int i = 0; i < raceCount; ++i)
        {
            PlayerTimesParent.transform.GetChild(i).Translate(-timeOffset, 0, 0);
            OpponentTimesParent.transform.GetChild(i).Translate(timeOffset, 0, 0);
        }
        
        PlayerTotalTime.transform.Translate(-timeOffset, 0, 0);
        OpponentTotalTime.transform.Translate(timeOffset, 0, 0);
    }

    /// <summary>
    /// Order matters: returningToScreen, racesDone and raceCount must be set before
    /// SetupResultPrefabs uses them, the objects must exist before LayoutResults and the flash
    /// clip, and the state machine is started last.
    /// </summary>
    public override void OnActivate(bool zAlreadyOnStack)
    {
        base.OnActivate(zAlreadyOnStack);
        returningToScreen = zAlreadyOnStack;
        
        RaceEventData relayEvent = RaceEventInfo.Instance.CurrentEvent;
        
        racesDone = RelayManager.GetRacesDone();
        raceCount = RelayManager.GetRaceCount();
        SetupResultPrefabs(relayEvent);
        LayoutResults();

        // The exit button appears only mid-relay: hidden before the first race and after the last.
        if (racesDone > 0 && racesDone < raceCount)
        {
            ExitButton.ForceAwake();
            ExitButton.Runtime.CurrentState = BaseRuntimeControl.State.Active;
            ExitButton.Show(true);
        }
        else
        {
            ExitButton.Show(false);
        }

        CSRScreenManager.Instance.CheckerGradientBackground.SetFade(0.2f);

        LoadingScreenManager.Instance.DisableScreenBlackout();

        // Builds the RelayRaceFlash clip for this racesDone count; it is played later from the
        // AnimatingCompletedRace state.
        GenerateFlashAnimation(racesDone, FlashAnimStartDelay, FlashAnimEventTime, FlashAnimCombineOffset);

        BlockTutorialBubbles();

        // Starts the state machine; Update moves it on to LoadingSnapshots on the next frame.
        SwitchState(ScreenState.Initialise);
    }

    /// <summary>
    /// Moves every result group by the same offset; HideResults and ShowResults use it with equal
    /// and opposite z offsets.
    /// </summary>
    private void TranslateResults(Vector3 offset)
    {
        PlayerRacesParent.transform.Translate(offset);
        OpponentRacesParent.transform.Translate(offset);
        PlayerTimesParent.transform.Translate(offset);
        OpponentTimesParent.transform.Translate(offset);
        NumbersParent.transform.Translate(offset);
        PlayerTotalTime.transform.Translate(offset);
        OpponentTotalTime.transform.Translate(offset);
        RaceItemOverlay.transform.Translate(offset);
        VSOverlay.transform.Translate(offset);
        DifficultyParent.transform.Translate(offset);
        HeaderParent.transform.Translate(offset);
    }

    /// <summary>
    /// Pushes the results 10 units along z while snapshots load; the flag makes repeated calls a
    /// no-op.
    /// </summary>
    private void HideResults()
    {
        if (resultsVisible)
        {
            TranslateResults(new Vector3(0.0f, 0.0f, 10));
            resultsVisible = false;
        }
    }

    private void ShowResults()
    {
        if (!resultsVisible)
        {
            TranslateResults(new Vector3(0.0f, 0.0f, -10));
            resultsVisible = true;
        }
    }

    /// <summary>
    /// Jumps the screen's named animation straight to its last frame, used to freeze an end state.
    /// </summary>
    public void FinishRelayAnim(string animationName)
    {
        AnimationUtils.PlayLastFrame(GetComponent<Animation>(), animationName);    
    }

    /// <summary>
    /// Plays a named animation on this screen; the generated clip calls it by name through an
    /// animation event.
    /// </summary>
    public void PlayRelayAnim(string animationName)
    {
        AnimationUtils.PlayAnim(GetComponent<Animation>(), animationName);
    }

    /// <summary>
    /// Builds a legacy clip that carries only events. Example with startDelay 0.5, step 0.1,
    /// racesDone 3: flashes and sounds for races 0 and 1 fire at 0.5 and 0.6, the loop leaves
    /// timeOffset at 0.7, and RelayCompletedRace fires at 0.6 + combineOffset, on the last flash.
    /// With racesDone 1 there are no flashes and it fires at 0.4 + combineOffset.
    /// </summary>
    private void GenerateFlashAnimation(int racesDone, float startDelay, float eventStepTime, float combineOffset)
    {
        AnimationClip clip = new AnimationClip();
        clip.legacy = true;
        float timeOffset = startDelay;

        // Flash the reveal of each completed race item
        for (int i = 0; i < racesDone - 1; i++)
        {
            // Unity calls the method named in functionName on this GameObject's components when
            // playback reaches e.time, passing intParameter as the race index.
            AnimationEvent e = new AnimationEvent();
            e.functionName = "AnimateRaceFlash";
            e.intParameter = i;
            e.time = timeOffset;
            clip.AddEvent(e);

            AnimationEvent audio = new AnimationEvent();
            audio.time = timeOffset;
            audio.functionName = "PlaySound";
            audio.stringParameter = "RelayFlash";
            clip.AddEvent(audio);

            timeOffset += eventStepTime;
        }

        //Play the RelayCompletedRace animation which animates the new completed race
        //then adds the difference time as well as play the grey out and flash animations 
        AnimationEvent completedRace = new AnimationEvent();
        completedRace.functionName = "PlayRelayAnim";
        completedRace.stringParameter = "RelayCompletedRace";
        completedRace.time = timeOffset - eventStepTime + combineOffset;
        clip.AddEvent(completedRace);

        // Put on its own layer so it is not in the same layer as the generated clip that triggers
        // it.
        GetComponent<Animation>()["RelayCompletedRace"].layer = 1;
        // Registered under the name that SwitchState plays in AnimatingCompletedRace.
        GetComponent<Animation>().AddClip(clip, "RelayRaceFlash");
    }

    /// <summary>
    /// Freezes every animation at its end state for a screen that is being returned to, then shows
    /// the results and switches state, taking a few frames because it yields.
    /// </summary>
    private IEnumerator CooldownAnimationsAndSwitchState(ScreenState nextState)
    {
        // We may be returning to the screen from a race, in which case some animations are still
        // playing - TimeFlash etc, while the end state needs to be frozen in. Stopping the anim, then
        // playing-on certain parts, then finishing the required animations
        GetComponent<Animation>().Stop();

        // With no race done, difficulty exists as long as raceCount > 0, because
        // SetupResultPrefabs creates it whenever racesDone < raceCount.
        if (racesDone == 0)
        {
            // Presenting back with nothing completed, so don't cooldown - just finish animations
            FinishRelayAnim("RelayIntro");

            for (int i = 0; i < raceCount; ++i)
            {
                playerItems[i].FinishRaceAnim("RelayUpgradeButtonIn");
                opponentItems[i].FinishRaceAnim("RelayOpponentIntro");
                playerTimes[i].FinishTimeAnim("RelayTimeIntro");
                opponentTimes[i].FinishTimeAnim("RelayTimeIntro");
                raceNumbers[i].FinishNumberAnim("RelayNumberIntro");
            }

            relayHeader.FinishHeaderAnim("RelayHeaderIntro");
            // When returning, the difficulty meter is only primed for its update animation, which
            // AnimatingReturnToScreen plays afterwards.
            if (returningToScreen)
            {
                difficulty.InitDifficultyAnim("RelayDifficultyUpdate");
            }
            else
            {
                difficulty.FinishDifficultyAnim("RelayDifficultyIntro");
                difficulty.SetBaseColorToTarget();
            }

            playerTotalTime.FinishTimeAnim("RelayTotalTimeIntro");
            opponentTotalTime.FinishTimeAnim("RelayTotalTimeIntro");
        }
        else
        {
            FinishRelayAnim("RelayCompletedRace");

            // Always finish already completed
            for (int i = 0; i < racesDone; ++i)
            {
                playerItems[i].FinishRaceAnim("RelayPlayerComplete");
                opponentItems[i].FinishRaceAnim("RelayOpponentComplete");
                playerTimes[i].FinishTimeAnim("RelayTimeFlash");
                opponentTimes[i].FinishTimeAnim("RelayTimeFlash");
                playerTimes[i].SwitchState(RelayRaceTime.TimeState.New);
                opponentTimes[i].SwitchState(RelayRaceTime.TimeState.New);
            }

            // Waits one frame between finishing the completed rows and finishing the current and
            // remaining rows.
            yield return null;

            // Index racesDone is the next race to run; rows after it only need their intro
            // finished.
            if (racesDone < raceCount)
            {
                // Current
                FinishRelayAnim("RelayCurrentRace");
                playerItems[racesDone].FinishRaceAnim("RelayPlayerCurrent");
                opponentItems[racesDone].FinishRaceAnim("RelayOpponentCurrent");
                playerTimes[racesDone].FinishTimeAnim("RelayTimeCurrent");
                opponentTimes[racesDone].FinishTimeAnim("RelayTimeCurrent");

                // Rest
                for (int i = racesDone + 1; i < raceCount; ++i)
                {
                    playerItems[i].FinishRaceAnim("RelayPlayerIntro");
                    opponentItems[i].FinishRaceAnim("RelayOpponentIntro");
                    playerTimes[i].FinishTimeAnim("RelayTimeIntro");
                    opponentTimes[i].FinishTimeAnim("RelayTimeIntro");
                }

                // Safe to use difficulty here because this branch requires racesDone < raceCount.
                difficulty.FinishDifficultyAnim("RelayDifficultyUpdate");
                difficulty.SetBaseColorToTarget();
                StartStarburstLoop();
            }
            else
            {
                // With all races done the end state is the winner or loser animation, plus the
                // numbers' intro.
                if (playerWon)
                {
                    FinishRelayAnim("RelayWinner");
                }
                else
                {
                    FinishRelayAnim("RelayLoser");
                }

                for (int i = 0; i < raceCount; ++i)
                {
                    raceNumbers[i].FinishNumberAnim("RelayNumberIntro");
                }
            }

            // In both completed cases the header and totals end in their update/flash state and
            // the totals switch to TimeState.New.
            relayHeader.FinishHeaderAnim("RelayHeaderUpdate");
            playerTotalTime.FinishTimeAnim("RelayTotalTimeFlash");
            opponentTotalTime.FinishTimeAnim("RelayTotalTimeFlash");
            playerTotalTime.SwitchState(RelayRaceTime.TimeState.New);
            opponentTotalTime.SwitchState(RelayRaceTime.TimeState.New);
        }
        
        // One more frame before the results are moved back into view and the next state begins.
        yield return null;

        ShowResults();
        SwitchState(nextState);
    }

	// Starburst loop
    public void StartStarburstLoop()
    {
        Animation anim = Starburst.GetComponent<Animation>();
        AnimationUtils.PlayAnim(anim);
    }

    private void FinishAnimations()
    {
        SwitchState(ScreenState.Finished);
    }

    private void InitDifficultyIntroAnim()
    {
        if (difficulty != null)
        {
            difficulty.InitDifficultyAnim("RelayDifficultyIntro");
        }
    }

    /// <summary>
    /// Picks the static-rating variant when the old and new ratings are equal, so only the meter
    /// moves, not the rating.
    /// </summary>
    private void InitDifficultyUpdateAnim()
    {
        if (difficulty != null)
        {
            if (difficulty.OldDifficultyRating == difficulty.DifficultyRating)
            {
                difficulty.InitDifficultyAnim("RelayDifficultyUpdateStaticRating");
            }
            else
            {
                difficulty.InitDifficultyAnim("RelayDifficultyUpdate");
            }
        }
    }

    private void AnimateRaceDifficultyIntro()
    {
        if (difficulty != null)
        {
            difficulty.PlayDifficultyAnim("RelayDifficultyIntro");
        }
    }

    /// <summary>
    /// Plays nothing when the difficulty has not changed at all, and the static-rating variant when
    /// only the rating is unchanged.
    /// </summary>
    private void AnimateRaceDifficultyUpdate()
    {
        if (difficulty != null && !difficulty.NoChangeInDifficulty())
        {
            if (difficulty.NoChangeInRating())
            {
                difficulty.PlayDifficultyAnim("RelayDifficultyUpdateStaticRating");
            }
            else
            {
                difficulty.PlayDifficultyAnim("RelayDifficultyUpdate");
            }
        }
    }

    /// <summary>
    /// Primes every row and both totals at the start of their intro animations; AnimateRaceIntro
    /// and AnimateTotalTimeIntro then play them.
    /// </summary>
    private void InitRaceIntroAnims()
    {
        for (int i = 0; i < raceCount; ++i)
        {
            playerItems[i].InitRaceAnim("RelayPlayerIntro");
            opponentItems[i].InitRaceAnim("RelayOpponentIntro");
            playerTimes[i].InitTimeAnim("RelayTimeIntro");
            opponentTimes[i].InitTimeAnim("RelayTimeIntro");
            raceNumbers[i].InitNumberAnim("RelayNumberIntro");
        }

        playerTotalTime.InitTimeAnim("RelayTotalTimeIntro");
        opponentTotalTime.InitTimeAnim("RelayTotalTimeIntro");
    }

    /// <summary>
    /// Indices at or above raceCount are ignored, so a clip can fire more intro events than there
    /// are races.
    /// </summary>
    public void AnimateRaceIntro(int raceIndex)
    {
        if (raceIndex < raceCount)
        {
            playerItems[raceIndex].PlayRaceAnim("RelayPlayerIntro");
            opponentItems[raceIndex].PlayRaceAnim("RelayOpponentIntro");
            playerTimes[raceIndex].PlayTimeAnim("RelayTimeIntro");
            opponentTimes[raceIndex].PlayTimeAnim("RelayTimeIntro");
            raceNumbers[raceIndex].PlayNumberAnim("RelayNumberIntro");
        }
    }

    public void AnimateTotalTimeIntro()
    {
        playerTotalTime.PlayTimeAnim("RelayTotalTimeIntro");
        opponentTotalTime.PlayTimeAnim("RelayTotalTimeIntro");
    }

    public void AnimateNumbersFinished()
    {
        for (int i = 0; i < raceCount; ++i)
        {
            raceNumbers[i].PlayNumberAnim("RelayNumberFinished");
        }
    }

    public void AnimateNumbersOutro()
    {
        for (int i = 0; i < raceCount; ++i)
        {
            raceNumbers[i].PlayNumberAnim("RelayNumberOutro");
        }
    }

    /// <summary>
    /// Index racesDone must be below raceCount; this state is reached only when a race remains.
    /// </summary>
    private void InitRaceCurrentAnims()
    {
        playerItems[racesDone].InitRaceAnim("RelayPlayerCurrent");
        opponentItems[racesDone].InitRaceAnim("RelayOpponentCurrent");
        playerTimes[racesDone].InitTimeAnim("RelayTimeCurrent");
        opponentTimes[racesDone].InitTimeAnim("RelayTimeCurrent");
    }

    public void AnimateRaceCurrent()
    {
        playerItems[racesDone].PlayRaceAnim("RelayPlayerCurrent");
        opponentItems[racesDone].PlayRaceAnim("RelayOpponentCurrent");
        playerTimes[racesDone].PlayTimeAnim("RelayTimeCurrent");
        opponentTimes[racesDone].PlayTimeAnim("RelayTimeCurrent");
    }

    /// <summary>
    /// Reached by name from the events that GenerateFlashAnimation adds, with raceIndex taken from
    /// the event's intParameter.
    /// </summary>
    public void AnimateRaceFlash(int raceIndex)
    {
        playerItems[raceIndex].PlayRaceAnim("RelayPlayerFlash");
        opponentItems[raceIndex].PlayRaceAnim("RelayOpponentFlash");
        playerTimes[raceIndex].PlayTimeAnim("RelayTimeFlash");
        opponentTimes[raceIndex].PlayTimeAnim("RelayTimeFlash");
    }

    /// <summary>
    /// Greys out the last row's times, at index raceCount - 1.
    /// </summary>
    public void AnimateFinalTimeGreyout()
    {
        playerTimes[raceCount - 1].PlayTimeAnim("RelayTimeGreyout");
        opponentTimes[raceCount - 1].PlayTimeAnim("RelayTimeGreyout");
    }

    public void AnimateTotalTimeFlash()
    {
        playerTotalTime.PlayTimeAnim("RelayTotalTimeFlash");
        opponentTotalTime.PlayTimeAnim("RelayTotalTimeFlash");
    }

    /// <summary>
    /// Example with racesDone 2 of 4: row 1 is primed for the complete animation, row 0 switches to
    /// TimeState.New and jumps to its complete end, and rows 2 and 3 jump to their intro end.
    /// </summary>
    private void InitRaceCompletedAnim()
    {
        if (racesDone > 0)
        {
            int raceIndex = racesDone - 1;
            playerItems[raceIndex].InitRaceAnim("RelayPlayerComplete");
            opponentItems[raceIndex].InitRaceAnim("RelayOpponentComplete");
            playerTimes[raceIndex].InitTimeAnim("RelayTimeComplete");
            opponentTimes[raceIndex].InitTimeAnim("RelayTimeComplete");

            for (int i = 0; i < raceIndex; ++i)
            {
                playerTimes[i].SwitchState(RelayRaceTime.TimeState.New);
                opponentTimes[i].SwitchState(RelayRaceTime.TimeState.New);

                playerTimes[i].FinishTimeAnim("RelayTimeComplete");
                opponentTimes[i].FinishTimeAnim("RelayTimeComplete");
            }

            for (int i = racesDone; i < raceCount; ++i)
            {
                playerTimes[i].FinishTimeAnim("RelayTimeIntro");
                opponentTimes[i].FinishTimeAnim("RelayTimeIntro");
            }
        }
    }

    public void AnimateRaceCompleted()
    {
        if (racesDone > 0)
        {
            int raceIndex = racesDone - 1;
            playerItems[raceIndex].PlayRaceAnim("RelayPlayerComplete");
            opponentItems[raceIndex].PlayRaceAnim("RelayOpponentComplete");
            playerTimes[raceIndex].PlayTimeAnim("RelayTimeComplete");
            opponentTimes[raceIndex].PlayTimeAnim("RelayTimeComplete");
        }
    }

    /// <summary>
    /// Plays the given animation on every player item, but only before any race has been run.
    /// </summary>
    public void AnimateUpgradeButtons(string animation)
    {
        if (racesDone == 0)
        {
            for (int i = 0; i < playerItems.Count; ++i )
            {
                playerItems[i].PlayRaceAnim(animation);
            }
        }
    }
    
    public void InitHeaderIntroAnim()
    {
        relayHeader.InitHeaderAnim("RelayHeaderIntro");
    }

    public void InitHeaderUpdateAnim()
    {
        relayHeader.InitHeaderAnim("RelayHeaderUpdate");
    }
    
    public void AnimateHeader(string animation)
    {
        relayHeader.PlayHeaderAnim(animation);
    }

    public void SetTotalTimesState(RelayRaceTime.TimeState state)
    {
        playerTotalTime.SwitchState(state);
        opponentTotalTime.SwitchState(state);
    }

    public void AnimateFullScreenFlash() 
    {
        Flash.StartFlashAnimation();
    }

    /// <summary>
    /// Records the new state and runs its entry actions; some states immediately chain into
    /// another.
    /// </summary>
    private void SwitchState(RelayResultsScreen.ScreenState nextState)
    {
        CurrentState = nextState;

        switch (nextState)
        {
            case ScreenState.Initialise:
                // A freshly pushed screen primes header and difficulty animations, intro on the
                // first visit and update afterwards; a returning screen skips this because the
                // cooldown coroutine finishes them.
                if (!returningToScreen)
                {
                    if (racesDone == 0)
                    {
                        InitDifficultyIntroAnim();
                        InitHeaderIntroAnim();
                    }
                    else
                    {
                        InitDifficultyUpdateAnim();
                        InitHeaderUpdateAnim();
                    }
                }

                // Results stay pushed back until loading completes; Update or the cooldown
                // coroutine calls ShowResults.
                HideResults();
                break;

            case ScreenState.LoadingSnapshots:
                loadingTimer = 0;
                break;

            case ScreenState.AnimationCooldown:
                // The coroutine ends by switching to AnimatingReturnToScreen.
                StartCoroutine(CooldownAnimationsAndSwitchState(ScreenState.AnimatingReturnToScreen));
                break;
                
            case ScreenState.AnimatingIntro:
                InitRaceIntroAnims();
                PlayRelayAnim("RelayIntro");
                break;

            case ScreenState.AnimatingCurrentRace:
                InitRaceCurrentAnims(); 
                PlayRelayAnim("RelayCurrentRace");               
                break;

            case ScreenState.AnimatingCompletedRace:
                InitRaceCompletedAnim();
                PlayRelayAnim("RelayRaceFlash");
                break;

            // Layer 2 places the ending animation above RelayCompletedRace on layer 1.
            case ScreenState.AnimatingWinnerLoser:
                if (playerWon)
                {
                    GetComponent<Animation>()["RelayWinner"].layer = 2;
                    PlayRelayAnim("RelayWinner");
                }
                else
                {
                    GetComponent<Animation>()["RelayLoser"].layer = 2;
                    PlayRelayAnim("RelayLoser");
                }
                break;

            // Entered from OnNextButton before the first race; when its animation ends
            // OnAnimationFinished moves to FinishedGotoRace and Update starts the race.
            case ScreenState.AnimatingEntryRace:
                BlockTutorialBubbles();
                InitRaceCurrentAnims();
                PlayRelayAnim("RelayCurrentRace");
                break;

            case ScreenState.AnimatingReturnToScreen:
                AnimateRaceDifficultyUpdate();
                // Does not wait for the difficulty animation; the screen counts as finished at
                // once.
                SwitchState(ScreenState.Finished);
                break;

            case ScreenState.Finished:
                // Tutorial bubbles, blocked in OnActivate and in AnimatingEntryRace, are released
                // only on reaching Finished.
                UnblockTutorialBubbles(true);
                break;

            case ScreenState.FinishedGotoRace:
            case ScreenState.GoneToRace:
                break;
        }
    }

    /// <summary>
    /// True only when every player snapshot and every opponent snapshot and avatar is loaded; true
    /// for empty lists.
    /// </summary>
    private bool TexturesLoaded()
    {
        foreach (RelayRaceItemPlayer player in playerItems)
        {
            if (!player.SnapshotIsLoaded)
                return false;
        }

        foreach (RelayRaceItemOpponent opponent in opponentItems)
        {
            if (!opponent.SnapshotIsLoaded || !opponent.AvatarIsLoaded)
                return false;
        }
        return true;
    }

    protected override void Update()
    {
        base.Update();

        switch (CurrentState)
        {
            // Leaves Initialise on the first frame after activation, so the results stay hidden
            // for at least that frame.
            case ScreenState.Initialise:
                SwitchState( ScreenState.LoadingSnapshots );
                break;

            case ScreenState.LoadingSnapshots:

                loadingTimer += Time.deltaTime;

                if (loadingTimer > TimeoutBeforeLoadingSpinner)
                {
                    LoadingSpinner.gameObject.SetActive(true);
                }

                // Example: with a spinner timeout of 0.5 and a skip timeout of 5, the spinner
                // shows after half a second and the screen proceeds after 5 seconds at the latest.
                if (TexturesLoaded() || loadingTimer > TimeoutBeforeSkipLoading)
                {
                    LoadingSpinner.gameObject.SetActive(false);

                    // A returning screen freezes its animations instead of replaying them; a fresh
                    // one plays the intro on the first visit or the completed-race chain
                    // otherwise.
                    if (returningToScreen)
                    {
                        SwitchState(ScreenState.AnimationCooldown);
                    }
                    else
                    {
                        if (racesDone == 0)
                        {
                            ShowResults();
                            SwitchState(ScreenState.AnimatingIntro);
                        }
                        else
                        {
                            ShowResults();
                            SwitchState(ScreenState.AnimatingCompletedRace);
                        }
                    }
                }
                break;

            // Moves on to GoneToRace right after GotoRace, so the race is started once.
            case ScreenState.FinishedGotoRace:
                GotoRace();
                SwitchState(RelayResultsScreen.ScreenState.GoneToRace);
                break;
        }
    }

    /// <summary>
    /// Advances the animation chain; calls in any state not listed here are ignored.
    /// </summary>
    public void OnAnimationFinished()
    {
        switch (CurrentState)
        {
            case ScreenState.AnimatingIntro:
                SwitchState(ScreenState.Finished);
                break;

            case ScreenState.AnimatingCurrentRace:
                SwitchState(ScreenState.Finished);
                break;

            case ScreenState.AnimatingCompletedRace:
                // After the completed-race flash, the final race leads to the winner/loser
                // animation and any other leads to the next-race animation.
                if (racesDone == raceCount)
                {
                    SwitchState(ScreenState.AnimatingWinnerLoser);
                }
                else
                {
                    SwitchState(ScreenState.AnimatingCurrentRace);
                }
                break;

            case ScreenState.AnimatingWinnerLoser:
                SwitchState(ScreenState.Finished);
                break;

            case ScreenState.AnimatingEntryRace:
                SwitchState(ScreenState.FinishedGotoRace);
                break;
        }
    }

    /// <summary>
    /// Relay data is reset and the screen popped only if the player confirms the quit popup.
    /// </summary>
    public void OnExitButton()
    {
        RelayManager.ShowConfirmQuitPopup( new PopUpButtonAction( 
            () => 
            {
                RelayManager.ResetRelayData();
                CSRScreenManager.Instance.PopScreen();
            }), false );
    }

    /// <summary>
    /// Ignores currentEvent and asks RelayManager for the next relay event.
    /// </summary>
    private RaceEventData GetNextEvent( RaceEventData currentEvent )
    {
        return RelayManager.GetNextRelayEvent();
    }

    void GotoRace()
    {
        VSDummy.BeginRace(null, VSDummy.eVSMode.International);
    }

    /// <summary>
    /// Ignored until the screen reaches Finished, so presses during loading or animation do
    /// nothing.
    /// </summary>
    public void OnNextButton()
    {
        if( CurrentState != ScreenState.Finished )
            return;

        RaceEventData currentEvent = RaceEventInfo.Instance.CurrentEvent;
        RaceEventData nextEvent = GetNextEvent( currentEvent );

        // With every race done, marks the results seen and replaces this screen with the rewards
        // screen.
        if (racesDone == raceCount)
        {
            RelayManager.SetResultsSeen();
            CSRScreenManager.Instance.PopScreen();
            CSRScreenManager.Instance.PushScreen(ScreenID.RaceRewards);
        }
        else
        {
            // The first race of a relay that is not a grind relay is gated: extreme difficulty
            // only shows a popup and no race starts, and failed pre-race conditions stop here too.
            // difficulty exists because racesDone 0 < raceCount.
            if (racesDone == 0 && !currentEvent.IsGrindRelay() )
            {
                if (difficulty.DifficultyRating == RaceEventDifficulty.Rating.Extreme)
                {
                    PopUp tutorialPopUp = new PopUp();
                    tutorialPopUp.Title = "TEXT_POPUPS_EXTREME_DIFFICULTY_TITLE";
                    tutorialPopUp.BodyText = "TEXT_POPUPS_EXTREME_DIFFICULTY_BODY";
                    tutorialPopUp.ConfirmText = "TEXT_BUTTON_BACK";
                    tutorialPopUp.BundledGraphicPath = PopUpManager.Instance.graphics_agentPrefab;
                    tutorialPopUp.ImageCaption = "TEXT_NAME_AGENT";

                    PopUpManager.Instance.TryShowPopUp(tutorialPopUp, PopUpManager.ePriority.Default, null);

                    return;    
                }

                if (!VSDummy.PreRaceConditionsMet(VSDummy.eVSMode.International))
                {
                    return;
                }
            }

            // The next event must be loaded into RaceEventInfo before either path below starts the
            // race.
            RaceEventInfo.Instance.PopulateFromRaceEvent(nextEvent, eCarTier.LimitedRelay, true);
            
            // The first race plays the entry animation before GotoRace runs from Update; later
            // races start straight away.
            if (racesDone == 0)
            {
                SwitchState(RelayResultsScreen.ScreenState.AnimatingEntryRace);
            }
            else
            {
                GotoRace();
            }
        }
    }

    /// <summary>
    /// Enter does the same as pressing Next, including the Finished gate.
    /// </summary>
    protected override void OnEnterPressed()
    {
        OnNextButton();
    }
}
