/*
 * Drives the play room and its toys through scripted frames and input, then checks what they show
 * and play. The nested PlayRoom builds the room's objects and wires them into the screen script.
 * Each test then advances the shared Scene and Engine clock with Until, Run, Frames, taps, drags
 * and button presses. It asserts on voice clips, pointer and baby states, bar values and loaded
 * levels. Every test begins with Scene.New, which resets the world and the static KeepThisValue
 * fields, so any preset of those fields has to come after it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayRoomTests
{
    /// <summary>
    /// The play room's scene, held as the engine's scene holds it.
    /// </summary>
    class PlayRoom
    {
        /// <summary>
        /// Keyed by the toy names, so Tap can look up the name that Wanted returns; a name outside
        /// the six throws KeyNotFoundException.
        /// </summary>
        public readonly Dictionary<string, GameObject> toys = new Dictionary<string, GameObject>();
        public readonly PlayScreen screen;
        public readonly SPBabyBehaviour boy, girl;
        public readonly GameObject cloud, clickDisable, popupEnd, popupHome;
        public readonly tk2dSprite cloudItem;
        public readonly AudioSource voice, dada;
        /// <summary>
        /// Fourteen clips named Voice0 to Voice13; the intro test checks by identity which one the
        /// voice helper holds at given times.
        /// </summary>
        public readonly AudioClip[] clips = Scene.Clips("Voice", 14);
        public readonly Animator pointer;
        public readonly ParticleSystem effect;
        public readonly BarBehaviour bar;
        public readonly GoogleAnalyticsV3 analytics;

        public PlayRoom()
        {
            // Raised by 1.5 before each use, so the six toys sit at x = -3.5, -2, -0.5, 1, 2.5 and
            // 4, all at y = -2.
            float x = -5;
            foreach (string name in new[] { "Cat", "Ponny", "Pig", "Duck", "Cow", "Dog" })
            {
                GameObject toy = Scene.Obj(name, x += 1.5f, -2);
                // Each toy gets the Items tag and a tk2dUIItem, and Tap hands that item to the
                // screen's handler.
                toy.tag = "Items";
                toy.AddComponent<tk2dUIItem>();
                toys[name] = toy;
            }
            // Both babies are built alike; with BabyIsMale set true by Scene.New, the first test
            // expects only the boy to stay active.
            boy = Baby("BabyBoy");
            girl = Baby("BabyGirl");
            cloud = Scene.Obj("Cloud", 2, 2);
            // The item sprite is a child of the cloud, and its sprite name is what Wanted reports
            // as the asked-for toy.
            cloudItem = Scene.Add<tk2dSprite>("Item", 2, 2, 0, cloud);
            cloud.AddComponent<CloudeController>().Item = cloudItem.gameObject;
            voice = Scene.Add<AudioSource>("VoiceHelper");
            voice.gameObject.AddComponent<PlayVoices>().audioClip = clips;
            pointer = Scene.Add<Animator>("BigPointer");
            pointer.gameObject.AddComponent<BigPointBehaviour>();
            clickDisable = Scene.Obj("ClickDisable");
            effect = Scene.Add<ParticleSystem>("Effect");
            // The effect's own Boom sound is what the round test expects to be playing after each
            // right toy.
            effect.gameObject.AddComponent<AudioSource>().clip = new AudioClip("Boom", 0.5f);
            dada = Scene.Add<AudioSource>("Dada");
            dada.clip = new AudioClip("Dada", 1);
            popupEnd = Scene.Obj("PopupEnd");
            popupHome = Scene.Obj("PopupHome");
            bar = Scene.Bar();
            analytics = Scene.Add<GoogleAnalyticsV3>("GoogleAnalytics");
            // No frame runs inside this constructor, so every screen field below is set before the
            // first frame a test runs.
            screen = Scene.Add<PlayScreen>("PlayScreen");
            screen.CurrBarObj = bar.gameObject;
            screen.Cloud = cloud;
            screen.BabyBoy = boy.gameObject;
            screen.BabyGirl = girl.gameObject;
            screen.VoiceHelper = voice.gameObject;
            screen.BigPointer = pointer.gameObject;
            screen.ClickDisable = clickDisable;
            screen.effect = effect;
            screen.PopupEnd = popupEnd;
            screen.PopupHome = popupHome;
            screen.googleAnalytics = analytics;
            screen.DadaObj = dada.gameObject;
        }

        /// <summary>
        /// Gives a baby an Animator, whose State the tests read, an AudioSource, two happy clips
        /// and two crying clips.
        /// </summary>
        static SPBabyBehaviour Baby(string name)
        {
            SPBabyBehaviour baby = Scene.Add<SPBabyBehaviour>(name);
            baby.gameObject.AddComponent<Animator>();
            baby.gameObject.AddComponent<AudioSource>();
            baby.HappyClips = Scene.Clips("Happy", 2);
            baby.CryingClips = Scene.Clips("Cry", 2);
            return baby;
        }

        /// <summary>
        /// Null while the cloud is hidden, which the tests take to mean no toy is asked for.
        /// </summary>
        public string Wanted { get { return cloud.activeSelf ? cloudItem.SpriteName : null; } }
        public string BoyState { get { return boy.GetComponent<Animator>().State; } }

        public void Tap(string toy)
        {
            // Calls the handler directly with the toy's UI item and runs no frame, so asserts
            // right after see only what the handler did at once.
            screen.SendMessage("ToyBtnDown", toys[toy].GetComponent<tk2dUIItem>());
        }
    }

    [Fact]
    public void RoundIntroThenFiveWantedToysThenTheEnd()
    {
        Scene.New();
        PlayRoom room = new PlayRoom();
        // One frame lets the screen start: it logs the Play Room view, shows only the boy and
        // leaves the bar full at 1.
        Scene.Frames(1);
        Assert.Equal(new[] { "Play Room" }, room.analytics.Screens);
        Assert.True(room.boy.gameObject.activeSelf);
        Assert.False(room.girl.gameObject.activeSelf);
        Assert.Equal(1f, room.bar.CurrBar.Value);
        // Stopping at 0.98 and then at 1 pins the first voice line to the frame at one second,
        // with nothing playing just before.
        Scene.Until(0.98f);
        Assert.False(room.voice.isPlaying);
        Scene.Until(1);
        Assert.Same(room.clips[0], room.voice.clip);
        // At 3 seconds the third clip plays with the pointer on a toy, at 7 the fourth with
        // PointMini, and at 9 the fifth.
        Scene.Until(3);
        Assert.Same(room.clips[2], room.voice.clip);
        Assert.Equal("PointToy", room.pointer.State);
        Scene.Until(7);
        Assert.Same(room.clips[3], room.voice.clip);
        Assert.Equal("PointMini", room.pointer.State);
        Scene.Until(9);
        Assert.Same(room.clips[4], room.voice.clip);
        // Through 10.98 seconds clicks stay blocked and no toy is wanted; at 11 the block lifts
        // and the rounds begin.
        Scene.Until(10.98f);
        Assert.True(room.clickDisable.activeSelf);
        Assert.Null(room.Wanted);
        Scene.Until(11);
        Assert.False(room.clickDisable.activeSelf);

        // Five rounds, each asking for a toy not yet given; after round i the bar target is 1 -
        // 0.2i, e.g. 0.6 after round 2 and 0 after round 5.
        List<string> given = new List<string>();
        for (int i = 1; i <= 5; i++)
        {
            string wanted = room.Wanted;
            Assert.NotNull(wanted);
            Assert.DoesNotContain(wanted, given);
            given.Add(wanted);
            room.Tap(wanted);
            Assert.Equal("Happy", room.BoyState);
            // Compared to four places, since repeated float subtraction of 0.2 is not exact.
            Assert.Equal(1 - 0.2f * i, room.bar.TargetVal, 4);
            Assert.Null(room.Wanted);
            // After 1.52 seconds the given toy is hidden, and the effect has played once per round
            // with its sound on.
            Engine.Run(1.52f);
            Assert.False(room.toys[wanted].activeSelf);
            Assert.Equal(i, room.effect.PlayCount);
            Assert.True(room.effect.GetComponent<AudioSource>().isPlaying);
            if (i < 5)
            {
                // 1.5 more seconds bring the next request; after the fifth toy the test checks the
                // ending instead.
                Engine.Run(1.5f);
            }
        }
        // The round's end plays the dada sound, shows the end popup and clears the started flag;
        // three more seconds bring the shown bar to 0 within two places.
        Assert.True(room.dada.isPlaying);
        Assert.True(room.popupEnd.activeSelf);
        Assert.False(KeepThisValue._PlayRoomStarted);
        Engine.Run(3);
        Assert.Equal(0f, room.bar.CurrBar.Value, 2);

        // The Happy event makes the baby's audio clip one of its happy clips.
        room.boy.SendMessage("AnimeEvent", Emotion.Happy);
        Assert.Contains(room.boy.GetComponent<AudioSource>().clip, room.boy.HappyClips);
        // Nothing is asserted here; the test only requires that this emotion value does not throw.
        room.boy.AnimeEvent((Emotion)4);
    }

    [Fact]
    public void ButtonsKeepTheRoundAndOpenTheGamesAndRooms()
    {
        Scene.New();
        PlayRoom room = new PlayRoom();
        List<string> loads = new List<string>();
        // Each load is recorded and the room rebuilt, so later presses reach a fresh screen, as
        // after a level change.
        Engine.LevelLoaded = level =>
        {
            loads.Add(level);
            room = new PlayRoom();
        };
        Scene.Until(11);
        // One right tap after the intro leaves the bar target at 0.8.
        room.Tap(room.Wanted);
        foreach (string button in new[] { "BtnJigsaw", "BtnShapeMatch", "BtnJoinDot" })
        {
            // Each game button saves the round state at once (bar 0.8, want index 2), and the
            // level loads within 1.6 seconds; the three buttons load JigsawPuzzle, ShapeMatch and
            // Fishing in turn.
            room.screen.Press("ButtonDown", button);
            Assert.Equal(0.8f, KeepThisValue._CurrentStatPlay, 4);
            Assert.Equal(2, KeepThisValue._CurrWantIndex);
            Engine.Run(1.6f);
        }
        Assert.Equal(new[] { "JigsawPuzzle", "ShapeMatch", "Fishing" }, loads);

        // Head puts the boy to sleep; ten Body presses bring him back to Happy.
        room.screen.Press("ButtonDown", "Head");
        Assert.Equal("Sleeping", room.BoyState);
        for (int i = 0; i < 10; i++)
        {
            room.screen.Press("ButtonDown", "Body");
        }
        Assert.Equal("Happy", room.BoyState);
        room.screen.Press("ButtonDown", "Kite");
        // Matched against the logged text exactly as written.
        Assert.Contains("Error: Kite not assaigned yet", Debug.Lines);

        room.screen.Press("ShowHome");
        Assert.True(room.popupHome.activeSelf);
        // Retry reloads Fishing once more, and ExitNextRoom, a second later, loads
        // City_DiningRoom.
        room.screen.Press("RetryMiniGame");
        Scene.Frames(1);
        room.screen.Press("ExitNextRoom");
        Engine.Run(1);
        Assert.Equal(new[] { "JigsawPuzzle", "ShapeMatch", "Fishing", "Fishing", "City_DiningRoom" }, loads);
    }

    [Fact]
    public void RoundRulesWrongToyDoubleTapAndReturn()
    {
        Scene.New();
        // Presets a round in progress, after New since New resets these fields: started, bar at
        // 0.6, want index 3.
        KeepThisValue._PlayRoomStarted = true;
        KeepThisValue._CurrentStatPlay = 0.6f;
        KeepThisValue._CurrWantIndex = 3;
        PlayRoom room = new PlayRoom();
        Scene.Frames(1);
        // The saved bar value is shown, and a toy is wanted after one frame, with no intro.
        Assert.Equal(0.6f, room.bar.CurrBar.Value);
        string wanted = room.Wanted;
        Assert.NotNull(wanted);

        // Any toy other than the wanted one: Dog when Cat is wanted, else Cat.
        string other = wanted == "Cat" ? "Dog" : "Cat";
        // A wrong toy makes the boy cry, leaves the target at 0.6 and keeps the same toy wanted.
        room.Tap(other);
        Assert.Equal("Cry", room.BoyState);
        Assert.Equal(0.6f, room.bar.TargetVal);
        Assert.Equal(wanted, room.Wanted);

        // Two quick taps on the right toy count once: the target drops by 0.2 to 0.4, not to 0.2.
        room.Tap(wanted);
        room.Tap(wanted);
        Assert.Equal(0.4f, room.bar.TargetVal, 4);
        // 3.02 seconds bring the next wanted toy, and tapping it takes the target to 0.2.
        Engine.Run(3.02f);
        room.Tap(room.Wanted);
        Assert.Equal(0.2f, room.bar.TargetVal, 4);
    }

    [Fact]
    public void TurtleSwipesAwayAndBackAndOtherToysOnlySound()
    {
        Scene.New();
        // The turtle has a walk clip and a Target at (2,0); the ball below has neither.
        SwapableItem turtle = Scene.Add<SwapableItem>("Turtle", -2, 0);
        turtle.gameObject.Box();
        turtle.gameObject.AddComponent<AudioSource>();
        turtle.audioClip = Scene.Clips("Turtle", 2);
        turtle.clip = turtle.gameObject.Anim("Walk");
        turtle.helpClip = Scene.Obj("Help").Anim("Help");
        turtle.Target = Scene.Obj("Target", 2, 0).transform;
        SwapableItem ball = Scene.Add<SwapableItem>("Ball", 0, -3);
        ball.gameObject.Box();
        AudioSource ballSound = ball.gameObject.AddComponent<AudioSource>();
        ball.audioClip = Scene.Clips("Ball", 1);
        ball.helpClip = Scene.Obj("BallHelp").Anim("Help");
        Scene.Frames(1);

        // Help shows its object, which is hidden again within 1.6 seconds.
        turtle.ShowHelp();
        Assert.True(turtle.helpClip.gameObject.activeSelf);
        Engine.Run(1.6f);
        Assert.False(turtle.helpClip.gameObject.activeSelf);

        // A drag starting on the turtle walks it to Target within 4 seconds; a drag from there
        // walks it back to its start at (-2,0).
        Scene.Drag(new Vector3(-2, 0), new Vector3(0, 0));
        Engine.Run(4);
        Assert.Equal(new Vector3(2, 0), turtle.transform.position);
        Assert.Equal("Walk", turtle.clip.CurrentClip.name);

        Scene.Drag(new Vector3(2, 0), new Vector3(0, 0));
        Engine.Run(4);
        Assert.Equal(new Vector3(-2, 0), turtle.transform.position);

        // The ball, with no Target, only plays its sound and stays where it was.
        Scene.Drag(new Vector3(0, -3), new Vector3(2, -3));
        Assert.True(ballSound.isPlaying);
        Assert.Equal(new Vector3(0, -3), ball.transform.position);
    }

    [Fact]
    public void PlaneTakesOffLoopsAndLands()
    {
        Scene.New();
        SwapableItem plane = Scene.Add<SwapableItem>("Plane", 0, -2);
        plane.gameObject.Box();
        AudioSource sound = plane.gameObject.AddComponent<AudioSource>();
        // Three clips, each 5 seconds long.
        plane.audioClip = Scene.Clips("Plane", 3, 5);
        plane.clip = plane.gameObject.Anim("Rotor");
        plane.helpClip = Scene.Obj("Help").Anim("Help");
        plane.Target = Scene.Obj("Target", 0, 2).transform;
        plane.Target2 = Scene.Obj("Target2", 6, 2).transform;
        plane.Target3 = Scene.Obj("Target3", -6, 0).transform;
        Scene.Frames(1);

        // A drag on the grounded plane plays the first clip; in 3 seconds it reaches Target (0,2)
        // with the second clip looping.
        Scene.Drag(new Vector3(0, -2), new Vector3(0, 0));
        Assert.Same(plane.audioClip[0], sound.clip);
        Engine.Run(3);
        Assert.Equal(new Vector3(0, 2), plane.transform.position);
        Assert.Same(plane.audioClip[1], sound.clip);
        Assert.True(sound.loop);

        // A drag from Target plays the third clip, and within 10 seconds the plane is back at its
        // start.
        Scene.Drag(new Vector3(0, 2), new Vector3(-2, 2));
        Assert.Same(plane.audioClip[2], sound.clip);
        Engine.Run(10);
        Assert.Equal(new Vector3(0, -2), plane.transform.position);

        // A second take-off followed by a downward drag also lands it back at (0,-2), and then its
        // sound has stopped.
        Scene.Drag(new Vector3(0, -2), new Vector3(0, 0));
        Engine.Run(3);
        Scene.Drag(new Vector3(0, 2), new Vector3(0, 0));
        Engine.Run(3);
        Assert.Equal(new Vector3(0, -2), plane.transform.position);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void DraggedToyFollowsThePointerAndGoesHome()
    {
        Scene.New();
        DragableItem toy = Scene.Add<DragableItem>("Duck", -2, 0);
        toy.gameObject.Box();
        AudioSource sound = toy.gameObject.AddComponent<AudioSource>();
        toy.audioClip = Scene.Clips("Quack", 2);
        // Both toys can be picked and both return home.
        toy.CanPick = toy.BackToOrigin = true;
        toy.ItemAnimationClip = toy.gameObject.Anim("Waddle");
        DragableItem bell = Scene.Add<DragableItem>("Bell", 2, 0);
        bell.gameObject.Box();
        bell.gameObject.AddComponent<AudioSource>();
        // An empty clip array gives the bell the no-sound case.
        bell.audioClip = new AudioClip[0];
        bell.CanPick = bell.BackToOrigin = true;
        Scene.Frames(1);

        // Press on the duck, move to (0,1) over 10 frames, then two more frames: it follows the
        // pointer at z = -6.
        Scene.Down(new Vector3(-2, 0));
        Scene.Move(new Vector3(0, 1));
        Scene.Frames(2);
        Assert.Equal(new Vector3(0, 1, -6), toy.transform.position);
        // Release plays Waddle and a quack; the duck stays where dropped for 0.4 seconds, then is
        // home at (-2,0) with z back to 0 within 5 seconds.
        Scene.Up(1);
        Assert.True(toy.ItemAnimationClip.Playing);
        Assert.True(sound.isPlaying);
        Engine.Run(0.4f);
        Assert.Equal(new Vector3(0, 1, -6), toy.transform.position);
        Engine.Run(5);
        Assert.Equal(new Vector3(-2, 0), toy.transform.position);

        Scene.Down(new Vector3(2, 0));
        Scene.Move(new Vector3(2, 2));
        Scene.Frames(1);
        Scene.Up(1);
        // Near is used since only one frame follows the move, so the bell may not have caught up
        // exactly.
        Assert.Equal(new Vector3(2, 2, -6), bell.transform.position, new Near());
        Engine.Run(1.5f);
        Assert.Equal(new Vector3(2, 2, -6), bell.transform.position, new Near());
        Engine.Run(5);
        Assert.Equal(new Vector3(2, 0), bell.transform.position);

        // Holding the bell 2.5 seconds before release still brings it home within 5 seconds.
        Scene.Down(new Vector3(2, 0));
        Scene.Move(new Vector3(2, 2));
        Engine.Run(2.5f);
        Scene.Up(1);
        Engine.Run(5);
        Assert.Equal(new Vector3(2, 0), bell.transform.position);
    }

    [Fact]
    public void BallFlickedIntoAWallSoundsByItsSpeed()
    {
        Scene.New();
        BallBounce ball = Scene.Add<BallBounce>("Ball", 0, 0);
        ball.gameObject.Box();
        ball.gameObject.AddComponent<Rigidbody>();
        AudioSource sound = ball.gameObject.AddComponent<AudioSource>();
        sound.clip = new AudioClip("Bounce", 2);
        // The wall at x = 4 is 1 wide, so its near face is at 3.5, and the ball's box reaches 0.5
        // either side of it.
        Scene.Obj("Wall", 4, 0).Box(1, 10, 100);
        Scene.Frames(1);

        // A 2-unit flick in 10 frames sends the ball into the wall, and the bounce plays at full
        // volume.
        Scene.Down(new Vector3(0, 0), 1);
        Scene.Move(new Vector3(2, 0), 10);
        Scene.Up(1);
        Engine.Run(1);
        Assert.True(sound.isPlaying);
        Assert.Equal(1f, sound.volume);

        // Reset to the origin at 3 units a second, the ball hits softer and sounds at 0.2.
        ball.transform.position = Vector3.zero;
        ball.rigidbody.velocity = new Vector3(3, 0, 0);
        Engine.Run(1.5f);
        Assert.Equal(0.2f, sound.volume);
    }

    [Fact]
    public void PointerShowsBesideTheTargetForThreeSeconds()
    {
        Scene.New();
        PointerBehaviour pointer = Scene.Add<PointerBehaviour>("Hand");
        pointer.gameObject.AddComponent<tk2dSprite>();
        pointer.gameObject.Anim("Point");
        GameObject target = Scene.Obj("Cat", 1, -2);
        Scene.Frames(1);
        // The hand is hidden until asked to point.
        Assert.False(pointer.renderer.enabled);

        pointer.PointToThis(target);
        Assert.True(pointer.renderer.enabled);
        Assert.True(pointer.HandPointer.Playing);
        // Offset (0.6, 0.6) from the target at z -10: target (1,-2) gives (1.6,-1.4,-10).
        Assert.Equal(new Vector3(1.6f, -1.4f, -10), pointer.transform.position);
        // Still shown at 2.9 seconds and hidden by 3.1.
        Engine.Run(2.9f);
        Assert.True(pointer.renderer.enabled);
        Engine.Run(0.2f);
        Assert.False(pointer.renderer.enabled);
    }

    [Fact]
    public void AmbientEyesStarsAndMouseFollower()
    {
        Scene.New();
        EyeControl eyes = Scene.Add<EyeControl>("Eyes");
        eyes.left_eye = Scene.Obj("LeftEye", -0.5f, 1);
        eyes.right_eye = Scene.Obj("RightEye", 0.5f, 1);
        RandomAnimate stars = Scene.Add<RandomAnimate>("Stars");
        for (int i = 0; i < 4; i++)
        {
            // Four looping 10-frame star clips; after one frame each plays from a frame in 0..9.
            Scene.Obj("Star" + i, 0, 0, 0, stars.gameObject).AddComponent<tk2dSpriteAnimator>().Library.Add(
                new tk2dSpriteAnimationClip("Star", 20, 10, true));
        }
        RandomAnimateMe bird = Scene.Add<RandomAnimateMe>("Bird");
        // The bird flaps at 2 seconds, not just before, stops by 3.98 and flaps again at 4.
        bird.MinWaitTime = 2;
        bird.MaxWaitTime = 3;
        tk2dSpriteAnimator flap = bird.gameObject.Anim("Flap");
        Camera.main.gameObject.AddComponent<tk2dCamera>().NativeResolution = new Vector2(960, 640);
        scriptMousePos follower = Scene.Add<scriptMousePos>("Follower");
        Scene.Frames(1);

        foreach (Transform star in stars.transform)
        {
            tk2dSpriteAnimator anim = star.GetComponent<tk2dSpriteAnimator>();
            Assert.Equal("Star", anim.CurrentClip.name);
            Assert.InRange(anim.CurrentFrame, 0, 9);
            Assert.True(anim.Playing);
        }

        Scene.Until(1.98f);
        Assert.False(flap.Playing);
        Scene.Until(2);
        Assert.True(flap.Playing);
        Scene.Until(3.98f);
        Assert.False(flap.Playing);
        Scene.Until(4);
        Assert.True(flap.Playing);

        // A touch with the pointer at (0.6,1.5) shifts each eye by 0.025 in x and 0.5/24 in y,
        // e.g. the left eye from (-0.5,1) to about (-0.475,1.0208).
        Scene.Point(new Vector3(0.6f, 1.5f));
        Input.touches = new Touch[1];
        Scene.Frames(1);
        Input.touches = new Touch[0];
        Assert.Equal(new Vector3(-0.475f, 1 + 0.5f / 24), eyes.left_eye.transform.position);
        Assert.Equal(new Vector3(0.525f, 1 + 0.5f / 24), eyes.right_eye.transform.position);
        // Moved eyes settle back between 2.9 and 3.1 seconds later.
        Engine.Run(2.9f);
        Assert.NotEqual(new Vector3(-0.5f, 1), eyes.left_eye.transform.position);
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(-0.5f, 1), eyes.left_eye.transform.position);
        Assert.Equal(new Vector3(0.5f, 1), eyes.right_eye.transform.position);

        Input.mousePosition = new Vector3(612, 484);
        Scene.Frames(1);
        float divX = 1024 / 960f, divY = 1.2f * (683 / 768f);
        // Expected from the screen factors written out above, against the camera's 960x640 native
        // resolution.
        Assert.Equal(new Vector3(100 / divX / 100, 100 / divY / 100), follower.transform.position);
    }
}

/// <summary>
/// Positions compared to within a hundredth.
/// </summary>
class Near : IEqualityComparer<Vector3>
{
    /// <summary>
    /// Within 0.01 world units by straight-line distance.
    /// </summary>
    public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }
    /// <summary>
    /// One hash for all vectors, so near vectors are never separated by hash before Equals decides.
    /// </summary>
    public int GetHashCode(Vector3 v) { return 0; }
}
