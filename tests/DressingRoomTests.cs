/*
 * Builds the dressing room in code and checks the dressing game: cream and powder are tilted onto
 * the baby, and then a onesie, socks and a cap are chosen from menus. The DressingRoom class holds
 * the objects, wires each script's fields, and stores every menu item by name in items so tests
 * can pick one. Progress is one minus the bar target and rises by 0.2 for each of the five steps.
 * The second test checks that missed drops send items back and that a second onesie changes the
 * look without adding progress.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DressingRoomTests
{
    /// <summary>
    /// The dressing room's scene: the baby in the middle with its onesie, socks and cap areas, the
    /// cream, powder and napkin at the sides, the onesie, sock and cap buttons on the left and their
    /// item menus along the bottom.
    /// </summary>
    class DressingRoom
    {
        public readonly DR_GameControllerScript game;
        public readonly DR_SoundScript sound;
        public readonly AudioSource voice;
        public readonly BarBehaviour bar;
        public readonly tk2dSprite body, hand, onesieArea, faceArea, socksArea, capArea, creamOnBody, powderOnScreen;
        public readonly tk2dSprite onesie, socks, cap;
        public readonly DR_wdCreamScript cream;
        public readonly DR_wdPowderScript powder;
        public readonly DR_wdOnesieScript wdOnesie;
        public readonly DR_wdSockScript wdSocks;
        public readonly DR_wdCapScript wdCap;
        public readonly tk2dSpriteAnimator mouth, eyes, tilt;
        public readonly ParticleSystem particle;
        public readonly GameObject popEnd, popHome;
        public readonly GoogleAnalyticsV3 analytics;
        /// <summary>
        /// Filled by Menu with the items of all three menus, keyed by object name, such as onesie3
        /// or cap5.
        /// </summary>
        public readonly Dictionary<string, tk2dSprite> items = new Dictionary<string, tk2dSprite>();

        public DressingRoom()
        {
            Screen.width = 2048;
            Screen.height = 1536;
            game = Scene.Part<DR_GameControllerScript>("GameController", 20, 20);
            sound = Scene.Part<DR_SoundScript>("Sound", 22, 20).Voiced();
            voice = sound.gameObject.AddComponent<AudioSource>();
            bar = Scene.Bar();
            hand = Scene.Sprite("HandTut", 0, 0, -1);
            hand.renderer.enabled = false;
            hand.gameObject.AddComponent<HandTutScript>();
            body = Scene.Sprite("Body", 0, 0, 2);
            mouth = Scene.Sprite("Mouth", 0, 2.2f, 1).gameObject.Anim("SmileAnim");
            mouth.gameObject.AddComponent<AudioSource>();
            mouth.gameObject.AddComponent<DR_BabyMouthScript>().Voiced();
            eyes = Scene.Sprite("Eyes", 0, 2.5f, 1).gameObject.Anim("EyeAnim");
            eyes.gameObject.AddComponent<DR_BabyEyesScript>();
            tilt = Scene.Sprite("TiltTut", 5, 3).gameObject.Anim("TiltAnim");
            tilt.gameObject.AddComponent<TiltTutScript>();
            onesieArea = Scene.Sprite("OnesieArea", 0, 0);
            faceArea = Scene.Sprite("FaceArea", 0, 2);
            socksArea = Scene.Sprite("SocksArea", 0, -2);
            capArea = Scene.Sprite("CapArea", 0, 3.5f);
            onesie = Scene.Sprite("Onesie", 0, 0, 1);
            socks = Scene.Sprite("Socks", 0, -2, 1);
            cap = Scene.Sprite("Cap", 0, 3.5f, 1);
            creamOnBody = Scene.Sprite("CreamOnBody", 0, 0, 1);
            // The clothes and the cream layer start hidden until the step that uses each one shows
            // it.
            foreach (tk2dSprite worn in new[] { onesie, socks, cap, creamOnBody })
            {
                worn.renderer.enabled = false;
            }
            powderOnScreen = Scene.Sprite("PowderOnScreen", 0, 0, -2);
            // The clip names passed here are the ones the tests later find on each part's
            // animator.
            cream = Scene.Part<DR_wdCreamScript>("Cream", 6, -3, "creamDropAnim", "creamGlowAnim", "creamNormAnim");
            DR_napkinScript napkin = Scene.Sprite("Napkin", 6, -1).gameObject.AddComponent<DR_napkinScript>();
            powder = Scene.Part<DR_wdPowderScript>("Powder", -6, -3, "powderAnim", "powderGlowAnim", "powderNormAnim");
            wdOnesie = Scene.Part<DR_wdOnesieScript>("WdOnesie", -6, 0, "wdOnesieAnim");
            wdSocks = Scene.Part<DR_wdSockScript>("WdSocks", -6, -1.5f, "wdSocksAnim");
            wdCap = Scene.Part<DR_wdCapScript>("WdCap", -6, 1.5f, "wdCapAnim");
            particle = Scene.Add<ParticleSystem>("Particles");
            popEnd = Scene.Obj("PopEnd");
            popHome = Scene.Obj("PopHome");
            analytics = Scene.Add<GoogleAnalyticsV3>("GoogleAnalytics");

            // Each menu's callback attaches the item script for its kind and points it at the
            // sprite to put on and the area it must be dropped on.
            game.onesieMenu = Menu("onesie", (item, i) =>
            {
                DR_OnesieItemScript s = item.AddComponent<DR_OnesieItemScript>();
                s.gameController = Scene.Of(game);
                s.wdSock = Scene.Of(wdSocks);
                s.babyMouth = Scene.Of(mouth);
                s.soundObj = Scene.Of(sound);
                s.onesie = onesie;
                s.onesieCollider = onesieArea;
            });
            game.sockMenu = Menu("socks", (item, i) =>
            {
                DR_SockItemScript s = item.AddComponent<DR_SockItemScript>();
                s.gameController = Scene.Of(game);
                s.wdCap = Scene.Of(wdCap);
                s.babyMouth = Scene.Of(mouth);
                s.soundObj = Scene.Of(sound);
                s.socks = socks;
                s.socksCollider = socksArea;
            });
            game.capMenu = Menu("cap", (item, i) =>
            {
                DR_CapItemScript s = item.AddComponent<DR_CapItemScript>();
                s.gameController = Scene.Of(game);
                s.babyMouth = Scene.Of(mouth);
                s.soundObj = Scene.Of(sound);
                s.cap = cap;
                s.capCollider = capArea;
            });

            game.CurrBarObj = bar.gameObject;
            game.wdOnesie = Scene.Of(wdOnesie);
            game.handTutObj = hand;
            game.soundObj = Scene.Of(sound);
            game.baby = body;
            game.particle = particle;
            game.popEnd = popEnd;
            game.PopHomeWCB = popHome;
            game.googleAnalytics = analytics;
            cream.handTutObj = hand;
            cream.soundObj = Scene.Of(sound);
            cream.drNapkin = Scene.Of(napkin);
            cream.tiltObj = Scene.Of(tilt);
            cream.onesieCollider = onesieArea;
            cream.creamOnBody = creamOnBody;
            napkin.gameController = Scene.Of(game);
            napkin.wdPowder = Scene.Of(powder);
            napkin.babyMouth = Scene.Of(mouth);
            napkin.handTutObj = hand;
            napkin.soundObj = Scene.Of(sound);
            napkin.creamOnBody = creamOnBody;
            powder.gameController = Scene.Of(game);
            powder.wdOnesie = Scene.Of(wdOnesie);
            powder.babyMouth = Scene.Of(mouth);
            powder.soundObj = Scene.Of(sound);
            powder.tiltObj = Scene.Of(tilt);
            powder.faceCollider = faceArea;
            powder.powderOnScreen = powderOnScreen;
            // These three scripts share field names, so the shared fields are set by name through
            // reflection instead of through three typed blocks.
            foreach (MonoBehaviour wd in new MonoBehaviour[] { wdOnesie, wdSocks, wdCap })
            {
                wd.GetType().GetField("gameController").SetValue(wd, Scene.Of(game));
                wd.GetType().GetField("soundObj").SetValue(wd, Scene.Of(sound));
                wd.GetType().GetField("handTutObj").SetValue(wd, hand);
            }
        }

        /// <summary>
        /// A hidden menu of eight items named prefix1 to prefix8 along the bottom.
        /// </summary>
        tk2dSprite Menu(string prefix, System.Action<GameObject, int> script)
        {
            tk2dSprite menu = Scene.Sprite(prefix + "Menu", 0, -6, 1);
            for (int i = 0; i < 8; i++)
            {
                // Items sit in a single row at x = -7 + 2i, so the eighth item (i = 7) is at x 7;
                // this room has no second page.
                tk2dSprite item = Scene.Sprite(prefix + (i + 1), -7 + 2 * i, -6, 0, menu.gameObject);
                item.gameObject.Box();
                script(item.gameObject, i);
                items[item.name] = item;
            }
            // The menu is hidden only after its items exist, so every item can be wired and stored
            // before it is shown.
            menu.gameObject.SetActive(false);
            return menu;
        }

        public float Progress { get { return 1 - bar.TargetVal; } }

        /// <summary>
        /// Drags the item (held 0.2 above the pointer) onto the target and lets go.
        /// </summary>
        public void Drop(Component item, Component target)
        {
            // A drop point 0.2 below the target makes up for the height at which the item is held.
            Scene.Drag(item.transform.position, target.transform.position - new Vector3(0, 0.2f));
        }
    }

    [Fact]
    public void DressingFromTheCreamToTheCap()
    {
        Scene.New();
        // Both saved names are cleared first because the test checks the values that the choices
        // write into them.
        KeepThisValue.DressImg = KeepThisValue.CapImg = "";
        DressingRoom room = new DressingRoom();
        Scene.Frames(1);
        Assert.Equal(new[] { "Dressing Room" }, room.analytics.Screens);
        Assert.Equal("baby-body", room.body.SpriteName);
        Assert.Equal(1f, room.bar.CurrBar.Value);
        Assert.False(room.popEnd.activeSelf || room.popHome.activeSelf);
        // The intro is playing by 1 s, the hand shows by 3.5 s, the lotion voice plays by 4 s, and
        // the eyes are animating by 4.5 s.
        Scene.Until(1);
        Assert.Same(room.sound.intro_m, room.voice.clip);
        Scene.Until(3.5f);
        Assert.True(room.hand.renderer.enabled);
        Scene.Until(4);
        Assert.Same(room.sound.lotionClip_m, room.voice.clip);
        Scene.Until(4.5f);
        Assert.Equal("EyeAnim", room.eyes.CurrentClip.name);

        // Cream dropped on the body is held at (0.65,0,1) while the tilt guide plays.
        room.Drop(room.cream, room.onesieArea);
        Assert.Equal(new Vector3(0.65f, 0, 1), room.cream.transform.position);
        Assert.Equal("TiltAnim", room.tilt.CurrentClip.name);
        // Tilting pours the cream; 0.8 s later the tube is back at (6,-3) and the first cream
        // layer shows at full alpha.
        Scene.Tilt(-0.5f);
        Assert.Equal("creamDropAnim", room.cream.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Engine.Run(0.8f);
        Assert.Equal(new Vector3(6, -3), room.cream.transform.position);
        Assert.True(room.creamOnBody.renderer.enabled);
        Assert.Equal("CreamOnBody1", room.creamOnBody.SpriteName);
        Assert.Equal(1f, room.creamOnBody.color.a);

        // Pressing starts the rubbing and switches to CreamOnBody2; 45 wiggle moves fade it to
        // alpha 0, which makes the powder glow, the baby smile and progress reach 0.2.
        Scene.Down(new Vector3(3, 3));
        Assert.Equal("CreamOnBody2", room.creamOnBody.SpriteName);
        Scene.Wiggle(new Vector3(3, 3), 45);
        Scene.Up();
        Assert.Equal(0f, room.creamOnBody.color.a);
        Assert.Equal("powderGlowAnim", room.powder.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Assert.Equal("SmileAnim", room.mouth.CurrentClip.name);
        Assert.Equal(0.2f, room.Progress, 4);
        Engine.Run(1);
        Assert.Same(room.sound.powderPuffClip, room.voice.clip);

        // Powder at the face with a tilt puts the cloud above alpha 0.3 by 0.5 s; by 0.8 s the
        // powder is back home, the onesie button animates, and three more seconds fade the cloud
        // to 0.
        room.Drop(room.powder, room.faceArea);
        Scene.Tilt(-0.5f);
        Engine.Run(0.5f);
        Assert.True(room.powderOnScreen.color.a > 0.3f);
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(-6, -3), room.powder.transform.position);
        Assert.Equal(0.4f, room.Progress, 4);
        Assert.Equal("wdOnesieAnim", room.wdOnesie.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Engine.Run(3);
        Assert.Equal(0f, room.powderOnScreen.color.a, 1);

        // Tapping the onesie button opens its menu; onesie3 gives the sprite Onesie3 and the saved
        // name Onesie-003.
        Scene.Tap(room.wdOnesie.transform.position);
        Assert.True(room.game.onesieMenu.gameObject.activeSelf);
        room.Drop(room.items["onesie3"], room.onesieArea);
        Assert.Equal("Onesie3", room.onesie.SpriteName);
        Assert.Equal("Onesie-003", KeepThisValue.DressImg);
        Engine.Run(0.5f);
        Assert.Equal(0.6f, room.Progress, 4);
        Assert.Equal("wdSocksAnim", room.wdSocks.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Engine.Run(1.5f);
        Assert.Same(room.sound.socksClip, room.voice.clip);

        // Opening the socks menu also closes the onesie menu.
        Scene.Tap(room.wdSocks.transform.position);
        Assert.True(room.game.sockMenu.gameObject.activeSelf);
        Assert.False(room.game.onesieMenu.gameObject.activeSelf);
        room.Drop(room.items["socks2"], room.socksArea);
        Assert.Equal("Socks2", room.socks.SpriteName);
        Engine.Run(0.5f);
        Assert.Equal(0.8f, room.Progress, 4);

        Scene.Tap(room.wdCap.transform.position);
        Assert.True(room.game.capMenu.gameObject.activeSelf);
        room.Drop(room.items["cap5"], room.capArea);
        Assert.Equal("Cap5", room.cap.SpriteName);
        Assert.Equal("cap-005", KeepThisValue.CapImg);
        Engine.Run(0.5f);
        Assert.Equal(1f, room.Progress, 4);
        // The cap finishes the bar; 1.5 s later the particles play once with the DaDa clip, and 3
        // s after that the end pop-up appears.
        Engine.Run(1.5f);
        Assert.True(KeepThisValue.Played_Dress);
        Assert.Equal(1, room.particle.PlayCount);
        Assert.Same(room.sound.DaDaClip, room.voice.clip);
        Engine.Run(3);
        Assert.True(room.popEnd.activeSelf);
        Assert.Same(room.sound.congratsClip_m, room.voice.clip);

        List<string> loads = new List<string>();
        // Loads are recorded only from here on, so just the exit's load is counted.
        Engine.LevelLoaded = loads.Add;
        room.game.Press("ShowHome");
        Assert.True(room.popHome.activeSelf);
        room.game.Press("ExitMiniGame");
        Engine.Run(1);
        Assert.Equal(new[] { "City_BedRoom" }, loads);
    }

    [Fact]
    public void MissedDropsGoBackAndLaterChoicesAddNoProgress()
    {
        Scene.New();
        DressingRoom room = new DressingRoom();
        Scene.Frames(1);
        // Cream dropped away from the body returns to (6,-3), and tilting afterwards starts no
        // clip.
        Scene.Drag(room.cream.transform.position, new Vector3(5, 2));
        Assert.Equal(new Vector3(6, -3), room.cream.transform.position);
        Scene.Tilt(-0.5f);
        Assert.Null(room.cream.GetComponent<tk2dSpriteAnimator>().CurrentClip);

        // Starting the onesie button's animation directly skips the cream and powder steps so its
        // menu can be opened.
        room.wdOnesie.playAnim();
        Scene.Tap(room.wdOnesie.transform.position);
        // A onesie dropped on the face area does not dress the baby and returns to (-7,-6), its
        // place in the row.
        room.Drop(room.items["onesie1"], room.faceArea);
        Engine.Run(1);
        Assert.False(room.onesie.renderer.enabled);
        Assert.Equal(room.items["onesie1"].transform.position, new Vector3(-7, -6));
        Assert.Equal(0f, room.Progress);

        // The right drop counts as one step, 0.2, because the earlier steps were skipped.
        room.Drop(room.items["onesie1"], room.onesieArea);
        Engine.Run(1);
        Assert.Equal(0.2f, room.Progress, 4);
        // The mouth is stopped so the next check shows that a second choice starts it again;
        // onesie4 replaces the look and the saved name, but progress stays at 0.2.
        room.mouth.Stop();
        room.Drop(room.items["onesie4"], room.onesieArea);
        Engine.Run(0.6f);
        Assert.Equal("Onesie4", room.onesie.SpriteName);
        Assert.Equal("Onesie-004", KeepThisValue.DressImg);
        Assert.True(room.mouth.Playing);
        Assert.Equal(0.2f, room.Progress, 4);
    }
}
