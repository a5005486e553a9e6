/*
 * Drives the bath scene and the tooth-brushing scene through whole play-throughs with xUnit facts,
 * asserting voice clips, glows, poses, progress-bar targets and saved step names at each stage.
 * Each fact starts with Scene.New and builds a scene with the Bath or Teeth helper. It then
 * advances time with Scene.Frames, Scene.Until and Engine.Run and feeds input through taps,
 * presses, drags and item carries. The helpers create the objects the room script is handed before
 * adding that script, and the facts read state back through the helpers' fields. KeepThisValue
 * carries state across facts and levels, so facts that resume a saved step set it before building,
 * and Engine.LevelLoaded handlers record or rebuild scenes on each load.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BathTests
{
    /// <summary>
    /// Names of the seven held items; each name is both a child of ThingsCanHold and a menu button
    /// of the same name, and its index here sets the position of both.
    /// </summary>
    static readonly string[] Held = { "Sponge", "Soap", "Towel", "Bottle1", "Bottle2", "Bottle3", "HandWash" };

    /// <summary>
    /// The bath's scene, the room's script starting after the parts it drives: menu buttons along the bottom, the held items off to the right, the taps
    /// at the top, the baby's Head, Body and the TubTop down the middle (deep, so that a held item,
    /// which is carried at z -10, enters them).
    /// </summary>
    class Bath
    {
        public readonly BathRoom room;
        public readonly BarBehaviour bar;
        public readonly BabyBathBehaviour boy;
        public readonly AudioSource voice;
        /// <summary>
        /// Sixteen voice clips handed to BathVoices; the facts tell which voice line is current by
        /// checking which of these the voice source holds.
        /// </summary>
        public readonly AudioClip[] clips = Scene.Clips("Voice", 16);
        /// <summary>
        /// Twelve slots handed to the room as ThingsToControl; the indexes the facts read (3 for
        /// filling, 8 for bottle tips, 9 to 11 for foam) must match how the constructor fills them.
        /// </summary>
        public readonly GameObject[] things = new GameObject[12];
        /// <summary>
        /// Maps each held item name, plus "Hot" and "Cold", to its button; Tap and Use look buttons
        /// up here, so an unknown name throws KeyNotFoundException.
        /// </summary>
        public readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
        public readonly GameObject glows;
        public readonly Animator pointer;
        public readonly BubbleControll bubbles;
        public readonly GoogleAnalyticsV3 analytics;
        /// <summary>
        /// Centres of the Head, Body and TubTop boxes, used as the targets Use carries items into.
        /// </summary>
        public readonly Vector3 head = new Vector3(0, 2), body = new Vector3(0, 0), tubTop = new Vector3(0, -2);

        public Bath()
        {
            // Created first so each TriggerItem can be given it as its controller; the BathRoom
            // component is only added to it at the end.
            GameObject roomObject = Scene.Obj("BathRoom");
            bar = Scene.Bar();
            boy = Baby("BabyBoy");
            GameObject hold = Scene.Obj("ThingsCanHold", 9, 0);
            // Buttons are placed at x -6 + 2i, two units apart, from -6 for the Sponge to 6 for
            // the HandWash.
            for (int i = 0; i < Held.Length; i++)
            {
                GameObject item = Scene.Obj(Held[i], 7, -3 + i, 0, hold).Box(1, 1, 1, true);
                item.AddComponent<TriggerItem>().coltroller = roomObject;
                item.Anim("Spray");
                item.AddComponent<AudioSource>();
                GameObject button = Scene.Obj(Held[i], -6 + 2 * i, -4).Box();
                ToggleBtn toggle = button.AddComponent<ToggleBtn>();
                toggle.On = Scene.Obj("On", 0, 0, 0, button);
                toggle.Off = Scene.Obj("Off", 0, 0, 0, button);
                buttons[Held[i]] = button;
            }
            TapController taps = Scene.Add<TapController>("TapController");
            taps.gameObject.AddComponent<AudioSource>();
            taps.HotTap = Scene.Obj("HotTapSpout");
            taps.HotTap.AddComponent<Animation>();
            taps.ColdTap = Scene.Obj("ColdTapSpout");
            taps.ColdTap.AddComponent<Animation>();
            buttons["Hot"] = Scene.Obj("Hot", -3, 3).Box();
            buttons["Cold"] = Scene.Obj("Cold", 3, 3).Box();
            glows = Scene.Obj("Glows");
            glows.AddComponent<GlowController>();
            // Enum.GetNames returns names ordered by value, so the glow children are created in
            // that order and Glowing can use the enum's integer value as a child index, as long as
            // GlowList's values run from 0 without gaps.
            foreach (string glow in System.Enum.GetNames(typeof(GlowList)))
            {
                Scene.Obj(glow, 0, 0, 0, glows).Anim("Glow");
            }
            voice = Scene.Add<AudioSource>("VoiceHelper");
            voice.gameObject.AddComponent<BathVoices>().audioClip = clips;
            pointer = Scene.Add<Animator>("BigPointer");
            pointer.gameObject.AddComponent<BigPointBehaviour>();
            // Four bubbles, 0.2 apart, each with a Pop clip, an audio source and a
            // BubbleBehaviour; the resume fact taps the first one still up.
            bubbles = Scene.Add<BubbleControll>("Bubbles", 5, -2);
            for (int i = 0; i < 4; i++)
            {
                GameObject bubble = Scene.Obj("Bubble", 5 + i * 0.2f, -2, 0, bubbles.gameObject).Box(0.3f, 0.3f);
                bubble.Anim("Pop");
                bubble.AddComponent<AudioSource>();
                bubble.AddComponent<BubbleBehaviour>();
            }
            for (int i = 0; i < 12; i++)
            {
                // Slot 7 reuses the bubble controller's object instead of a fresh Thing object.
                things[i] = i == 7 ? bubbles.gameObject : Scene.Obj("Thing" + i, -8, 3);
            }
            // Slots 2 to 6 get a Fill clip; the hot tap step checks that slot 3's animator is
            // playing.
            for (int i = 2; i <= 6; i++)
            {
                things[i].Anim("Fill");
            }
            // Slot 8 holds the three bottle tip clips; pouring Bottle3 shows bottle3tip here.
            things[8].Anim("bottle1tip", "bottle2tip", "bottle3tip");
            things[8].AddComponent<AudioSource>();
            // Slots 9 to 11 get foam control; the facts read body foam from 9, head foam from 10,
            // and slot 11's alpha and Wet state.
            for (int i = 9; i <= 11; i++)
            {
                things[i].AddComponent<Animator>();
                things[i].AddComponent<SpriteRenderer>();
                things[i].AddComponent<AudioSource>();
                things[i].AddComponent<BodyFoamControl>();
            }
            Scene.Obj("Head", head.x, head.y).Box(1, 1, 30);
            Scene.Obj("Body", body.x, body.y).Box(1, 1, 30);
            Scene.Obj("TubTop", tubTop.x, tubTop.y).Box(1, 1, 30);
            analytics = Scene.Add<GoogleAnalyticsV3>("GoogleAnalytics");
            room = roomObject.AddComponent<BathRoom>();
            room.CurrBarObj = bar.gameObject;
            room.BabyBoy = boy.gameObject;
            // The girl gets a baby of her own, though the facts read only the boy's pose.
            room.BabyGirl = Baby("BabyGirl").gameObject;
            room.ThingsCanHold = hold.transform;
            room.TapController = taps.gameObject;
            room.GlowControl = glows;
            room.VoiceHelper = voice.gameObject;
            room.BigPointer = pointer.gameObject;
            room.BubbleControler = bubbles.gameObject;
            room.ThingsToControl = things;
            room.PopupHome = Scene.Obj("PopupHome");
            room.googleAnalytics = analytics;
        }

        /// <summary>
        /// Adds a baby behaviour with an Animator and an AudioSource beside it; the constructor
        /// uses it for both the boy and the girl.
        /// </summary>
        static BabyBathBehaviour Baby(string name)
        {
            BabyBathBehaviour baby = Scene.Add<BabyBathBehaviour>(name, 0, 1);
            baby.gameObject.AddComponent<Animator>();
            baby.gameObject.AddComponent<AudioSource>();
            return baby;
        }

        /// <summary>
        /// The boy's Animator state name, such as HotAnimation, HappyAnimation or NoNoAnim.
        /// </summary>
        public string Pose { get { return boy.GetComponent<Animator>().State; } }
        public bool Glowing(GlowList glow) { return glows.transform.GetChild((int)glow).gameObject.activeSelf; }
        /// <summary>
        /// Alpha of a slot's sprite colour; it throws for a slot without a SpriteRenderer, so only
        /// slots 9 to 11 suit it.
        /// </summary>
        public float Alpha(int thing) { return things[thing].GetComponent<SpriteRenderer>().color.a; }

        public void Tap(string button) { Scene.Tap(buttons[button].transform.position); }

        /// <summary>
        /// Picks the item from its menu button and carries it into the target and out again, the
        /// given number of times, then lets go.
        /// </summary>
        public void Use(string item, Vector3 target, int times = 1)
        {
            // Each pass goes into the target and then 3 units to its right, outside the 1-wide
            // box, so times counts separate entries; five passes of the Sponge enter Body five
            // times before Scene.Up releases it.
            Scene.Down(buttons[item].transform.position, 3);
            for (int i = 0; i < times; i++)
            {
                Scene.Move(target, 2);
                Scene.Move(target + new Vector3(3, 0), 2);
            }
            Scene.Up();
        }
    }

    [Fact]
    public void BathFromTheTapsToTheTowel()
    {
        // The load recorder is attached only after the bath is built, so it sees only the loads
        // the bath itself requests.
        Scene.New();
        List<string> loads = new List<string>();
        Bath bath = new Bath();
        Engine.LevelLoaded = loads.Add;
        Scene.Frames(2);
        // Within its first two frames the room reports the screen name "Bath Room" exactly once.
        Assert.Equal(new[] { "Bath Room" }, bath.analytics.Screens);
        Assert.Same(bath.clips[0], bath.voice.clip);
        // By 5.02 s the intro voice has moved on to clip 2 and both taps glow.
        Scene.Until(5.02f);
        Assert.Same(bath.clips[2], bath.voice.clip);
        Assert.True(bath.Glowing(GlowList.HotTap) && bath.Glowing(GlowList.ColdTap));

        // Hot first: the hot spout's animation plays once and tub slot 3 fills; 0.6 s later the
        // baby shows HotAnimation, only the cold glow remains and the bar target is 0.9.
        bath.Tap("Hot");
        Assert.Equal(1, bath.room.TapController.GetComponent<TapController>().HotTap.GetComponent<Animation>().PlayCount);
        Assert.True(bath.things[3].GetComponent<tk2dSpriteAnimator>().Playing);
        Engine.Run(0.6f);
        Assert.Equal("HotAnimation", bath.Pose);
        Assert.True(bath.Glowing(GlowList.ColdTap));
        Assert.False(bath.Glowing(GlowList.HotTap));
        Assert.Equal(0.9f, bath.bar.TargetVal);

        // Each finished step lowers TargetVal: 0.9 after hot, 0.8 after cold, 0.7 when the bubble
        // bottle is pointed at, then 0.6, 0.5, 0.35 and 0.15 as the steps below finish.
        bath.Tap("Cold");
        Engine.Run(2);
        Assert.Equal("HappyAnimation", bath.Pose);
        Assert.Equal(0.8f, bath.bar.TargetVal);
        Engine.Run(3);
        Assert.Same(bath.clips[3], bath.voice.clip);
        Assert.True(bath.Glowing(GlowList.BubbleBottle));
        Assert.Equal("PointBubbleBottle", bath.pointer.State);
        Assert.Equal(0.7f, bath.bar.TargetVal);

        Engine.Run(1);
        // Bottle3 poured into the TubTop plays bottle3tip in slot 8 and leaves its button on;
        // three seconds later the bubbles show and voice clip 4 plays.
        bath.Use("Bottle3", bath.tubTop);
        Assert.Equal("bottle3tip", bath.things[8].GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Assert.True(bath.buttons["Bottle3"].GetComponent<ToggleBtn>().IsOn);
        Engine.Run(3);
        Assert.True(bath.bubbles.gameObject.activeSelf);
        Assert.Same(bath.clips[4], bath.voice.clip);
        Assert.Equal(0.6f, bath.bar.TargetVal);

        Engine.Run(1);
        // Bottle2 on the Body starts body foam in slot 9 within 1.6 s; Bottle1 on the Head then
        // starts head foam in slot 10 within 2.6 s.
        bath.Use("Bottle2", bath.body);
        Engine.Run(1.6f);
        Assert.Equal("BodyBubbleStart", bath.things[9].GetComponent<Animator>().State);
        Assert.Same(bath.clips[6], bath.voice.clip);
        Assert.Equal(0.5f, bath.bar.TargetVal);

        Engine.Run(1);
        bath.Use("Bottle1", bath.head);
        Engine.Run(2.6f);
        Assert.Equal("HeadBubbleStart", bath.things[10].GetComponent<Animator>().State);
        Assert.Same(bath.clips[7], bath.voice.clip);
        Assert.Equal(0.35f, bath.bar.TargetVal);

        Engine.Run(1);
        // Five sponge entries on the Body leave slot 9 at alpha 0.75, to 3 decimal places, while
        // slot 11 is still opaque; sixteen more, 21 in all, clear slot 9, fade slot 11 below 0.9
        // and move the voice to clip 14.
        bath.Use("Sponge", bath.body, 5);
        Assert.Equal(0.75f, bath.Alpha(9), 3);
        Assert.Equal(1f, bath.Alpha(11));
        bath.Use("Sponge", bath.body, 16);
        Assert.True(bath.Alpha(11) < 0.9f);
        Assert.False(bath.things[9].activeSelf);
        Assert.Same(bath.clips[14], bath.voice.clip);
        Assert.Equal(0.15f, bath.bar.TargetVal);

        Engine.Run(1);
        // Six HandWash entries on the Head bring slot 10 to 0.1; one more pass over the Body then
        // clears it, sets slot 11 to Wet and lights the towel glow.
        bath.Use("HandWash", bath.head, 6);
        Assert.Equal(0.1f, bath.Alpha(10), 3);
        bath.Use("HandWash", bath.body);
        Assert.False(bath.things[10].activeSelf);
        Assert.Equal("Wet", bath.things[11].GetComponent<Animator>().State);
        Assert.Same(bath.clips[8], bath.voice.clip);
        Assert.True(bath.Glowing(GlowList.Towel));

        Engine.Run(1);
        // After the towel, _BathRoomStarted is still true at 2.9 s and false by 3.1 s, and by 4.1
        // s ToothBrush is the only level requested.
        bath.Use("Towel", bath.head);
        Engine.Run(2.9f);
        Assert.True(KeepThisValue._BathRoomStarted);
        Engine.Run(0.2f);
        Assert.False(KeepThisValue._BathRoomStarted);
        Engine.Run(1);
        Assert.Equal(new[] { "ToothBrush" }, loads);
    }

    [Fact]
    public void WrongItemsShakeTheHeadAndReleasesResetTheButtons()
    {
        Scene.New();
        // Presets the saved step so the new room resumes at BubbleTime instead of starting from
        // the taps.
        KeepThisValue._BathRoomStarted = true;
        KeepThisValue._CurrentStatBath = "BubbleTime";
        Bath bath = new Bath();
        Engine.Run(1.1f);
        // Soap is wrong at this step: the baby shows NoNoAnim and returns to IdelAnimation about a
        // second later, and the Soap button stays on after release.
        bath.Use("Soap", bath.body);
        Assert.Equal("NoNoAnim", bath.Pose);
        Assert.True(bath.buttons["Soap"].GetComponent<ToggleBtn>().IsOn);
        Engine.Run(1.1f);
        Assert.Equal("IdelAnimation", bath.Pose);

        // Bottle1 on the Head is refused as well; the bubble bottle glow stays lit and the shampoo
        // glow stays off.
        bath.Use("Bottle1", bath.head);
        Assert.Equal("NoNoAnim", bath.Pose);
        Assert.True(bath.Glowing(GlowList.BubbleBottle));
        Assert.False(bath.Glowing(GlowList.SampooBottle));

        // While a button is held down, its toggle and the bubble bottle glow turn off; releasing
        // without carrying the item anywhere turns both back on.
        Scene.Down(bath.buttons["Bottle3"].transform.position, 3);
        Assert.False(bath.Glowing(GlowList.BubbleBottle));
        Assert.False(bath.buttons["Bottle3"].GetComponent<ToggleBtn>().IsOn);
        Scene.Up();
        Assert.True(bath.Glowing(GlowList.BubbleBottle));
        Assert.True(bath.buttons["Bottle3"].GetComponent<ToggleBtn>().IsOn);

        // A horizontal drag from x -3 to 3 at y 1 sets the room's Right flag and clears Left.
        Scene.Drag(new Vector3(-3, 1), new Vector3(3, 1));
        Assert.True(bath.room.Right && !bath.room.Left);
    }

    [Fact]
    public void ReopenedBathRebuildsTheSavedStepAndGoesOn()
    {
        Scene.New();
        // Resuming at SpongeTime rebuilds the earlier results by the first frame: filled tub
        // slots, body foam, head foam, and a bar whose current value is 0.5 with a target of 0.35.
        KeepThisValue._BathRoomStarted = true;
        KeepThisValue._CurrentStatBath = "SpongeTime";
        Bath bath = new Bath();
        Scene.Frames(1);
        Assert.True(bath.things[4].activeSelf && bath.things[5].activeSelf && bath.things[0].activeSelf);
        Assert.True(bath.things[9].activeSelf);
        Assert.Equal("HeadBubbleStart", bath.things[10].GetComponent<Animator>().State);
        Assert.Equal(0.5f, bath.bar.CurrBar.Value, 2);
        Assert.Equal(0.35f, bath.bar.TargetVal);
        Engine.Run(2);
        Assert.Same(bath.clips[7], bath.voice.clip);
        // Collects the bubbles that are active and not yet popped; at least one must exist, and
        // tapping it pops it and hides it a second later.
        List<BubbleBehaviour> up = new List<BubbleBehaviour>();
        foreach (Transform b in bath.bubbles.transform)
        {
            if (b.gameObject.activeSelf && !b.GetComponent<BubbleBehaviour>().Poped)
            {
                up.Add(b.GetComponent<BubbleBehaviour>());
            }
        }
        Assert.NotEmpty(up);
        Scene.Tap(up[0].transform.position);
        Assert.True(up[0].Poped);
        Engine.Run(1);
        Assert.False(up[0].gameObject.activeSelf);

        // 21 sponge entries, the same count the full run uses at this step, move the saved step to
        // ShowerTime.
        bath.Use("Sponge", bath.body, 21);
        Assert.Equal("ShowerTime", KeepThisValue._CurrentStatBath);
    }

    [Fact]
    public void BathLeftAtTheColdWaterStepComesBackWithAFullTub()
    {
        Scene.New();
        Bath bath = null;
        // Each load creates a main camera and a fresh Bath and reassigns bath, so the assertions
        // after the second load read the rebuilt scene.
        Engine.LevelLoaded = level =>
        {
            Scene.MainCamera();
            bath = new Bath();
        };
        // Cold before hot: after the cold tap the saved step is WaterCold.
        Application.LoadLevel("City_BathRoom");
        Engine.Run(5.1f);
        bath.Tap("Cold");
        Engine.Run(0.6f);
        Assert.Equal("WaterCold", KeepThisValue._CurrentStatBath);

        // Reloading rebuilds the tub from that step: slots 0, 1, 4 and 5 are active, 2, 3 and 6
        // are not, the baby shows ColdAnimation, and the hot tap glows; tapping it then gives
        // HappyAnimation and ParfectWater.
        Application.LoadLevel("City_BathRoom");
        Scene.Frames(2);
        Assert.True(bath.things[4].activeSelf && bath.things[5].activeSelf && bath.things[0].activeSelf && bath.things[1].activeSelf);
        Assert.False(bath.things[2].activeSelf || bath.things[3].activeSelf || bath.things[6].activeSelf);
        Assert.Equal("ColdAnimation", bath.Pose);
        Assert.True(bath.Glowing(GlowList.HotTap));
        bath.Tap("Hot");
        Engine.Run(2);
        Assert.Equal("HappyAnimation", bath.Pose);
        Assert.Equal("ParfectWater", KeepThisValue._CurrentStatBath);
    }

    /// <summary>
    /// Tooth brushing: two dirt spots and the germs in HaveToClearThis, the brush to the right.
    /// </summary>
    class Teeth
    {
        public readonly ToothBrush game;
        public readonly tk2dSprite face;
        /// <summary>
        /// Three spots under HaveToClearThis, named Dirt, Dirt and Germs in that order, so index 2
        /// is the germs.
        /// </summary>
        public readonly BadThing[] spots = new BadThing[3];
        public readonly AudioSource voice, dada, sound;
        public readonly AudioClip[] clips = Scene.Clips("Voice", 16);
        public readonly ParticleSystem particle;
        public readonly GameObject brush, popupEnd;

        public Teeth()
        {
            // The brush starts at (4, -3), where the full-clean fact expects it to be put back.
            brush = Scene.Obj("Brush", 4, -3).Box(0.5f, 0.5f, 1, true);
            brush.AddComponent<Brush>();
            brush.AddComponent<AudioSource>().clip = new AudioClip("Scrub", 0.3f);
            face = Scene.Add<tk2dSprite>("Face", 0, 0, 1);
            GameObject dirt = Scene.Obj("HaveToClearThis");
            string[] names = { "Dirt", "Dirt", "Germs" };
            for (int i = 0; i < 3; i++)
            {
                GameObject spot = Scene.Obj(names[i], -2 + 2 * i, 0, 0, dirt).Box(0.5f, 0.5f, 30);
                spot.AddComponent<tk2dSprite>();
                spot.Anim("Pop");
                spot.AddComponent<AudioSource>().clip = new AudioClip("Pop", 0.3f);
                spots[i] = spot.AddComponent<BadThing>();
            }
            voice = Scene.Add<AudioSource>("VoiceHelper");
            voice.gameObject.AddComponent<BathVoices>().audioClip = clips;
            dada = Scene.Add<AudioSource>("Dada");
            dada.clip = new AudioClip("Dada", 1);
            particle = Scene.Add<ParticleSystem>("Particles");
            popupEnd = Scene.Obj("PopupEnd");
            // ToothBrush is added after the objects it is given; the AudioSource added to it is
            // where the all-clean sound is checked.
            game = Scene.Add<ToothBrush>("ToothBrush");
            sound = game.gameObject.AddComponent<AudioSource>();
            game.Brush = brush;
            game.BabyHead = face;
            game.particle = particle;
            game.HaveToClearThis = dirt.transform;
            game.VoiceHelper = voice.gameObject;
            game.DadaObj = dada.gameObject;
            game.AllClean = new AudioClip("AllClean", 1);
            game.PopupEnd = popupEnd;
            game.PopupHome = Scene.Obj("PopupHome");
        }

        /// <summary>
        /// With the brush held, enters the spot and leaves it, the given number of times.
        /// </summary>
        public void Scrub(BadThing spot, int times)
        {
            // Each pass enters the spot and then moves 2 units above it, so times counts entries;
            // the brush must already be held through Scene.Down.
            for (int i = 0; i < times; i++)
            {
                Scene.Move(spot.transform.position, 2);
                Scene.Move(spot.transform.position + new Vector3(0, 2), 2);
            }
        }
    }

    [Fact]
    public void BrushingClearsTheDirtAndTheGerms()
    {
        Scene.New();
        List<string> loads = new List<string>();
        Teeth teeth = new Teeth();
        Scene.Frames(2);
        // On start the voice plays clip 10 and the face shows babyface.
        Assert.Same(teeth.clips[10], teeth.voice.clip);
        Assert.Equal("babyface", teeth.face.SpriteName);

        Scene.Down(teeth.brush.transform.position, 3);
        // Dirt fades as it is scrubbed: five entries leave alpha 0.75, and twenty in all mark it
        // Died and hide its renderer.
        teeth.Scrub(teeth.spots[0], 5);
        Assert.Equal(0.75f, teeth.spots[0].GetComponent<tk2dSprite>().color.a, 3);
        teeth.Scrub(teeth.spots[0], 15);
        Assert.True(teeth.spots[0].Died);
        Assert.False(teeth.spots[0].renderer.enabled);
        // Germs do not fade: fifteen entries leave alpha 1 and not Died, and the sixteenth kills
        // them at once and starts their Pop clip.
        teeth.Scrub(teeth.spots[2], 15);
        Assert.False(teeth.spots[2].Died);
        Assert.Equal(1f, teeth.spots[2].GetComponent<tk2dSprite>().color.a);
        teeth.Scrub(teeth.spots[2], 1);
        Assert.True(teeth.spots[2].Died);
        Assert.True(teeth.spots[2].GetComponent<tk2dSpriteAnimator>().Playing);
        Assert.NotNull(teeth.game.itemHolding);
        // Clearing the last spot, while the mouse is still down, drops the brush back at its
        // start, plays Dada and the AllClean sound, swaps to babyface2, plays the particles once
        // and sets Played_Bath.
        teeth.Scrub(teeth.spots[1], 20);
        Assert.Null(teeth.game.itemHolding);
        Assert.Equal(new Vector3(4, -3), teeth.brush.transform.position);
        Assert.True(teeth.dada.isPlaying);
        Assert.Same(teeth.game.AllClean, teeth.sound.clip);
        Assert.Equal("babyface2", teeth.face.SpriteName);
        Assert.Equal(1, teeth.particle.PlayCount);
        Assert.True(KeepThisValue.Played_Bath);
        Scene.Up();
        // Four seconds after release the end popup shows and voice clip 12 plays.
        Engine.Run(4);
        Assert.True(teeth.popupEnd.activeSelf);
        Assert.Same(teeth.clips[12], teeth.voice.clip);

        // The handler builds a new Teeth on each load and reassigns teeth, so ExitMiniGame is
        // pressed on the rebuilt game, not the finished one.
        Engine.LevelLoaded = level =>
        {
            loads.Add(level);
            teeth = new Teeth();
        };
        KeepThisValue._BathRoomStarted = true;
        // RetryMiniGame clears _BathRoomStarted at once and loads City_BathRoom within 1.6 s;
        // ExitMiniGame then loads City_DressingRoom.
        teeth.game.Press("RetryMiniGame");
        Assert.False(KeepThisValue._BathRoomStarted);
        Engine.Run(1.6f);
        teeth.game.Press("ExitMiniGame");
        Engine.Run(1);
        Assert.Equal(new[] { "City_BathRoom", "City_DressingRoom" }, loads);
    }

    [Fact]
    public void BrushedAwaySpotsStayGone()
    {
        Scene.New();
        Teeth teeth = new Teeth();
        Scene.Frames(2);
        Scene.Down(teeth.brush.transform.position, 3);
        // Spot 0 gets the 20 entries that kill dirt and spot 2 one more than the 16 that kill
        // germs; the pop count taken here must not grow when the dead spots are scrubbed again.
        teeth.Scrub(teeth.spots[0], 20);
        teeth.Scrub(teeth.spots[2], 17);
        int pops = teeth.spots[2].GetComponent<AudioSource>().PlayCount;
        teeth.Scrub(teeth.spots[0], 3);
        teeth.Scrub(teeth.spots[2], 3);
        Assert.True(teeth.spots[0].Died);
        Assert.False(teeth.spots[0].renderer.enabled);
        Assert.Equal(pops, teeth.spots[2].GetComponent<AudioSource>().PlayCount);
        // Spot 1 is never cleared, so the brush is still held.
        Assert.NotNull(teeth.game.itemHolding);
    }
}
