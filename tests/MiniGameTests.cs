/*
 * Plays the four mini-games (fishing, jigsaw, shape match and join the dots) from start to their
 * exit load. Builders create each scene's objects and wire them into the game's fields, some by
 * reflection. Tests move a fake pointer with Scene.Down, Move, Up, Drag and Tap and step a fake
 * clock with Engine.Run, Frame and Frames. Results are read from active flags, renderer state,
 * sound clips, particle play counts and the loads list. New must run first in each test because it
 * resets the scene and the loads list.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
    /// <summary>
    /// Static and shared by the class; New clears it.
    /// </summary>
    static List<string> loads = new List<string>();

    static void New()
    {
        Scene.New();
        loads.Clear();
        // Passed as a method group, so every loaded level name is appended in order.
        Engine.LevelLoaded = loads.Add;
    }

    static PlayVoices Voices()
    {
        PlayVoices voices = Scene.Add<PlayVoices>("VoiceHelper");
        voices.gameObject.AddComponent<AudioSource>();
        // Fourteen clips named from Voice; the games are handed this helper's game object, not the
        // component.
        voices.audioClip = Scene.Clips("Voice", 14);
        return voices;
    }

    /// <summary>
    /// The fishing scene: the game's collider over the screen behind everything, the hook at the
    /// top, and fish that do not swim unless given a speed.
    /// </summary>
    class Pond
    {
        public readonly FishingGame game;
        public readonly AudioSource sound;
        public readonly tk2dSprite hook;
        public readonly LineRenderer line;
        public readonly tk2dUIProgressBar bar;
        public readonly GameObject popup, win, lose;

        public Pond()
        {
            game = Scene.Obj("Fishing", 0, 0, 2).Box(20, 15).AddComponent<FishingGame>();
            sound = game.gameObject.AddComponent<AudioSource>();
            // The hook starts at (0, 3), which is also where the line's first point and the hook's
            // resting place are expected.
            hook = Scene.Add<tk2dSprite>("Hook", 0, 3);
            line = Scene.Add<LineRenderer>("Line");
            bar = Scene.Add<tk2dUIProgressBar>("Bar");
            popup = Scene.Obj("Popup");
            win = Scene.Obj("WinPop", 0, 0, 0, popup);
            lose = Scene.Obj("LosePop", 0, 0, 0, popup);
            game.Hook = hook;
            game.LineMaker = line;
            game.Bar = bar;
            game.PopupBox = popup;
            game.WinPop = win;
            game.LosePop = lose;
            // Three distinct clips let tests tell the reel, catch and win sounds apart by
            // reference.
            game.HookReel = new AudioClip("Reel", 5);
            game.FishCatch = new AudioClip("Catch", 5);
            game.Win = new AudioClip("Win", 5);
        }

        public FishBehaviour Fish(string name, float x, float y, bool main, int speed = 0)
        {
            // Box() gives a default collider; the catch test expects the game to resize it to the
            // body's 2 by 0.5 size with a depth of 10.
            FishBehaviour fish = Scene.Obj(name, x, y).Box().AddComponent<FishBehaviour>();
            Scene.Add<tk2dSprite>(name + "Body", x, y, 0, fish.gameObject).renderer.size = new Vector3(2, 0.5f, 1);
            fish.isMainFish = main;
            fish.speed = speed;
            // Speed 0 keeps the fish still; every fish gets weight 2.
            fish.weight = 2;
            return fish;
        }

        /// <summary>
        /// A press on the game once the swinging hook points nearly straight down.
        /// </summary>
        public void Throw()
        {
            // Steps frame by frame until the absolute sine of the hook's z angle is at most 0.05,
            // about 2.9 degrees either side of straight down.
            while (Mathf.Abs(Mathf.Sin(hook.transform.eulerAngles.z * Mathf.PI / 180)) > 0.05f)
            {
                Engine.Frame();
            }
            Scene.Down(new Vector3(5, 3), 1);
        }
    }

    [Fact]
    public void FishingCatchesTheMainFish()
    {
        New();
        Pond pond = new Pond();
        FishBehaviour fish = pond.Fish("Goldfish", 0, 0, true);
        // The goldfish sits at (0, 0), straight below the hook.
        pond.Throw();
        Assert.Same(pond.game.HookReel, pond.sound.clip);
        Assert.Equal("Fish", fish.tag);
        Assert.Equal(new Vector3(2, 0.5f, 10), fish.GetComponent<BoxCollider>().size);
        Engine.Run(0.2f);
        // The hook falls 5 units per second: 3 - 0.2 × 5 = 2, checked to one decimal place.
        Assert.Equal(3 - 0.2f * 5, pond.hook.transform.position.y, 1);
        // The line's far end follows the hook within 0.2 units, and its start stays at the hook's
        // rest point.
        Assert.True(Vector3.Distance(pond.hook.transform.position, pond.line.GetPosition(1)) < 0.2f);
        Assert.Equal(new Vector3(0, 3), pond.line.GetPosition(0));
        // By 0.6 s the hook has fallen to about y 0 (3 - 0.6 × 5), the fish's height, and the fish
        // is caught with the catch clip.
        Engine.Run(0.4f);
        Assert.False(fish.notDead);
        Assert.Same(pond.game.FishCatch, pond.sound.clip);
        // Once caught, the fish rides at the hook's position.
        Engine.Run(0.5f);
        Assert.Equal(pond.hook.transform.position, fish.transform.position);
        Assert.False(pond.popup.activeSelf);
        // The win popup appears between 1.1 and 1.9 s after the throw, with its sibling LosePop
        // hidden.
        Engine.Run(0.8f);
        Assert.True(pond.popup.activeSelf && pond.win.activeSelf);
        Assert.False(pond.lose.activeSelf);
        Assert.Same(pond.game.Win, pond.sound.clip);
        // The expected bar value is 1 - 2/30, about 0.93, checked to one decimal place.
        Assert.Equal(1 - 2 / 30f, pond.bar.Value, 1);

        pond.game.Press("ExitMiniGame");
        // Exit loads City_PlayMode within one second.
        Engine.Run(1);
        Assert.Equal(new[] { "City_PlayMode" }, loads);
    }

    [Fact]
    public void FishingSwingsPutsAwayOtherFishReelsInOnReleaseAndTimesOut()
    {
        New();
        Pond pond = new Pond();
        FishBehaviour other = pond.Fish("Minnow", 0, 0, false);
        // Right and Left start at x 6.5 and -6.5 with speed 2 and are expected to swim toward the
        // middle, with only the left one's sprite flipped.
        FishBehaviour right = pond.Fish("Right", 6.5f, -3, false, 2);
        FishBehaviour left = pond.Fish("Left", -6.5f, -3, false, 2);
        Scene.Frames(25);
        Assert.True(right.transform.position.x < 6.5f && !right.GetComponentInChildren<tk2dSprite>().FlipX);
        Assert.True(left.transform.position.x > -6.5f && left.GetComponentInChildren<tk2dSprite>().FlipX);
        float high = 0, low = 360;
        // Over 400 frames the hook's angle is split into the side below 180 and the side above 180
        // to find the swing's extremes. The expected extremes are about 90 and 270, roughly 90
        // degrees each way from straight down.
        for (int i = 0; i < 400; i++)
        {
            Engine.Frame();
            float z = pond.hook.transform.eulerAngles.z;
            high = z < 180 ? System.Math.Max(high, z) : high;
            low = z > 180 ? System.Math.Min(low, z) : low;
        }
        Assert.InRange(high, 90, 92.01f);
        Assert.InRange(low, 267.99f, 270);
        // Before any throw the line's second point is still zero.
        Assert.Equal(Vector3.zero, pond.line.GetPosition(1));

        // Only a non-main fish lies below. After 2 s that fish is expected to be hidden, the hook
        // back at (0, 3), no popup shown and the swing running again.
        pond.Throw();
        Engine.Run(2);
        Assert.False(other.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 3), pond.hook.transform.position);
        Assert.False(pond.popup.activeSelf);
        float angle = pond.hook.transform.eulerAngles.z;
        Scene.Frames(2);
        Assert.NotEqual(angle, pond.hook.transform.eulerAngles.z);

        // Up ends the previous press so the next Throw is a fresh press.
        Scene.Up();
        pond.Throw();
        Engine.Run(0.2f);
        // Releasing 0.2 s into the drop is expected to turn the hook back upward, which shows as y
        // rising over two frames.
        Scene.Up(1);
        float lowest = pond.hook.transform.position.y;
        Scene.Frames(2);
        Assert.True(pond.hook.transform.position.y > lowest);

        // With no catch, the lose popup is expected between the 29.9 and 30.1 s marks, and the win
        // popup stays hidden.
        Scene.Until(29.9f);
        Assert.False(pond.popup.activeSelf);
        Scene.Until(30.1f);
        Assert.True(pond.popup.activeSelf && pond.lose.activeSelf);
        Assert.False(pond.win.activeSelf);
    }

    /// <summary>
    /// The jigsaw's scene: each round's pieces along the bottom and their shades above them, all
    /// rounds in the same places; every shapes array ends with the object named EmptyObject.
    /// </summary>
    static JigsawPuzzleScript Jigsaw(out tk2dSprite[][] pieces, out tk2dSprite[][] shades)
    {
        JigsawPuzzleScript game = Scene.Add<JigsawPuzzleScript>("Jigsaw");
        game.gameObject.AddComponent<AudioSource>();
        game.Voiced();
        game.VoiceHelper = Voices().gameObject;
        game.popUp = Scene.Obj("PopUp");
        game.effect = Scene.Add<ParticleSystem>("Effect");
        // One EmptyObject, far off at (20, 20), closes every round's shapes array.
        tk2dSprite empty = Scene.Add<tk2dSprite>("EmptyObject", 20, 20);
        // Pieces per round; round r uses counts[r - 1].
        int[] counts = { 3, 4, 4, 5, 6 };
        pieces = new tk2dSprite[5][];
        shades = new tk2dSprite[5][];
        for (int set = 1; set <= 5; set++)
        {
            int n = counts[set - 1];
            // One slot more than the shades, for the trailing EmptyObject; round 2, for example,
            // gets pieces at x -5, -3, -1 and 1 plus EmptyObject.
            pieces[set - 1] = new tk2dSprite[n + 1];
            shades[set - 1] = new tk2dSprite[n];
            for (int i = 0; i < n; i++)
            {
                pieces[set - 1][i] = Scene.Add<tk2dSprite>("S" + set + "_Piece" + (i + 1), -5 + 2 * i, -3);
                pieces[set - 1][i].gameObject.Box();
                // Each shade sits 4.5 units straight above its piece, at the same x.
                shades[set - 1][i] = Scene.Add<tk2dSprite>("S" + set + "_Shade" + (i + 1), -5 + 2 * i, 1.5f);
            }
            pieces[set - 1][n] = empty;
            // Fields are found by name. S{set}_Slide and S{set}_Image get new sprites at z 3, and
            // the empty part stores the arrays in shapes_Set{set} and shades_Set{set}.
            foreach (string part in new[] { "_Slide", "_Image", "" })
            {
                if (part == "")
                {
                    typeof(JigsawPuzzleScript).GetField("shapes_Set" + set).SetValue(game, pieces[set - 1]);
                    typeof(JigsawPuzzleScript).GetField("shades_Set" + set).SetValue(game, shades[set - 1]);
                    continue;
                }
                typeof(JigsawPuzzleScript).GetField("S" + set + part).SetValue(game, Scene.Add<tk2dSprite>("S" + set + part, 0, 0, 3));
            }
        }
        return game;
    }

    static void Fit(tk2dSprite piece, tk2dSprite shade, float lift = 0)
    {
        // lift moves the target that many units below the shade; the shape-match tests pass 0.4 to
        // show that a drop slightly off the shade still counts.
        Scene.Drag(piece.transform.position, shade.transform.position - new Vector3(0, lift));
    }

    [Fact]
    public void JigsawFiveRounds()
    {
        New();
        tk2dSprite[][] pieces, shades;
        JigsawPuzzleScript game = Jigsaw(out pieces, out shades);
        AudioSource sound = game.GetComponent<AudioSource>();
        // After one frame only round 1's pieces are active, its shades are hidden and its slide is
        // shown.
        Scene.Frames(1);
        Assert.True(pieces[0][2].gameObject.activeSelf);
        Assert.False(pieces[1][0].gameObject.activeSelf);
        Assert.False(shades[0][0].renderer.enabled);
        Assert.True(game.S1_Slide.renderer.enabled);

        // Pressing a piece plays the tap sound and scales it to 1.2. Moving carries it, and
        // releasing over its shade hides it and shows the shade at z 1 with the matched sound.
        Scene.Down(pieces[0][0].transform.position);
        Assert.Same(game.tapSound, sound.clip);
        Assert.Equal(new Vector3(1.2f, 1.2f, 0), pieces[0][0].transform.localScale);
        Scene.Move(shades[0][0].transform.position);
        Assert.Equal(shades[0][0].transform.position, pieces[0][0].transform.position);
        Scene.Up();
        Assert.False(pieces[0][0].gameObject.activeSelf);
        Assert.True(shades[0][0].renderer.enabled);
        Assert.Equal(1, shades[0][0].transform.position.z);
        Assert.Same(game.matchedSound, sound.clip);

        // Completing round 1 plays the effect once, swaps the slide for the image and plays the
        // complete sound.
        Fit(pieces[0][1], shades[0][1]);
        Fit(pieces[0][2], shades[0][2]);
        Assert.Equal(1, game.effect.PlayCount);
        Assert.False(game.S1_Slide.renderer.enabled);
        Assert.True(game.S1_Image.renderer.enabled);
        Assert.Same(game.lvlCompleteSound, sound.clip);
        Engine.Run(0.5f);
        // Half a second later the shade's alpha is about 0.5.
        Assert.InRange(shades[0][0].color.a, 0.4f, 0.6f);
        // Round 2 appears after more than 4.3 s and by 4.6 s from completion, with round 1's
        // pieces hidden.
        Engine.Run(3.8f);
        Assert.False(pieces[1][0].gameObject.activeSelf);
        Engine.Run(0.3f);
        Assert.True(pieces[1][0].gameObject.activeSelf && pieces[1][3].gameObject.activeSelf);
        Assert.False(pieces[0][0].gameObject.activeSelf);

        // Rounds 2 to 5 are filled in order, each followed by 4.6 s so that the next round is
        // live.
        for (int set = 1; set < 5; set++)
        {
            for (int i = 0; i < shades[set].Length; i++)
            {
                Fit(pieces[set][i], shades[set][i]);
            }
            Engine.Run(4.6f);
        }
        // After the last round the game loads City_PlayMode.
        Engine.Run(1);
        Assert.Equal(new[] { "City_PlayMode" }, loads);
    }

    /// <summary>
    /// The shape-match scene: six shapes in the tray below y -1, twelve slides, shades and covers.
    /// </summary>
    static ShapeMatchScript ShapeMatch()
    {
        ShapeMatchScript game = Scene.Add<ShapeMatchScript>("ShapeMatch");
        game.gameObject.AddComponent<AudioSource>();
        game.Voiced();
        game.VoiceHelper = Voices().gameObject;
        game.particle = Scene.Add<ParticleSystem>("Particle");
        // Seven shapes: Shape1 to Shape6 at x -5, -3, -1, 1, 3 and 5 on y -3, plus EmptySprite at
        // x 7, all with colliders.
        game.shapes = new tk2dSprite[7];
        for (int i = 0; i < 7; i++)
        {
            game.shapes[i] = Scene.Add<tk2dSprite>(i < 6 ? "Shape" + (i + 1) : "EmptySprite", -5 + 2 * i, -3);
            game.shapes[i].gameObject.Box();
        }
        game.slides = new tk2dSprite[12];
        game.shades = new tk2dSprite[12];
        game.topSlides = new tk2dSprite[12];
        // Slides, shades and covers are left unplaced here; the tests' expected shade positions
        // come from the game's own layout.
        for (int i = 0; i < 12; i++)
        {
            game.slides[i] = Scene.Add<tk2dSprite>("Slide" + i);
            game.shades[i] = Scene.Add<tk2dSprite>("Shade" + i);
            game.topSlides[i] = Scene.Add<tk2dSprite>("Cover" + i);
        }
        return game;
    }

    [Fact]
    public void ShapeMatchSixSets()
    {
        New();
        // Set before the first frame; the shade positions asserted below are for this size.
        Screen.width = 2048;
        Screen.height = 1536;
        ShapeMatchScript game = ShapeMatch();
        AudioSource sound = game.GetComponent<AudioSource>();
        Scene.Frames(1);
        Assert.Equal(new Vector3(1.5f, 1.5f, 0), game.shades[0].transform.position);
        Assert.Equal(new Vector3(0, 9, 0), game.shades[3].transform.position);
        // At start covers 0 and 1 are hidden and cover 2 is shown; after 0.5 s slide 0's alpha is
        // about 0.5.
        Assert.False(game.topSlides[0].renderer.enabled || game.topSlides[1].renderer.enabled);
        Assert.True(game.topSlides[2].renderer.enabled);
        Engine.Run(0.5f);
        Assert.InRange(game.slides[0].color.a, 0.4f, 0.6f);

        Scene.Down(game.shapes[0].transform.position);
        Assert.Equal(new Vector3(1.2f, 1.2f, 0), game.shapes[0].transform.localScale);
        // Releasing 0.4 below shade 0 still matches. The shape then returns to its tray spot (-5,
        // -3) at scale 1, and cover 2 is hidden.
        Scene.Move(game.shades[0].transform.position - new Vector3(0, 0.4f));
        Scene.Up();
        Assert.True(game.shades[0].renderer.enabled);
        Assert.False(game.topSlides[2].renderer.enabled);
        Assert.Same(game.matchedSound, sound.clip);
        Assert.Equal(new Vector3(-5, -3), game.shapes[0].transform.position);
        Assert.Equal(new Vector3(1, 1, 0), game.shapes[0].transform.localScale);

        // Shades per set; shade j takes shape j % 6, so shade 7 takes Shape2 and shade 11 takes
        // Shape6.
        int[] counts = { 3, 4, 6, 8, 10, 12 };
        for (int set = 0; set < 6; set++)
        {
            // Set 0 starts at shade 1 because shade 0 was filled above.
            for (int j = set == 0 ? 1 : 0; j < counts[set]; j++)
            {
                Fit(game.shapes[j % 6], game.shades[j], 0.4f);
                Assert.True(game.shades[j].renderer.enabled);
            }
            // The particle count grows by one per finished set, and 3.6 s is enough for the next
            // set to appear.
            Assert.Equal(set + 1, game.particle.PlayCount);
            Assert.Same(game.lvlCompleteSound, sound.clip);
            Engine.Run(3.6f);
        }
        Engine.Run(1);
        Assert.Equal(new[] { "City_PlayMode" }, loads);
    }

    [Fact]
    public void ReleasesWhileASetEndsFinishItOnceAndAHeldShapeGoesBack()
    {
        New();
        ShapeMatchScript game = ShapeMatch();
        Scene.Frames(1);
        // Filling shades 0 to 2 finishes the first set.
        for (int j = 0; j < 3; j++)
        {
            Fit(game.shapes[j], game.shades[j], 0.4f);
        }
        Vector3 tray = game.shapes[3].transform.position;
        // A tap and then a held press on Shape4 span the 3.6 s change of set. Releasing afterwards
        // must not finish the set again: the particle count stays 1, shade 3 moves to (0.75, 2, 0)
        // and the held shape ends back at its tray spot.
        Scene.Tap(tray);
        Scene.Down(tray);
        Engine.Run(3.6f);
        Scene.Up();
        Assert.Equal(1, game.particle.PlayCount);
        Assert.Equal(new Vector3(0.75f, 2, 0), game.shades[3].transform.position);
        Assert.Equal(tray, game.shapes[3].transform.position);
    }

    /// <summary>
    /// The join-the-dots scene: two puzzles, each with its picture and then its dots, the game on
    /// the object named Script.
    /// </summary>
    static JoinDots Dots(out Dot[][] dots)
    {
        JoinDots game = Scene.Add<JoinDots>("Script");
        game.gameObject.AddComponent<AudioSource>();
        game.Voiced();
        game.VoiceHelper = Voices().gameObject;
        game.DotMarker = Scene.Obj("Marker");
        game.WinEffect = Scene.Add<ParticleSystem>("WinEffect");
        game.PuzzleList = new GameObject[2];
        dots = new Dot[2][];
        // Corner for each dot index: 0 left, 1 top, 2 right, 3 bottom, each two units from the
        // centre.
        Vector3[] corners = { new Vector3(-2, 0), new Vector3(0, 2), new Vector3(2, 0), new Vector3(0, -2) };
        for (int p = 0; p < 2; p++)
        {
            game.PuzzleList[p] = Scene.Obj("Puzzle" + p);
            // The picture is each puzzle's first child and the Dots holder its second; tests reach
            // them with GetChild(0) and GetChild(1).
            Scene.Add<tk2dSprite>("Picture", 0, 0, 1, game.PuzzleList[p]);
            GameObject list = Scene.Obj("Dots", 0, 0, 0, game.PuzzleList[p]);
            dots[p] = new Dot[4];
            // Dots are created in the order 2, 0, 3, 1, so sibling order differs from myIndex.
            foreach (int i in new[] { 2, 0, 3, 1 })
            {
                dots[p][i] = Scene.Obj("Dot" + i, corners[i].x, corners[i].y, 0, list).Box(0.5f, 0.5f).AddComponent<Dot>();
                dots[p][i].myIndex = i;
            }
        }
        return game;
    }

    static void Enter(Dot dot)
    {
        // Moves the pointer onto the dot and then 0.6 up and right, away from it.
        Scene.Move(dot.transform.position, 5);
        Scene.Move(dot.transform.position + new Vector3(0.6f, 0.6f), 2);
    }

    [Fact]
    public void JoinTheDotsDrawsThePicture()
    {
        New();
        Dot[][] dots;
        JoinDots game = Dots(out dots);
        AudioSource sound = game.GetComponent<AudioSource>();
        // At start only puzzle 0 is active, its picture is hidden and the marker sits on dot 0.
        Scene.Frames(1);
        GameObject picture = game.PuzzleList[0].transform.GetChild(0).gameObject;
        Assert.True(game.PuzzleList[0].activeSelf);
        Assert.False(game.PuzzleList[1].activeSelf || picture.activeSelf);
        Assert.Equal(dots[0][0].transform.position, game.DotMarker.transform.position);

        // After dots 0 and 1 the marker moves to dot 2, the next in myIndex order.
        Enter(dots[0][0]);
        Enter(dots[0][1]);
        Assert.Equal(dots[0][2].transform.position, game.DotMarker.transform.position);
        Assert.Same(game.lineConnect, sound.clip);
        // Pitch rises 0.05 per joined dot after the first: 1.05 after two dots and 1.15 after
        // four, while the out-of-order test expects 1 after one.
        Assert.Equal(1.05f, sound.pitch, 3);
        // Segment 0 runs from dot 0 to dot 1 in screen space, and segment 1 ends at the pointer.
        VectorLineSegments(game, out List<Vector2[]> segments);
        Vector2 from = Camera.main.WorldToScreenPoint(dots[0][0].transform.position);
        Vector2 to = Camera.main.WorldToScreenPoint(dots[0][1].transform.position);
        Assert.Equal(from, segments[0][0]);
        Assert.Equal(to, segments[0][1]);
        Assert.Equal((Vector2)Input.mousePosition, segments[1][1]);

        Enter(dots[0][2]);
        Enter(dots[0][3]);
        Assert.Equal(1.15f, sound.pitch, 3);
        // Returning to dot 0 closes the shape: the win effect plays once with the win clip, the
        // dots are hidden and the picture is shown faint.
        Enter(dots[0][0]);
        Assert.Equal(1, game.WinEffect.PlayCount);
        Assert.Same(game.Win, sound.clip);
        Assert.False(game.PuzzleList[0].transform.GetChild(1).gameObject.activeSelf);
        Assert.True(picture.activeSelf);
        Assert.InRange(picture.GetComponent<tk2dSprite>().color.a, 0.01f, 0.2f);
        // The picture is fully opaque 2.1 s later.
        Engine.Run(2.1f);
        Assert.Equal(1f, picture.GetComponent<tk2dSprite>().color.a);

        // Next wraps from puzzle 1 back to 0, and two Prv presses from 0 land on 0 again, with the
        // picture hidden as at start.
        game.Press("NextPuzzle");
        Assert.True(game.PuzzleList[1].activeSelf);
        Assert.False(game.PuzzleList[0].activeSelf);
        game.Press("NextPuzzle");
        Assert.True(game.PuzzleList[0].activeSelf);
        game.Press("PrvPuzzle");
        game.Press("PrvPuzzle");
        Assert.True(game.PuzzleList[0].activeSelf);
        Assert.False(game.PuzzleList[0].transform.GetChild(0).gameObject.activeSelf);
        // Exiting this game loads City_BedRoom.
        game.Press("ExitMiniGame");
        Engine.Run(1);
        Assert.Equal(new[] { "City_BedRoom" }, loads);
    }

    static void VectorLineSegments(JoinDots game, out List<Vector2[]> segments)
    {
        // Reads the private line field by reflection to get its Segments list.
        segments = ((Vectrosity.VectorLine)typeof(JoinDots).GetField("line",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(game)).Segments;
    }

    [Fact]
    public void WrongDropsAndOutOfOrderDotsAreIgnored()
    {
        New();
        tk2dSprite[][] pieces, shades;
        JigsawPuzzleScript jigsaw = Jigsaw(out pieces, out shades);
        Scene.Frames(1);
        // Piece 0 dropped on shade 1 is turned down: it stays active and returns to (-5, -3) at
        // scale 1, neither shade shows and the not-matched sound plays.
        Fit(pieces[0][0], shades[0][1]);
        Assert.True(pieces[0][0].gameObject.activeSelf);
        Assert.Equal(new Vector3(-5, -3), pieces[0][0].transform.position);
        Assert.Equal(new Vector3(1, 1, 0), pieces[0][0].transform.localScale);
        Assert.False(shades[0][1].renderer.enabled || shades[0][0].renderer.enabled);
        Assert.Same(jigsaw.notMatchedSound, jigsaw.GetComponent<AudioSource>().clip);

        // Each New resets the scene, so three games can be checked in one test.
        New();
        ShapeMatchScript shapes = ShapeMatch();
        Scene.Frames(1);
        // Shape2 on shade 0 is refused. Shape3 on shade 2 takes its slot in the full run, yet is
        // also refused while shades 0 and 1 are empty, and goes back to (-1, -3).
        Fit(shapes.shapes[1], shapes.shades[0], 0.4f);
        Assert.False(shapes.shades[0].renderer.enabled || shapes.shades[1].renderer.enabled);
        Fit(shapes.shapes[2], shapes.shades[2], 0.4f);
        Assert.False(shapes.shades[2].renderer.enabled);
        Assert.Equal(new Vector3(-1, -3), shapes.shapes[2].transform.position);

        New();
        Dot[][] dots;
        JoinDots game = Dots(out dots);
        Scene.Frames(1);
        Enter(dots[0][0]);
        // Skipping from dot 0 to dot 2 is ignored: the marker stays on dot 1 and pitch stays 1.
        Enter(dots[0][2]);
        Assert.Equal(dots[0][1].transform.position, game.DotMarker.transform.position);
        Assert.Equal(1f, game.GetComponent<AudioSource>().pitch);
    }
}
