/*
 * Runs the bath-time sequence as a step machine over ActionList. OnStart shows the boy or girl
 * baby, fetches helper components and resets the props. It then either begins at Start or restores
 * a saved step. SetAction stores the step in CurrentAction and as a string in
 * KeepThisValue._CurrentStatBath, then calls that step's routine, which speaks a voice line and
 * lights a glow or pointer. Input comes through OnClick (pick an item or tap), OnTouchEnded
 * (release it) and TouchedWithThis (item touches a body region). Steps chain through Invoke delays
 * and tk2d animation-completion callbacks, and the last one loads the "ToothBrush" level.
 */
using UnityEngine;

public class BathRoom : InputHandler
{
    #region SerializeFields
    public GameObject CurrBarObj;
    /// <summary>
    /// Fetched from CurrBarObj in OnStart; every step and restore sets its value.
    /// </summary>
    private BarBehaviour CurrBar;

    public GameObject BabyBoy;
    public GameObject BabyGirl;
    public Transform ThingsCanHold;
    public GameObject TapController;
    public GameObject GlowControl;
    public GameObject VoiceHelper;
    public GameObject BigPointer;
    public GameObject BubbleControler;
    /// <summary>
    /// Slots as this class uses them: 0–1 toys; 2–3 tub-filling animations; 4–5 filled tub; 6
    /// running water; 7 bubbles; 8 the bottle prop moved for pour animations; 9 body foam; 10 head
    /// foam; 11 body overlay switched between Dart and Wet. The array must hold at least 12
    /// entries.
    /// </summary>
    public GameObject[] ThingsToControl;
    #endregion
    #region Private Field
    /// <summary>
    /// Values start at 1 and follow play order. ReadyInviroment compares steps with &gt;=, so
    /// reordering changes what a restore rebuilds. Saved steps are stored by name, so renaming a
    /// member breaks parsing of a saved name.
    /// </summary>
    private enum ActionList { Start = 1, PointToTap, WaterHot, WaterCold, ParfectWater, BubbleTime, SoapTime, ShampooTime, SpongeTime, ShowerTime, ToothBrush }
    private ActionList CurrentAction;
    private ToggleBtn TappedBtn;
    private BabyBathBehaviour babyScript;
    private BubbleControll bubbleScript;
    private bool hotWater;
    /// <summary>
    /// Input gate: TouchedWithThis returns at once while true. Step routines set it, and CanActNow
    /// (invoked one second later) or SetAction clears it.
    /// </summary>
    private bool ProssesIsRunning;
    private BigPointBehaviour pointerScript;
    /// <summary>
    /// Resting position of the bottle prop, captured in ResetStats and restored by each
    /// ItemUseAnimeBottle callback after a pour.
    /// </summary>
    private Vector3 UseAnimOldPoss;
    /// <summary>
    /// Alpha values in 0..1 for the body-foam and body-overlay sprites. They are reset at the
    /// sponge and shower steps and lowered per touch.
    /// </summary>
    private float foamMass = 1.0f;
    private float dartMass = 1.0f;
    private BathVoices voiceScript;
    #endregion

    void ShowHome()
    {
        PopupHome.gameObject.SetActive(true);
    }
    #region InputHandler implemintation
    public GameObject PopupHome;
    public GoogleAnalyticsV3 googleAnalytics;
    public override void OnStart()
    {
        // Starts hidden; ShowHome is the only place shown here that re-enables it.
        PopupHome.gameObject.SetActive(false);
        googleAnalytics.StartSession();
        googleAnalytics.LogScreen("Bath Room");

        //#1 Which Boy
        if (BabyChooser.BabyIsMale)
        {
            BabyBoy.SetActive(true);
            babyScript = BabyBoy.GetComponent<BabyBathBehaviour>();
            BabyGirl.SetActive(false);
        }
        else
        {
            BabyGirl.SetActive(true);
            babyScript = BabyGirl.GetComponent<BabyBathBehaviour>();
            BabyBoy.SetActive(false);
        }
        // Components must be fetched before ReadyInviroment, which uses CurrBar and bubbleScript.
        pointerScript = BigPointer.GetComponent<BigPointBehaviour>();
        bubbleScript = BubbleControler.GetComponent<BubbleControll>();
        voiceScript = VoiceHelper.GetComponent<BathVoices>();
        CurrBar = CurrBarObj.GetComponent<BarBehaviour>();

        // Hides the optional props first, so a restore re-enables only what the saved step needs.
        ResetStats();
        #region Auto Play System
        // The flag stays true until ExitLevel clears it. Re-entering the scene mid-bath therefore
        // restores rather than restarting.
        if (KeepThisValue._BathRoomStarted == false)
        {
            KeepThisValue._BathRoomStarted = true;
            SetAction(ActionList.Start);
        }
        else
        {
            // Example: a saved "SoapTime" parses case-insensitively to ActionList.SoapTime (value
            // 7). A string that is not a member name makes Enum.Parse throw.
            ActionList task = ParseEnum<ActionList>(KeepThisValue._CurrentStatBath);
            // The scene is rebuilt first, then SetAction runs the step's routine on top of it.
            ReadyInviroment(task);
            SetAction(task);
        }
        #endregion
    }

    private void ReadyInviroment(ActionList task)
    {
        // The thresholds below rely on the order of the steps in ActionList.
        print(task + " > " + (int)task);
        #region PreLoad Imviroment
        //Preload Sinking
        if (task >= ActionList.WaterHot)
        {
            // Blocks stack, each overwriting the bar. Example for SoapTime (7): the WaterHot,
            // BubbleTime and SoapTime blocks set 1.0, 0.8 and then 0.7. SetAction(SoapTime) then
            // sets 0.6, passing false where these pass true.
            CurrBar.SetBarValue(1.0f, true);
            ThingsToControl[2].gameObject.SetActive(false);
            ThingsToControl[3].gameObject.SetActive(false);
            ThingsToControl[6].gameObject.SetActive(false);
            FillTubAndReturhToy();
        }
        if (task >= ActionList.BubbleTime)
        {
            //PreLoad bubble
            CurrBar.SetBarValue(0.8f, true);
        }
        if (task >= ActionList.SoapTime)
        {
            //PreLoad Soap bubble
            CurrBar.SetBarValue(0.7f, true);
            ThingsToControl[7].gameObject.SetActive(true);
            bubbleScript.StartBubbles();
        }
        if (task >= ActionList.ShampooTime)
        {
            //shampoo foam
            CurrBar.SetBarValue(0.6f, true);
            ThingsToControl[9].GetComponent<BodyFoamControl>().SwitchToMotion(FoamType.Body);
        }
        // SpongeTime or later: the head foam joins the body foam, matching the state after
        // shampoo.
        if (task >= ActionList.SpongeTime)
        {
            CurrBar.SetBarValue(0.5f, true);
            ThingsToControl[10].GetComponent<BodyFoamControl>().SwitchToMotion(FoamType.Head);
        }
        // ShowerTime or later: the sponge has wiped the body foam away.
        if (task >= ActionList.ShowerTime)
        {
            // For later steps the body foam enabled by the ShampooTime block is hidden again.
            ThingsToControl[9].gameObject.SetActive(false);
        }
        // ToothBrush (the towel step): the baby is rinsed, so the head foam is gone and it is wet.
        if (task >= ActionList.ToothBrush)
        {
            ThingsToControl[10].gameObject.SetActive(false);
            ThingsToControl[11].GetComponent<BodyFoamControl>().SwitchToMotion(FoamType.Wet);
        }
        #endregion
    }

    /// <summary>
    /// Reset to First Position
    /// </summary>
    private void ResetStats()
    {
        // Puts the baby overlay in the Dart pose and hides toys, filled tub, water and bubbles.
        // Slots 2, 3, 9 and 10 are left as they are.
        ThingsToControl[0].gameObject.SetActive(false);
        ThingsToControl[1].gameObject.SetActive(false);
        ThingsToControl[4].gameObject.SetActive(false);
        ThingsToControl[5].gameObject.SetActive(false);
        ThingsToControl[6].gameObject.SetActive(false);//Water Droplate
        ThingsToControl[7].gameObject.SetActive(false);//Bubble
        // Must run before any pour moves slot 8, because this is the position it returns to.
        UseAnimOldPoss = ThingsToControl[8].transform.position;// bottle
        ThingsToControl[11].GetComponent<BodyFoamControl>().SwitchToMotion(FoamType.Dart);
    }


    /// <summary>
    /// Starting Point to Action
    /// </summary>
    /// <param name="i"></param>
    private void SetAction(ActionList i)
    {
        // Clears the gate; each step routine below sets it again as it needs.
        ProssesIsRunning = false;
        CurrentAction = i;
        // Saved by name so the next OnStart can parse it back.
        KeepThisValue._CurrentStatBath = i.ToString();
        switch (i)
        {
            case ActionList.Start:
                //#1
                CurrBar.SetBarValue(1.0f, true);
                playIntroVoice();
                break;
            case ActionList.WaterHot:
            case ActionList.WaterCold:
                // Bar values fall step by step from 1.0 to 0.15. ToothBrush leaves the bar where
                // ShowerTime put it.
                CurrBar.SetBarValue(0.9f, false);
                BalanceWater();
                break;
            case ActionList.ParfectWater:
                CurrBar.SetBarValue(0.8f, false);
                GotParfectWater();
                break;
            case ActionList.BubbleTime:
                CurrBar.SetBarValue(0.7f, false);
                BubbleTimeNow();
                break;
            case ActionList.SoapTime:
                CurrBar.SetBarValue(0.6f, false);
                SoapTimeNow();
                break;
            case ActionList.ShampooTime:
                CurrBar.SetBarValue(0.5f, false);
                ShampooTimeNow();
                break;
            case ActionList.SpongeTime:
                CurrBar.SetBarValue(0.35f, false);
                SpongeTimeNow();
                break;
            case ActionList.ShowerTime:
                CurrBar.SetBarValue(0.15f, false);
                ShowerTimeNow();
                break;
            case ActionList.ToothBrush:
                BrushToothNow();
                break;
            // PointToTap has no case and lands here; GlowTheTap sets that step directly instead of
            // through SetAction.
            default:
                print("This Needs To be Done > " + i.ToString());
                break;
        }
    }

    /// <summary>
    /// start intro voice
    /// </summary>
    private void playIntroVoice()
    {
        //Start Voice
        //intro * HOT AND COLD ** can you fix it * if you choose correctly the tub will fill up * lets try it*
        ProssesIsRunning = true;
        voiceScript.SpeakMessage(BathVoiceType.Start);
        // The second line is delayed 5 seconds, the same delay used to light the taps below.
        voiceScript.SpeakMessage(BathVoiceType.HotAndCold, 5);

        //Start Hot And Cold Game
        //start glow
        Invoke("GlowTheTap", 5);
    }

    /// <summary>
    /// Start Hot And Cold Game
    /// </summary>
    private void GlowTheTap()
    {
        ProssesIsRunning = false;
        // Set directly, without SetAction, so the saved step stays "Start" and a re-entry replays
        // the intro.
        CurrentAction = ActionList.PointToTap;
        GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.HotTap);
        GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.ColdTap);
    }

    private void HideTapGlow()
    {
        //stop glow
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.HotTap);
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.ColdTap);
    }

    private void TapOn(string tapType)
    {
        // First tap press (either tap) runs the tub-filling animations. TubFilled fires when the
        // slot 3 animation completes.
        if (CurrentAction == ActionList.PointToTap)
        {
            ProssesIsRunning = true;
            HideTapGlow();
            TapController tCtrl = TapController.GetComponent<TapController>();
            tCtrl.TurnTap(tapType);
            ThingsToControl[6].gameObject.SetActive(true);//water
            ThingsToControl[6].gameObject.GetComponent<tk2dSpriteAnimator>().Play();
            ThingsToControl[2].gameObject.SetActive(true);//Tub
            ThingsToControl[2].gameObject.GetComponent<tk2dSpriteAnimator>().Play();
            ThingsToControl[3].gameObject.SetActive(true);//Tub
            tk2dSpriteAnimator anim = ThingsToControl[3].gameObject.GetComponent<tk2dSpriteAnimator>();
            anim.Play();
            // Assignment replaces any earlier completion handler on this animator.
            anim.AnimationCompleted = TubFilled;
        }
        else if (CurrentAction == ActionList.WaterHot || CurrentAction == ActionList.WaterCold)
        {
            ProssesIsRunning = true;
            HideTapGlow();
            TapController tCtrl = TapController.GetComponent<TapController>();
            tCtrl.TurnTap(tapType);
            ThingsToControl[6].gameObject.SetActive(true);//water
            ThingsToControl[6].gameObject.GetComponent<tk2dSpriteAnimator>().Play();
            // BalanceAgain then compares the pressed tap (hotWater) with the current step.
            Invoke("BalanceAgain", 2);
        }
    }

    /// <summary>
    /// Make the tub visible and return toy , remove water
    /// </summary>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    private void TubFilled(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        // Hides the filling animations and shows the filled tub. The first tap pressed decides the
        // problem to fix: Hot leads to WaterHot, Cold to WaterCold.
        ProssesIsRunning = false;
        ThingsToControl[2].gameObject.SetActive(false);//Tap
        ThingsToControl[3].gameObject.SetActive(false);//Tap
        ThingsToControl[6].gameObject.SetActive(false);//water
        FillTubAndReturhToy();
        //ok now you need balance it
        if (hotWater)
        {
            SetAction(ActionList.WaterHot);
        }
        else
        {
            SetAction(ActionList.WaterCold);
        }
    }

    private void FillTubAndReturhToy()
    {
        ThingsToControl[4].gameObject.SetActive(true);//Tap
        ThingsToControl[5].gameObject.SetActive(true);//Tap
        ThingsToControl[4].gameObject.GetComponent<tk2dSpriteAnimator>().Play();
        ThingsToControl[5].gameObject.GetComponent<tk2dSpriteAnimator>().Play();
        ThingsToControl[0].gameObject.SetActive(true);//Toy
        ThingsToControl[1].gameObject.SetActive(true);//Toy
    }

    private void BalanceWater()
    {
        ProssesIsRunning = false;
        // Shows the baby's reaction and lights the opposite tap as the hint. Example: WaterCold
        // makes the baby cold and lights HotTap.
        if (CurrentAction == ActionList.WaterCold)
        {
            babyScript.SwitchToMotion(BathEmotion.Cold, true);
            GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.HotTap);
        }
        else if (CurrentAction == ActionList.WaterHot)
        {
            babyScript.SwitchToMotion(BathEmotion.Hot, true);
            GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.ColdTap);
        }
    }

    private void BalanceAgain()
    {
        // Correct when the pressed tap opposes the temperature, such as Hot during WaterCold.
        // Otherwise the same hint tap glows again. Example: during WaterHot, pressing Hot again
        // sets hotWater true, fails both tests and re-lights ColdTap.
        if ((CurrentAction == ActionList.WaterCold && hotWater) || (CurrentAction == ActionList.WaterHot && hotWater == false))
        {
            SetAction(ActionList.ParfectWater);
        }
        else if (CurrentAction == ActionList.WaterHot)
        {
            GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.ColdTap);
        }
        else
        {
            GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.HotTap);
        }
    }
    #endregion

    private void GotParfectWater()
    {
        ProssesIsRunning = true;
        babyScript.SwitchToMotion(BathEmotion.Happy, true);
        ThingsToControl[6].gameObject.SetActive(false);//water stoped
        // Three seconds of the happy pose, then the bubble step begins.
        Invoke("TubReadyForBubble", 3);
    }

    private void TubReadyForBubble()
    {
        babyScript.SwitchToMotion(BathEmotion.Idel, true);
        SetAction(ActionList.BubbleTime);
    }

    private void BubbleTimeNow()
    {
        voiceScript.SpeakMessage(BathVoiceType.Bubble);
        ProssesIsRunning = true;
        GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.BubbleBottle);
        pointerScript.PointAnimation(PointTo.BubbleBottle);
        // Touches are ignored for one second after the prompt starts.
        Invoke("CanActNow", 1);
    }


    /// <summary>
    /// Pours bubble bath: the bottle prop jumps to the held item's position and plays "bottle3tip".
    /// The handler is set before Play so the completion is caught. The step advances on a 3-second
    /// timer in GotBubbleOnTub, not on the animation.
    /// </summary>
    private void PutBubbleOnTub()
    {
        ProssesIsRunning = true;
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.BubbleBottle);
        pointerScript.PointAnimation(PointTo.Nothing);
        babyScript.SwitchToMotion(BathEmotion.Happy, true);

        tk2dSpriteAnimator anim = ThingsToControl[8].gameObject.GetComponent<tk2dSpriteAnimator>();
        anim.AnimationCompleted = ItemUseAnimeBottle3;
        ThingsToControl[8].gameObject.GetComponent<AudioSource>().Play();
        ThingsToControl[8].transform.position = itemHolding.transform.position;
        anim.Play("bottle3tip");
        TouchEnded();
        Invoke("GotBubbleOnTub", 3);
    }

    private void GotBubbleOnTub()
    {
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.BubbleBottle);
        babyScript.SwitchToMotion(BathEmotion.Idel, true);
        // Bubbles start only here or in a restore at SoapTime or later.
        bubbleScript.StartBubbles();
        SetAction(ActionList.SoapTime);
    }

    private void SoapTimeNow()
    {
        ProssesIsRunning = true;
        voiceScript.SpeakMessage(BathVoiceType.Shop);
        GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.SoapBottle);
        pointerScript.PointAnimation(PointTo.SoapBottle, 0.5f);
        Invoke("CanActNow", 1);
    }

    /// <summary>
    /// The soap step advances only when the "bottle2tip" animation completes: ItemUseAnimeBottle2
    /// applies body foam, then GotBubbleOnBody runs a second later.
    /// </summary>
    private void PutBubbleOnBody()
    {
        ProssesIsRunning = true;
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.SoapBottle);
        pointerScript.PointAnimation(PointTo.Nothing);
        babyScript.SwitchToMotion(BathEmotion.Idel, true);

        tk2dSpriteAnimator anim = ThingsToControl[8].gameObject.GetComponent<tk2dSpriteAnimator>();
        anim.AnimationCompleted = ItemUseAnimeBottle2;
        ThingsToControl[8].gameObject.GetComponent<AudioSource>().Play();
        ThingsToControl[8].transform.position = itemHolding.transform.position;
        anim.Play("bottle2tip");
        TouchEnded();
    }

    private void GotBubbleOnBody()
    {
        SetAction(ActionList.ShampooTime);
    }

    private void ShampooTimeNow()
    {
        ProssesIsRunning = true;
        voiceScript.SpeakMessage(BathVoiceType.Shampoo);
        GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.SampooBottle);
        pointerScript.PointAnimation(PointTo.SampooBottle, 0.5f);
        Invoke("CanActNow", 1);
    }

    /// <summary>
    /// The shampoo step advances when "bottle1tip" completes: ItemUseAnimeBottle1 applies head
    /// foam, then GotBubbleOnHead runs two seconds later.
    /// </summary>
    private void PutBubbleOnHead()
    {
        ProssesIsRunning = true;
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.SampooBottle);
        pointerScript.PointAnimation(PointTo.Nothing);
        babyScript.SwitchToMotion(BathEmotion.Idel, true);

        tk2dSpriteAnimator anim = ThingsToControl[8].gameObject.GetComponent<tk2dSpriteAnimator>();
        anim.AnimationCompleted = ItemUseAnimeBottle1;
        ThingsToControl[8].gameObject.GetComponent<AudioSource>().Play();
        ThingsToControl[8].transform.position = itemHolding.transform.position;
        anim.Play("bottle1tip");
        TouchEnded();
    }

    private void GotBubbleOnHead()
    {
        SetAction(ActionList.SpongeTime);
    }

    private void SpongeTimeNow()
    {
        ProssesIsRunning = true;
        voiceScript.SpeakMessage(BathVoiceType.Wipe);
        GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.Sponge);
        pointerScript.PointAnimation(PointTo.Sponge, 0.5f);
        // Both sprites restart fully opaque so the rubbing count always starts from the same
        // state.
        foamMass = 1.0f;
        dartMass = 1.0f;
        ThingsToControl[9].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, foamMass);
        ThingsToControl[11].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, dartMass);
        Invoke("CanActNow", 1);
    }

    private void SpongeRubRub()
    {
        // Each sponge touch fades the foam by 0.05, so about twenty touches take it below zero and
        // end the step. The dirt overlay fades only once foam is under 0.6, so it ends near 0.4,
        // the value ShowerTimeNow then sets.
        foamMass -= 0.05f;
        if (foamMass < 0.0f)
        {
            FomeClean();
        }
        else
        {
            ThingsToControl[9].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, foamMass);
            ThingsToControl[9].gameObject.GetComponent<AudioSource>().Play();
            if (foamMass < 0.6f)
            {
                dartMass -= 0.05f;
                ThingsToControl[11].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, dartMass);
            }
        }
    }

    private void FomeClean()
    {
        ThingsToControl[9].gameObject.SetActive(false);
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.Sponge);
        pointerScript.PointAnimation(PointTo.Nothing);
        SetAction(ActionList.ShowerTime);
    }

    private void ShowerTimeNow()
    {
        ProssesIsRunning = true;
        voiceScript.SpeakMessage(BathVoiceType.Rinse);
        // Re-shows the bubbles and the head foam so the rinse starts from the post-shampoo look.
        ThingsToControl[7].gameObject.SetActive(true);
        ThingsToControl[10].GetComponent<BodyFoamControl>().SwitchToMotion(FoamType.Head);
        foamMass = 1.0f;
        dartMass = 0.4f;
        pointerScript.PointAnimation(PointTo.Shower, 0.5f);
        GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.Shower);
        ThingsToControl[11].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, dartMass);
        Invoke("CanActNow", 1);
    }

    private void ShowerHoseHose()
    {
        // Each rinse touch removes 0.15 of foam. From 1.0 the values are 0.85, 0.7, 0.55, 0.4,
        // 0.25, 0.1; the seventh touch goes below zero and ends the step. Meanwhile the dirt fades
        // from 0.4 by 0.05 per touch.
        foamMass -= 0.15f;
        if (foamMass < 0.0f)
        {
            AllFomeClean();
        }
        else
        {
            ThingsToControl[10].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, foamMass);
            dartMass -= 0.05f;
            ThingsToControl[11].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, dartMass);
        }
    }

    private void AllFomeClean()
    {
        ThingsToControl[9].gameObject.SetActive(false);
        ThingsToControl[10].gameObject.SetActive(false);
        // Alpha returns to full because this renderer was faded while rinsing, and the Wet pose
        // must show fully.
        ThingsToControl[11].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1.0f);
        ThingsToControl[11].GetComponent<BodyFoamControl>().SwitchToMotion(FoamType.Wet);
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.Shower);
        pointerScript.PointAnimation(PointTo.Nothing);
        babyScript.SwitchToMotion(BathEmotion.Happy, true);
        SetAction(ActionList.ToothBrush);
    }

    /// <summary>
    /// Despite its name this is the towel step. TouchedWithThis ends the level when the towel
    /// touches the head or body here.
    /// </summary>
    private void BrushToothNow()
    {
        ProssesIsRunning = true;
        voiceScript.SpeakMessage(BathVoiceType.Towl);
        ThingsToControl[7].gameObject.SetActive(true);
        GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.Towel);
        Invoke("CanActNow", 1);
    }
    #region All Animation Completed Listener
    /// <summary>
    /// Completion handler for the shampoo pour. It returns the bottle prop and keeps input blocked
    /// until SetAction(SpongeTime) clears it.
    /// </summary>
    private void ItemUseAnimeBottle1(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        ThingsToControl[8].transform.position = UseAnimOldPoss;
        ProssesIsRunning = true;
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.SampooBottle);
        babyScript.SwitchToMotion(BathEmotion.NoNo, true);
        ThingsToControl[10].GetComponent<BodyFoamControl>().SwitchToMotion(FoamType.Head);
        Invoke("GotBubbleOnHead", 2);
    }

    private void ItemUseAnimeBottle2(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        ThingsToControl[8].transform.position = UseAnimOldPoss;
        ProssesIsRunning = true;
        GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.SoapBottle);
        babyScript.SwitchToMotion(BathEmotion.Idel, true);
        ThingsToControl[9].GetComponent<BodyFoamControl>().SwitchToMotion(FoamType.Body);
        Invoke("GotBubbleOnBody", 1);
    }

    /// <summary>
    /// Only restores visuals; the bubble step is advanced by the GotBubbleOnTub timer instead.
    /// </summary>
    private void ItemUseAnimeBottle3(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        ThingsToControl[7].gameObject.SetActive(true);
        ThingsToControl[8].transform.position = UseAnimOldPoss;
    }
    #endregion

    private void CanActNow()
    {
        ProssesIsRunning = false;
    }

    #region TouchEventHandeling

    /// <summary>
    /// Used when Item Deselect From Any Point
    /// </summary>
    public override void OnTouchEnded()
    {
        // Release of a held item. Each named case turns TappedBtn back on, which relies on OnClick
        // having stored it. If the item was the right one for the current step, its glow is lit
        // again; otherwise the baby shows NoNo.
        switch (itemHolding.name)
        {
            case "Sponge":
                TappedBtn.IsOn = true;
                if (CurrentAction != ActionList.SpongeTime)
                {
                    babyScript.SwitchToMotion(BathEmotion.NoNo, true);
                }
                else
                {
                    GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.Sponge);
                }
                break;
            case "Soap":
                TappedBtn.IsOn = true;
                break;
            case "Towel":
                TappedBtn.IsOn = true;
                babyScript.SwitchToMotion(BathEmotion.NoNo, true);
                break;
            case "Bottle1":
                TappedBtn.IsOn = true;
                if (CurrentAction == ActionList.ShampooTime && ProssesIsRunning == false)
                {
                    GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.SampooBottle);
                }
                else
                {
                    babyScript.SwitchToMotion(BathEmotion.NoNo, true);
                }
                break;
            case "Bottle2":
                if (CurrentAction == ActionList.SoapTime && ProssesIsRunning == false)
                {
                    GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.SoapBottle);
                }
                else
                {
                    babyScript.SwitchToMotion(BathEmotion.NoNo, true);
                }
                TappedBtn.IsOn = true;
                break;
            case "Bottle3":
                if (CurrentAction == ActionList.BubbleTime && ProssesIsRunning == false)
                {
                    GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.BubbleBottle);
                }
                else
                {
                    babyScript.SwitchToMotion(BathEmotion.NoNo, true);
                }
                TappedBtn.IsOn = true;
                break;
            case "HandWash":
                // Stops the animation and sound that MoveSelectedItem started for the hand shower.
                itemHolding.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
                itemHolding.GetComponent<AudioSource>().Stop();
                if (CurrentAction == ActionList.ShowerTime)
                {
                    GlowControl.GetComponent<GlowController>().TurnGlowOn(GlowList.Shower);
                }
                TappedBtn.IsOn = true;
                break;
            default:
                print("Handle deselect on " + itemHolding.name);
                break;
        }
    }
    /// <summary>
    /// Used when Item Select From Itera Menu
    /// </summary>
    /// <param name="item"></param>
    public override void OnClick(GameObject item)
    {
        if (item == null)
            return;
        // Kept for OnTouchEnded, which turns the same button back on at release.
        TappedBtn = item.GetComponent<ToggleBtn>();
        switch (item.name)
        {
            case "Bubble":
                // Bubbles pop on click and are never picked up.
                item.GetComponent<BubbleBehaviour>().PopIt();
                break;
            case "Sponge":
                GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.Sponge);
                TappedBtn.IsOn = !TappedBtn.IsOn;
                MoveSelectedItem(item.name, item);
                break;
            case "Soap":
                TappedBtn.IsOn = !TappedBtn.IsOn;
                MoveSelectedItem(item.name, item);
                break;
            case "Towel":
                TappedBtn.IsOn = !TappedBtn.IsOn;
                GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.Towel);
                MoveSelectedItem(item.name, item);
                break;
            case "Bottle1":
                TappedBtn.IsOn = !TappedBtn.IsOn;
                GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.SampooBottle);
                MoveSelectedItem(item.name, item);
                break;
            case "Bottle2":
                TappedBtn.IsOn = !TappedBtn.IsOn;
                GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.SoapBottle);
                MoveSelectedItem(item.name, item);
                break;
            case "Bottle3":
                TappedBtn.IsOn = !TappedBtn.IsOn;
                GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.BubbleBottle);
                MoveSelectedItem(item.name, item);
                break;
            case "HandWash":
                GlowControl.GetComponent<GlowController>().TurnGlowOff(GlowList.Shower);
                TappedBtn.IsOn = !TappedBtn.IsOn;
                if (CurrentAction == ActionList.ShowerTime)
                {
                    babyScript.SwitchToMotion(BathEmotion.Happy, true);
                }
                else
                {
                    babyScript.SwitchToMotion(BathEmotion.NoNo, true);
                }
                // Only the hand shower is picked up with its animation and sound playing.
                MoveSelectedItem(item.name, item, true);
                break;
            case "Hot":
                // Recorded before TapOn, because TubFilled and BalanceAgain read it later.
                hotWater = true;
                TapOn(item.name);
                break;
            case "Cold":
                hotWater = false;
                TapOn(item.name);
                break;
            case "Windows":
                TappedBtn.IsOn = !TappedBtn.IsOn;
                break;
            default:
                print("clicked on " + item);
                break;
        }
    }
    #endregion
    private void ExitLevel()
    {
        // Cleared so the next visit to the bath begins at Start instead of restoring.
        KeepThisValue._BathRoomStarted = false;
        AutoFade.LoadLevel("ToothBrush", 0.75f, 0.75f, Color.black);
    }
    /// <summary>
    /// TouchInfo[0] is the body region touched and TouchInfo[1] the held item's name, so at least
    /// two entries are required. Nothing happens while ProssesIsRunning is set.
    /// </summary>
    public void TouchedWithThis(string[] TouchInfo)
    {
        if (ProssesIsRunning)
            return;
        if (TouchInfo[1] == "Soap")
        {
            if (TouchInfo[0] == "Head" || TouchInfo[0] == "Body")
            {
                babyScript.SwitchToMotion(BathEmotion.NoNo, true);
            }
        }
        else if (TouchInfo[1] == "Towel")
        {
            if (CurrentAction == ActionList.ToothBrush)
            {
                if (TouchInfo[0] == "Head" || TouchInfo[0] == "Body")
                {
                    // Leaves three seconds after the towel touches the baby in the towel step.
                    Invoke("ExitLevel", 3);
                }
            }
        }
        if (TouchInfo[0] == "TubTop")
        {
            if (CurrentAction == ActionList.BubbleTime)
            {
                if (TouchInfo[1] == "Bottle3")
                {
                    PutBubbleOnTub();
                }
            }
        }
        else if (TouchInfo[0] == "Body")
        {
            if (CurrentAction == ActionList.SoapTime)
            {
                if (TouchInfo[1] == "Bottle2")
                {
                    PutBubbleOnBody();
                }
            }
            else if (CurrentAction == ActionList.SpongeTime)
            {
                if (TouchInfo[1] == "Sponge")
                {
                    SpongeRubRub();
                }
            }
        }
        else if (TouchInfo[0] == "Head")
        {
            if (CurrentAction == ActionList.ShampooTime)
            {
                if (TouchInfo[1] == "Bottle1")
                {
                    PutBubbleOnHead();
                }
            }
        }
        // Checked separately from the region chain above, so the hand shower works on both the
        // head and the body.
        if (CurrentAction == ActionList.ShowerTime)
        {
            if (TouchInfo[1] == "HandWash")
            {
                if (TouchInfo[0] == "Body" || TouchInfo[0] == "Head")
                {
                    ShowerHoseHose();
                }
            }
        }
    }
    #region Util
    private void MoveSelectedItem(string ItemName, GameObject btn, bool gotAnimation = false)
    {
        // Searches only the direct children of ThingsCanHold by name. If none matches, itemHolding
        // keeps its previous value, but MoveItemHold still runs.
        foreach (Transform all in ThingsCanHold)
        {
            if (all.name == ItemName)
            {
                itemHolding = all.gameObject;
                OldPosition = all.transform.position;
                if (gotAnimation)
                {
                    itemHolding.GetComponent<tk2dSpriteAnimator>().Play();
                    itemHolding.GetComponent<AudioSource>().Play();
                }
                break;
            }
        }
        MoveItemHold();
    }
    private T ParseEnum<T>(string value)
    {
        // ignoreCase is true; a name that is not a member throws ArgumentException.
        return (T)System.Enum.Parse(typeof(T), value, true);
    }
    #endregion
}
