/*
 * Plays the bedroom and story-book scenes through xUnit facts, checking popups, voice lines, clip
 * names, bar values and the levels loaded. The Bedroom helper builds the ten objects the room
 * controls, plus buttons, babies, clothes and helpers, before adding BedRoom. The Book helper
 * builds a page animator holding three book clips and connects SwapableBook and PageControll to
 * each other. Facts set KeepThisValue fields such as CapImg, DressImg or BookName before building,
 * then drive the scene with taps, presses, drags and timed runs. Engine.LevelLoaded records each
 * level and, where a fact reloads the bedroom, builds it again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BedTests
{
    /// <summary>
    /// The bedroom's scene, the room's script starting after the parts it drives.
    /// </summary>
    class Bedroom
    {
        public readonly BedRoom room;
        /// <summary>
        /// Ten objects handed to the room as ThingsToControl: 0 Mobile, 1 Fairy, 2 Bear, 3 Blanket,
        /// 4 Dark, 5 SongList, 6 BearTarget, 7 BookSelector, 8 BearGlow, 9 LampGlow.
        /// </summary>
        public readonly GameObject[] things = new GameObject[10];
        public readonly GameObject songs, books, lamp, drawerMain, jigsaw, holder, popupHome;
        public readonly tk2dSpriteAnimator boy;
        public readonly tk2dSprite cap, dress;
        public readonly AudioSource music, voice;
        public readonly AudioClip[] clips = Scene.Clips("Voice", 11);
        public readonly Animator pointer;
        public readonly BarBehaviour bar;
        public readonly GoogleAnalyticsV3 analytics;

        public Bedroom()
        {
            GameObject roomObject = Scene.Obj("BedRoom");
            string[] names = { "Mobile", "Fairy", "Bear", "Blanket", "Dark", "SongList", "BearTarget", "BookSelector",
                "BearGlow", "LampGlow" };
            for (int i = 0; i < 10; i++)
            {
                things[i] = Scene.Obj(names[i], -7 + 1.5f * i, 2.5f);
            }
            things[0].Box().Anim("Spin");
            things[1].AddComponent<Animator>();
            things[2].Box(1, 1, 1, true).AddComponent<TriggerItem>().coltroller = roomObject;
            // The blanket is moved to (0, -1) and given a 4-wide box, so a drag from x -1.5 to 1.5
            // at y -1 stays on it.
            things[3].transform.position = new Vector3(0, -1);
            things[3].Box(4, 1).Anim("Blanket");
            // Adds the BlenketUpnDown clip that the blanket switches to after its Blanket clip.
            things[3].GetComponent<tk2dSpriteAnimator>().Library.Add(new tk2dSpriteAnimationClip("BlenketUpnDown", 4, 4, true));
            // Selected index 1 picks the lullaby: PlayTheLola plays audioClip[1] and saves 1 in
            // KeepThisValue.SelectedIndex.
            things[5].AddComponent<tk2dUIToggleButtonGroup>().SelectedIndex = 1;
            things[7].Box().Anim("Glow");
            things[8].Anim("Glow");
            things[9].Anim("Glow");
            // The bear is dropped into this deep holder box and then snaps to BearTarget's
            // position.
            holder = Scene.Obj("BearHolder", 4, -1).Box(1, 1, 30);
            songs = Scene.Obj("SongPopUp");
            books = Scene.Obj("BookPopUp");
            // Books are placed 2 apart from x -1, so a tap at (1, 0) hits Book2.
            for (int i = 1; i <= 3; i++)
            {
                Scene.Obj("Book" + i, -3 + 2 * i, 0, 0, books).Box();
            }
            lamp = Button("Lamp", 6, 1);
            Button("Drawer", 6, -1);
            drawerMain = Button("DrawerMain", 6, -3);
            jigsaw = Scene.Obj("BtnJigsaw", -6, -3).Box();
            boy = Scene.Obj("BabyBoy", 0, 0, 1).Anim("BabyHSleep", "BabyFSleep");
            GameObject girl = Scene.Obj("BabyGirl", 0, 0, 1);
            girl.Anim("GBabyHSleep", "GBabyFSleep");
            cap = Scene.Add<tk2dSprite>("Cap", 0, 0.5f, 1);
            dress = Scene.Add<tk2dSprite>("Dress", 0, 0, 1);
            voice = Scene.Add<AudioSource>("VoiceHelper");
            voice.gameObject.AddComponent<BedVoices>().audioClip = clips;
            pointer = Scene.Add<Animator>("BigPointer");
            pointer.gameObject.AddComponent<BigPointBehaviour>();
            bar = Scene.Bar();
            popupHome = Scene.Obj("PopupHome");
            analytics = Scene.Add<GoogleAnalyticsV3>("GoogleAnalytics");
            music = roomObject.AddComponent<AudioSource>();
            room = roomObject.AddComponent<BedRoom>();
            room.Cap = cap;
            room.Dress = dress;
            room.SongPopUp = songs;
            room.BookPopUp = books;
            room.ThingsToControl = things;
            room.audioClip = Scene.Clips("Lullaby", 3, 60);
            room.BigPointer = pointer.gameObject;
            room.VoiceHelper = voice.gameObject;
            room.CurrBarObj = bar.gameObject;
            room.PopupHome = popupHome;
            room.BabyBoy = boy.gameObject;
            room.BabyGirl = girl;
            room.googleAnalytics = analytics;
        }

        /// <summary>
        /// Makes a tappable box with a ToggleBtn whose On and Off children share its position.
        /// </summary>
        static GameObject Button(string name, float x, float y)
        {
            GameObject button = Scene.Obj(name, x, y).Box();
            ToggleBtn toggle = button.AddComponent<ToggleBtn>();
            toggle.On = Scene.Obj("On", x, y, 0, button);
            toggle.Off = Scene.Obj("Off", x, y, 0, button);
            return button;
        }

        /// <summary>
        /// Name of a thing's current sprite clip; it throws while no clip is set, as with the
        /// blanket before its first accepted drag.
        /// </summary>
        public string Anim(int thing) { return things[thing].GetComponent<tk2dSpriteAnimator>().CurrentClip.name; }
        public void Tap(GameObject what) { Scene.Tap(what.transform.position); }
    }

    [Fact]
    public void BedtimeFromTheLullabyToLightsOut()
    {
        Scene.New();
        // Presets the clothes so the cap and dress sprites can be checked against them.
        KeepThisValue.CapImg = "cap-005";
        KeepThisValue.DressImg = "Onesie-002";
        List<string> loads = new List<string>();
        Bedroom bed = new Bedroom();
        // Each load is recorded; City_BedRoom builds a new Bedroom and any other level sets bed to
        // null.
        Engine.LevelLoaded = level =>
        {
            loads.Add(level);
            Scene.MainCamera();
            bed = level == "City_BedRoom" ? new Bedroom() : null;
        };
        Scene.Frames(1);
        Assert.Equal(new[] { "Bed Room" }, bed.analytics.Screens);
        Assert.False(bed.songs.activeSelf || bed.books.activeSelf || bed.things[8].activeSelf || bed.things[9].activeSelf);
        Assert.Equal("BabyHSleep", bed.boy.CurrentClip.name);
        Assert.Equal("cap-005", bed.cap.SpriteName);
        Assert.Equal("Onesie-002", bed.dress.SpriteName);
        Assert.Equal(1f, bed.bar.CurrBar.Value);
        // Voice clip 0 plays by 1 s, and the mobile starts spinning at 2 s but not at 1.98 s.
        Scene.Until(1);
        Assert.Same(bed.clips[0], bed.voice.clip);
        Scene.Until(1.98f);
        Assert.False(bed.things[0].GetComponent<tk2dSpriteAnimator>().Playing);
        Scene.Until(2);
        Assert.True(bed.things[0].GetComponent<tk2dSpriteAnimator>().Playing);

        // Tapping the spinning mobile opens the song list; PlayTheLola closes it, plays the
        // selected lullaby and sets the bar target to 0.8, and two frames later the voice and
        // pointer move on to the bear.
        bed.Tap(bed.things[0]);
        Assert.True(bed.songs.activeSelf);
        bed.room.Press("PlayTheLola");
        Assert.False(bed.songs.activeSelf);
        Assert.Same(bed.room.audioClip[1], bed.music.clip);
        Assert.Equal(1, KeepThisValue.SelectedIndex);
        Assert.Equal(0.8f, bed.bar.TargetVal);
        Scene.Frames(2);
        Assert.Same(bed.clips[3], bed.voice.clip);
        Assert.Equal("PointBear", bed.pointer.State);
        Assert.True(bed.things[8].activeSelf);

        Scene.Down(bed.things[2].transform.position, 3);
        Scene.Move(bed.holder.transform.position, 5);
        Scene.Up();
        Assert.Equal(bed.things[6].transform.position, bed.things[2].transform.position);
        Assert.Equal(0.6f, bed.bar.TargetVal);
        Assert.Same(bed.clips[5], bed.voice.clip);
        // A blanket drag made right after the bear step leaves no clip; one made 2 s later plays
        // Blanket, then BlenketUpnDown half a second on, with the bar target at 0.4.
        Scene.Drag(new Vector3(-1.5f, -1), new Vector3(1.5f, -1));
        Assert.Null(bed.things[3].GetComponent<tk2dSpriteAnimator>().CurrentClip);
        Engine.Run(2);
        Scene.Drag(new Vector3(-1.5f, -1), new Vector3(1.5f, -1));
        Assert.Equal("Blanket", bed.Anim(3));
        Engine.Run(0.5f);
        Assert.Equal("BlenketUpnDown", bed.Anim(3));
        Assert.Equal(0.4f, bed.bar.TargetVal);
        Assert.Same(bed.clips[7], bed.voice.clip);
        Engine.Run(2);
        Assert.True(bed.things[7].GetComponent<tk2dSpriteAnimator>().Playing);

        // Tapping the glowing book selector opens the books; picking Book2 saves its name and, a
        // second later, loads the Books level.
        bed.Tap(bed.things[7]);
        Assert.True(bed.books.activeSelf);
        Scene.Tap(new Vector3(1, 0));
        Assert.Equal("Book2", KeepThisValue.BookName);
        Engine.Run(1);
        // Reloading the bedroom restores the bear, blanket and lamp glow, shows BabyFSleep instead
        // of BabyHSleep, resumes the same lullaby and sets the bar's current value to 0.4 with 0.2
        // as its target.
        Application.LoadLevel("City_BedRoom");
        Scene.Frames(3);
        Assert.Equal(bed.things[6].transform.position, bed.things[2].transform.position);
        Assert.Equal("BlenketUpnDown", bed.Anim(3));
        Assert.True(bed.things[9].activeSelf);
        Assert.Same(bed.clips[9], bed.voice.clip);
        Assert.Equal("BabyFSleep", bed.boy.CurrentClip.name);
        Assert.Equal(0.4f, bed.bar.CurrBar.Value, 2);
        Assert.Equal(0.2f, bed.bar.TargetVal);
        Assert.Same(bed.room.audioClip[1], bed.music.clip);
        Assert.True(bed.music.isPlaying);

        bed.Tap(bed.lamp);
        Assert.True(bed.things[4].activeSelf);
        // A second lamp tap does not undo the first: the Dark object stays on.
        bed.Tap(bed.lamp);
        Assert.True(bed.things[4].activeSelf);
        // The bedroom stays started until between 3.7 and 3.9 s after the lamp, when the bar
        // reaches 0 and the flag clears; a second later City_EndAnim has loaded.
        Engine.Run(3.7f);
        Assert.True(KeepThisValue._BedRoomStarted);
        Engine.Run(0.2f);
        Assert.Equal(0f, bed.bar.CurrBar.Value);
        Assert.False(KeepThisValue._BedRoomStarted);
        Engine.Run(1);
        Assert.Equal(new[] { "Books", "City_BedRoom", "City_EndAnim" }, loads);
    }

    [Fact]
    public void MobileDuringTheStartVoiceDrawerAndEarlyBooks()
    {
        Scene.New();
        List<string> loads = new List<string>();
        Engine.LevelLoaded = loads.Add;
        Bedroom bed = new Bedroom();
        // Tapping the mobile in the first frame, during the start voice, still opens the songs and
        // plays music, but the bar target stays at 1 and the bear glow stays off.
        Scene.Frames(1);
        bed.Tap(bed.things[0]);
        Assert.True(bed.songs.activeSelf);
        bed.room.Press("PlayTheLola");
        Assert.True(bed.music.isPlaying);
        Assert.Equal(1f, bed.bar.TargetVal);
        Assert.False(bed.things[8].activeSelf);

        // The drawer button sends the fairy to FlyTo Bed, and the book selector opens the books
        // early without marking the bedroom started.
        bed.Tap(bed.drawerMain);
        Assert.Equal("FlyTo Bed", bed.things[1].GetComponent<Animator>().State);
        bed.Tap(bed.things[7]);
        Assert.True(bed.books.activeSelf);
        Assert.False(KeepThisValue._BedRoomStarted);
        bed.room.Press("ExitPop");
        Assert.False(bed.books.activeSelf);
        // ShowHome shows the home popup, and the jigsaw button loads JoinDots within a second.
        bed.room.Press("ShowHome");
        Assert.True(bed.popupHome.activeSelf);
        bed.Tap(bed.jigsaw);
        Engine.Run(1);
        Assert.Equal(new[] { "JoinDots" }, loads);
    }

    /// <summary>
    /// The story book's scene: the book's pages are the frames of its clip.
    /// </summary>
    class Book
    {
        public readonly SwapableBook book;
        public readonly tk2dSpriteAnimator pages;
        public readonly Animator turner;
        public readonly tk2dTextMesh number;
        public readonly AudioSource voice;

        public Book()
        {
            pages = Scene.Obj("BookHolder").AddComponent<tk2dSpriteAnimator>();
            for (int i = 1; i <= 3; i++)
            {
                // Each clip is named Book1 to Book3, matching the names KeepThisValue.BookName
                // chooses between.
                pages.Library.Add(new tk2dSpriteAnimationClip("Book" + i, 2 + i, 10, false));
            }
            book = Scene.Add<SwapableBook>("Book");
            voice = book.gameObject.AddComponent<AudioSource>();
            book.BookHolder = pages.gameObject;
            // Narration sets for the three books; the facts check which entry the book's
            // AudioSource holds.
            book.Book1Clip = Scene.Clips("One", 3, 5);
            book.Book2Clip = Scene.Clips("Two", 4, 5);
            book.Book3Clip = Scene.Clips("Three", 5, 5);
            turner = Scene.Add<Animator>("PageControll");
            turner.gameObject.AddComponent<PageControll>().SendMessageTarget = book.gameObject;
            book.PageControll = turner.gameObject;
            number = Scene.Add<tk2dTextMesh>("PageNumber");
            book.PageNumber = number;
        }

        /// <summary>
        /// A swipe, then the turn clip's event as the engine delivers it.
        /// </summary>
        public void Swipe(float dx, PageMode turn)
        {
            // Drags from -dx to dx, so a positive dx swipes rightward and a negative one leftward.
            Scene.Drag(new Vector3(-dx, 0), new Vector3(dx, 0));
            turner.SendMessage("AnimeEvent", turn);
        }
    }

    [Fact]
    public void StoryBookTurnsPagesAndNarrates()
    {
        Scene.New();
        // BookName chooses the Book2 clip and narration; the book opens at frame 0 with an empty
        // page number.
        KeepThisValue.BookName = "Book2";
        Book book = new Book();
        Scene.Frames(1);
        Assert.Equal("Book2", book.pages.CurrentClip.name);
        Assert.Equal(0, book.pages.CurrentFrame);
        Assert.Equal("", book.number.text);
        Scene.Until(1);
        Assert.Same(book.book.Book2Clip[0], book.voice.clip);

        // A leftward drag puts PageControll in its Left state and stops the narration; the
        // TurnLeft event then shows frame 1, labels it 1 and plays that page's clip about a second
        // later.
        Scene.Drag(new Vector3(2, 0), new Vector3(-2, 0));
        Assert.Equal("Left", book.turner.State);
        Assert.False(book.voice.isPlaying);
        book.turner.SendMessage("AnimeEvent", PageMode.TurnLeft);
        Assert.Equal(1, book.pages.CurrentFrame);
        Assert.Equal("1", book.number.text);
        Engine.Run(1.02f);
        Assert.Same(book.book.Book2Clip[1], book.voice.clip);
        Assert.True(book.voice.isPlaying);

        // A rightward swipe with TurnRight goes back to frame 0, and ReplayAudio replays that
        // frame's narration.
        book.Swipe(2, PageMode.TurnRight);
        Assert.Equal("Right", book.turner.State);
        Assert.Equal(0, book.pages.CurrentFrame);
        Engine.Run(1);
        book.book.Press("ReplayAudio");
        Assert.Same(book.book.Book2Clip[0], book.voice.clip);
    }

    [Fact]
    public void BookEndsStayOrLeaveAndOtherNamesReadBookOne()
    {
        Scene.New();
        // A name other than the three books still gets its narration from Book1Clip; the Book9
        // clip is added so the page animator has a clip under that name.
        KeepThisValue.BookName = "Book9";
        List<string> loads = new List<string>();
        Engine.LevelLoaded = loads.Add;
        Book book = new Book();
        book.pages.Library.Add(new tk2dSpriteAnimationClip("Book9", 2, 10, false));
        Engine.Run(1.1f);
        Assert.Same(book.book.Book1Clip[0], book.voice.clip);

        // A rightward drag on the first page starts no turn and leaves the narration playing.
        Scene.Drag(new Vector3(-2, 0), new Vector3(2, 0));
        Assert.Null(book.turner.State);
        Assert.True(book.voice.isPlaying);

        // Frames and the page number change only on TurnLeft and TurnRight events; a right turn
        // from the first page leaves the number empty.
        Scene.Drag(new Vector3(2, 0), new Vector3(-2, 0));
        book.Swipe(2, PageMode.TurnRight);
        Assert.Equal("", book.number.text);
        book.Swipe(-2, PageMode.TurnLeft);
        Assert.Equal(1, book.pages.CurrentFrame);
        Scene.Drag(new Vector3(-2, 0), new Vector3(2, 0));
        // A second left turn leaves the number at 1, and a leftward drag from there loads
        // City_BedRoom within a second.
        book.Swipe(-2, PageMode.TurnLeft);
        Assert.Equal("1", book.number.text);
        Scene.Drag(new Vector3(2, 0), new Vector3(-2, 0));
        Engine.Run(1);
        Assert.Equal(new[] { "City_BedRoom" }, loads);
    }
}
