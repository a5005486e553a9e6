/*
 * Builds the dining room by hand inside each test, wires every behaviour script to the objects it
 * uses, and then drives the feeding game with simulated drags, taps, tilts and timed frames, from
 * choosing a bib through to the burp. The nested DiningRoom class owns the objects and offers the
 * gestures the tests repeat. Each test calls Scene.New before building it. Progress is read as one
 * minus the bar's target, and in the full run each finished step adds a tenth. Later steps depend
 * on earlier ones, so the order of actions inside a test matters.
 */
using UnityEngine;
using Xunit;

public class DiningRoomTests
{
    /// <summary>
    /// The dining room's scene. Each tk2dSprite field points at the object carrying the script
    /// named beside it; the screen is as wide as the game's, so the bowl's spot at x 10 shows.
    /// </summary>
    class DiningRoom
    {
        public readonly DiningRoomScript script;
        public readonly DiningRoomSoundScript sound;
        public readonly AudioSource voice;
        public readonly BarBehaviour bar;
        /// <summary>
        /// Kept as fields so tests can read sprite names, renderer state and positions after each
        /// gesture.
        /// </summary>
        public readonly tk2dSprite baby, eyes, face, hand, bibSlot, bowlSlot, cupSlot, mouthDirt, foodPour, foodCane;
        /// <summary>
        /// Four arrays of eight menu items each; they are also handed to the script below, so the
        /// script and the tests see the same objects.
        /// </summary>
        public readonly tk2dSprite[] bibs, bowls, foods, drinks;
        public readonly BibBehaviourScript bib;
        public readonly BowlBehaviourScript bowl;
        public readonly SpoonBehaviourScript spoon;
        public readonly DrinkBehaviourScript cup;
        public readonly RattleBehaviourScript rattle;
        public readonly FoodThroughScript foodThrough;
        public readonly NapkinBehaviourScript napkin;
        public readonly FridgeBehaviourScript fridge;
        public readonly GameObject bowlGlow, bibGlow, mom, burpBaby, burpTut, popEnd, popHome;
        public readonly ParticleSystem particle;
        public readonly GoogleAnalyticsV3 analytics;

        public DiningRoom()
        {
            // 2048 by 1536 is a 4:3 screen; it is set before any object is created.
            Screen.width = 2048;
            Screen.height = 1536;
            script = Scene.Part<DiningRoomScript>("Script", 20, 20);
            sound = Scene.Part<DiningRoomSoundScript>("Sound", 22, 20).Voiced();
            // Tests read this source as the voice, comparing its current clip with the sound
            // script's clips to learn what was played last.
            voice = sound.gameObject.AddComponent<AudioSource>();
            bar = Scene.Bar();
            hand = Scene.Sprite("HandTut", 0, 0);
            // The hand guide starts hidden; the first test expects it to appear only at second 6.
            hand.renderer.enabled = false;
            hand.gameObject.AddComponent<HandTutScript>();
            baby = Scene.Sprite("Baby", 0, 1, 2);
            // Every clip that a test later expects through BabyAnim is registered here, because
            // BabyAnim reads the current clip's name.
            baby.gameObject.Anim("IdleAnim", "PositiveAnim", "MouthOpenAnim", "FoodInMouthAnim", "EatAnim",
                "FoodThroughAnim", "ForbidAnim");
            DiningRoomBabyScript babyScript = baby.gameObject.AddComponent<DiningRoomBabyScript>();
            eyes = Scene.Sprite("Eyes", 0, 1.2f, 1);
            face = Scene.Sprite("BabyFace", 0, 1);
            mouthDirt = Scene.Sprite("MouthDirt", 0, 0.8f, 1);
            foodThrough = Scene.Sprite("FoodThrough", 0, 0.5f, 1).gameObject.AddComponent<FoodThroughScript>();
            foodThrough.gameObject.Anim("SplitAnim");
            tk2dSprite rattle1 = Scene.Sprite("Rattle1", -6, 2);
            rattle1.gameObject.Anim("rattleGlowAnim1");
            rattle1.gameObject.AddComponent<Rattle1AnimScript>();
            tk2dSprite rattle2 = Scene.Sprite("Rattle2", -7, 2);
            rattle2.gameObject.Anim("rattleGlowAnim2");
            rattle2.gameObject.AddComponent<Rattle2AnimScript>();
            tk2dSprite tilt = Scene.Sprite("TiltTut", 5, 3);
            tilt.gameObject.Anim("TiltAnim");
            tilt.gameObject.AddComponent<TiltTutScript>();

            bibSlot = Scene.Sprite("BibSlot", 0, 0);
            bowlSlot = Scene.Sprite("BowlSlot", 3, -2);
            cupSlot = Scene.Sprite("CupSlot", -3, -2);
            bibGlow = Scene.Sprite("BibGlow", 0, -0.3f, 1).gameObject;
            bibGlow.Anim("bibGlow1", "bibGlow2", "bibGlow3", "bibGlow4", "bibGlow5", "bibGlow6", "bibGlow7", "bibGlow8");
            BibGlowBehaviourScript bibGlowScript = bibGlow.AddComponent<BibGlowBehaviourScript>();
            bib = Scene.Part<BibBehaviourScript>("BibBody", 0, -0.3f);
            bib.renderer.enabled = false;
            mom = Scene.Sprite("Mom", 3, 1).gameObject;
            burpBaby = Scene.Sprite("BurpBaby", 3, 1).gameObject;
            burpBaby.Anim("BurbAnim");
            BurbBabyScript burp = burpBaby.AddComponent<BurbBabyScript>();
            burpTut = Scene.Sprite("BurpTut", 4, 1).gameObject;
            burpTut.Anim("BurpTutAnim");
            burpTut.AddComponent<BurpTutScript>();
            // Mom, the burp baby and the burp tutorial start inactive; the first test expects all
            // three to be active three seconds after the mouth is wiped.
            foreach (GameObject hidden in new[] { mom, burpBaby, burpTut })
            {
                hidden.SetActive(false);
            }

            bowl = Scene.Part<BowlBehaviourScript>("Bowl", -4, -2);
            bowl.renderer.enabled = false;
            // The glow is placed at x 10, the spot where the bowl is expected to wait, at
            // (10,1,1), after the drink step.
            bowlGlow = Scene.Sprite("BowlGlow", 10, 1, -1).gameObject;
            bowlGlow.Anim("bowlGlow");
            BowlGlowBehaviourScript bowlGlowScript = bowlGlow.AddComponent<BowlGlowBehaviourScript>();
            foodPour = Scene.Sprite("FoodPour", 0, -1, 1);
            foodPour.gameObject.Anim("foodPourAnim");
            FoodPourScript pour = foodPour.gameObject.AddComponent<FoodPourScript>();
            foodCane = Scene.Sprite("FoodCane", 0.5f, -0.5f, 1);
            foodCane.renderer.enabled = false;
            FoodBehaviourScript cane = foodCane.gameObject.AddComponent<FoodBehaviourScript>();
            tk2dSprite caneGlow = Scene.Sprite("FoodCaneGlow", 0.5f, -0.5f, 1);
            caneGlow.gameObject.Anim("foodCaneGlow");
            FoodCaneGlowScript caneGlowScript = caneGlow.gameObject.AddComponent<FoodCaneGlowScript>();
            spoon = Scene.Part<SpoonBehaviourScript>("Spoon", 3, -4);
            spoon.renderer.enabled = false;
            tk2dSprite spoonFood = Scene.Sprite("SpoonFood", 3, -4, 0, spoon.gameObject);
            spoonFood.renderer.enabled = false;
            GameObject cupHolder = Scene.Obj("CupHolder", -6, -2);
            cup = Scene.Sprite("Drink", -6, -2, 5, cupHolder).gameObject.Box().AddComponent<DrinkBehaviourScript>();
            cup.renderer.enabled = false;
            rattle = Scene.Part<RattleBehaviourScript>("Rattle", -6, 1);
            rattle.gameObject.AddComponent<AudioSource>();
            rattle.rattleSound = new AudioClip("Rattle", 0.2f);
            napkin = Scene.Sprite("Napkin", 6, -4).gameObject.AddComponent<NapkinBehaviourScript>();
            fridge = Scene.Part<FridgeBehaviourScript>("Fridge", 8, 3);
            fridge.gameObject.Anim("FrzAnim");
            particle = Scene.Add<ParticleSystem>("Particles");
            popEnd = Scene.Obj("PopEnd");
            popHome = Scene.Obj("PopHome");
            popHome.SetActive(false);
            analytics = Scene.Add<GoogleAnalyticsV3>("GoogleAnalytics");

            // Each Menu call also fills the script's menu field through its out parameter, so the
            // room and the script share one menu sprite.
            bibs = Menu("bib", out script.bibMenu);
            bowls = Menu("bowl", out script.bowlMenu);
            foods = Menu("food", out script.foodMenu);
            drinks = Menu("drink", out script.drinkMenu);
            script.bibs = bibs;
            script.bowls = bowls;
            script.foods = foods;
            script.drinks = drinks;
            // One loop serves all four menus because each holds exactly eight items; item i of
            // every menu gets its own item script that points back at the shared scene objects.
            for (int i = 0; i < 8; i++)
            {
                BibItemBehaviourScript b = bibs[i].gameObject.AddComponent<BibItemBehaviourScript>();
                b.scriptObj = Scene.Of(script);
                b.baby = baby;
                b.handTutObj = hand;
                b.bibGlow = Scene.Of(bibGlowScript);
                b.soundObj = Scene.Of(sound);
                b.eyes = eyes;
                b.bib = bibSlot;
                b.bib_Body = Scene.Of(bib);
                BowlItemBehaviourScript w = bowls[i].gameObject.AddComponent<BowlItemBehaviourScript>();
                w.scriptObj = Scene.Of(script);
                w.soundObj = Scene.Of(sound);
                w.handTutObj = hand;
                w.baby = baby;
                w.eyes = eyes;
                w.bowl = bowlSlot;
                w.bowl_Body = Scene.Of(bowl);
                w.spoon = Scene.Of(spoon);
                FoodItemBehaviourScript f = foods[i].gameObject.AddComponent<FoodItemBehaviourScript>();
                f.scriptObj = Scene.Of(script);
                f.foodCaneGlow = caneGlow;
                f.handTutObj = hand;
                f.tiltObj = tilt;
                f.soundObj = Scene.Of(sound);
                f.foodCane = foodCane;
                f.bowl = Scene.Of(bowl);
                DrinkItemBehaviourScript d = drinks[i].gameObject.AddComponent<DrinkItemBehaviourScript>();
                d.scriptObj = Scene.Of(script);
                d.soundObj = Scene.Of(sound);
                d.handTutObj = hand;
                d.baby = baby;
                d.eyes = eyes;
                d.bowl = Scene.Of(bowl);
                d.bowlGlow = bowlGlow.GetComponent<tk2dSprite>();
                d.cpCup = cupSlot;
                d.cpCupBody = Scene.Of(cup);
            }

            // The script's own references are set after every object exists, because the loop
            // above and these lines need objects created further up.
            script.CurrBarObj = bar.gameObject;
            script.handTutObj = hand;
            script.soundObj = Scene.Of(sound);
            script.popEnd = popEnd;
            script.PopHomeWCB = popHome;
            script.googleAnalytics = analytics;
            babyScript.foodThrough = Scene.Of(foodThrough);
            babyScript.soundObj = Scene.Of(sound);
            foodThrough.handTutObj = hand;
            foodThrough.soundObj = Scene.Of(sound);
            foodThrough.rattle1 = rattle1;
            foodThrough.rattle2 = rattle2;
            bibGlowScript.bib = Scene.Of(bib);
            bib.soundObj = Scene.Of(sound);
            bib.baby = baby;
            bib.scriptObj = Scene.Of(script);
            bib.bibGlow = Scene.Of(bibGlowScript);
            bib.babyFace = face;
            bib.mouthDirt = mouthDirt;
            bib.mom = mom.GetComponent<tk2dSprite>();
            bib.burpBaby = burpBaby.GetComponent<tk2dSprite>();
            bib.burpTut = burpTut.GetComponent<tk2dSprite>();
            burp.soundObj = Scene.Of(sound);
            burp.scriptObj = Scene.Of(script);
            burp.popUp = popEnd;
            burp.particle = particle;
            bowl.soundObj = Scene.Of(sound);
            bowl.handTutObj = hand;
            bowl.scriptObj = Scene.Of(script);
            bowl.bowl = Scene.Of(bowl);
            bowl.bowlGlow = bowlGlow.GetComponent<tk2dSprite>();
            bowlGlowScript.bowl = Scene.Of(bowl);
            pour.baby = baby;
            pour.scriptObj = Scene.Of(script);
            pour.handTutObj = hand;
            pour.spoon = Scene.Of(spoon);
            pour.foodCane = foodCane;
            cane.soundObj = Scene.Of(sound);
            cane.foodCaneGlow = caneGlow;
            cane.foodPour = foodPour;
            caneGlowScript.foodCane = foodCane;
            spoon.foodThrough = Scene.Of(foodThrough);
            spoon.soundObj = Scene.Of(sound);
            spoon.rattle1 = rattle1;
            spoon.rattle2 = rattle2;
            spoon.handTutObj = hand;
            spoon.bowl = Scene.Of(bowl);
            spoon.baby = baby;
            spoon.eyes = eyes;
            spoon.babyFace = face;
            spoon.spoonFood = spoonFood;
            cup.scriptObj = Scene.Of(script);
            cup.soundObj = Scene.Of(sound);
            cup.baby = baby;
            cup.handTutObj = hand;
            cup.bibGlow = Scene.Of(bibGlowScript);
            cup.tiltObj = tilt;
            cup.babyFace = face;
            rattle.soundObj = Scene.Of(sound);
            rattle.scriptObj = Scene.Of(script);
            rattle.baby = baby;
            rattle.handTutObj = hand;
            rattle.spoon = Scene.Of(spoon);
            rattle.drink = Scene.Of(cup);
            rattle.rattle1 = rattle1;
            rattle.rattle2 = rattle2;
            rattle.pourFood = foodPour;
            rattle.mouthDirt = mouthDirt;
            napkin.foodThrough = Scene.Of(foodThrough);
            napkin.soundObj = Scene.Of(sound);
            fridge.soundObj = Scene.Of(sound);
        }

        /// <summary>
        /// A menu of eight items named prefix1 to prefix8 at the bottom; items 4 to 7 share the
        /// places of 0 to 3 and start hidden.
        /// </summary>
        static tk2dSprite[] Menu(string prefix, out tk2dSprite menu)
        {
            menu = Scene.Sprite(prefix + "Menu", 0, -6, 1);
            tk2dSprite[] items = new tk2dSprite[8];
            for (int i = 0; i < 8; i++)
            {
                // Items sit in a row at y -6, with x = -6 + 2·(i % 4); for i = 5 that gives -6 +
                // 2·1 = -4, the same spot as item 1.
                items[i] = Scene.Sprite(prefix + (i + 1), -6 + 2 * (i % 4), -6, 0, menu.gameObject);
                items[i].gameObject.Box();
                // Only the first page of four starts active; the third test shows the arrow
                // buttons swapping pages.
                items[i].gameObject.SetActive(i < 4);
            }
            return items;
        }

        /// <summary>
        /// Tests compare this with the clip names registered in the constructor.
        /// </summary>
        public string BabyAnim { get { return baby.GetComponent<tk2dSpriteAnimator>().CurrentClip.name; } }
        /// <summary>
        /// The bar target falls from 1 as steps finish, so a target of 0.7 reads as a progress of
        /// 0.3.
        /// </summary>
        public float Progress { get { return 1 - bar.TargetVal; } }

        /// <summary>
        /// Drags a menu item (held 0.4 above the pointer) onto the target.
        /// </summary>
        public void DropItem(tk2dSprite item, tk2dSprite target)
        {
            // The drop point is set 0.4 below the target, so an item held 0.4 above the pointer
            // comes to rest on the target.
            Scene.Drag(item.transform.position, target.transform.position - new Vector3(0, 0.4f));
        }

        /// <summary>
        /// Spoon from the bowl to the face, wiggled and held there until the food is in the mouth.
        /// </summary>
        public void Spoonful()
        {
            // Offset from an object's position to the spot the spoon is steered to, used for both
            // the bowl and the face.
            Vector3 tip = new Vector3(0.7f, 0.25f);
            // Press on the spoon, pass over the bowl to take food, then carry it to the face.
            Scene.Down(spoon.transform.position);
            Scene.Move(bowl.transform.position + tip);
            Scene.Move(face.transform.position + tip);
            // Sixteen small moves and then 1.1 seconds of holding give the spoon time to register
            // food in the mouth before the press is released.
            Scene.Wiggle(face.transform.position + tip, 16);
            Engine.Run(1.1f);
            Scene.Up();
        }

        /// <summary>
        /// Six shakes of the rattle in one drag, moving 30 px in every 15 frames.
        /// </summary>
        public void Shake()
        {
            // The press lasts one frame, and the 1.8-unit move is spread over 91 frames, which
            // covers six 15-frame shakes plus one frame.
            Scene.Down(rattle.transform.position, 1);
            Scene.Move(rattle.transform.position + new Vector3(1.8f, 0), 91);
            Scene.Up();
        }
    }

    [Fact]
    public void FeedingFromBibToBurp()
    {
        Scene.New();
        DiningRoom room = new DiningRoom();
        // One frame lets the scripts start; afterwards the analytics screen is recorded and only
        // the bib menu is shown.
        Scene.Frames(1);
        Assert.Equal(new[] { "Dining Room" }, room.analytics.Screens);
        Assert.True(room.script.bibMenu.gameObject.activeSelf);
        Assert.False(room.script.bowlMenu.gameObject.activeSelf || room.script.foodMenu.gameObject.activeSelf
            || room.script.drinkMenu.gameObject.activeSelf);
        Assert.Equal(1f, room.bar.CurrBar.Value);
        Assert.Equal("IdleAnim", room.BabyAnim);
        // Timings: the intro voice is playing by 1.5 s and the bib tutorial by 4.5 s; the hand is
        // still hidden at 5.98 s and visible at 6 s.
        Scene.Until(1.5f);
        Assert.Same(room.sound.intro_m, room.voice.clip);
        Scene.Until(4.5f);
        Assert.Same(room.sound.bibTutorial_m, room.voice.clip);
        Scene.Until(5.98f);
        Assert.False(room.hand.renderer.enabled);
        Scene.Until(6);
        Assert.True(room.hand.renderer.enabled);

        // bibs[2] is the third bib, so the bib body shows bib3W, the slot hides, progress rises to
        // 0.1 and the baby reacts positively.
        room.DropItem(room.bibs[2], room.bibSlot);
        Assert.False(room.bibSlot.gameObject.activeSelf);
        Assert.Equal("bib3W", room.bib.GetComponent<tk2dSprite>().SpriteName);
        Assert.True(room.bib.renderer.enabled);
        Assert.Equal(0.1f, room.Progress, 4);
        Assert.Equal("PositiveAnim", room.BabyAnim);
        Engine.Run(1.5f);
        Assert.True(room.script.bowlMenu.gameObject.activeSelf);
        Assert.Same(room.sound.utensilTutorial, room.voice.clip);

        // bowls[1] selects Bowl2W together with the matching Spoon2, and progress reaches 0.2.
        room.DropItem(room.bowls[1], room.bowlSlot);
        Assert.Equal("Bowl2W", room.bowl.GetComponent<tk2dSprite>().SpriteName);
        Assert.Equal("Spoon2", room.spoon.GetComponent<tk2dSprite>().SpriteName);
        Assert.Equal(0.2f, room.Progress, 4);
        Engine.Run(1.5f);
        Assert.True(room.script.drinkMenu.gameObject.activeSelf);

        // After the drink is chosen its menu closes; 1.52 s later the bowl waits at (10,1,1) with
        // its glow playing.
        room.DropItem(room.drinks[1], room.cupSlot);
        Assert.Equal("Cup2", room.cup.GetComponent<tk2dSprite>().SpriteName);
        Assert.False(room.script.drinkMenu.gameObject.activeSelf);
        Assert.Equal(0.3f, room.Progress, 4);
        Engine.Run(1.52f);
        Assert.Equal(new Vector3(10, 1, 1), room.bowl.transform.position);
        Assert.True(room.bowlGlow.GetComponent<tk2dSpriteAnimator>().Playing);
        Assert.Same(room.sound.foodTutorial_m, room.voice.clip);

        // Tapping (10,1) on the bowl hides the glow, opens the food menu and brings the bowl to
        // (0,-1,0).
        Scene.Tap(new Vector3(10, 1));
        Assert.False(room.bowlGlow.activeSelf);
        Assert.True(room.script.foodMenu.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, -1, 0), room.bowl.transform.position);

        // foods[2] shows food3P on the food box; a tilt of -0.5 turns it to 80 degrees and starts
        // the pour, and 1.2 s later the box is gone and progress is 0.4.
        room.DropItem(room.foods[2], room.bowl.GetComponent<tk2dSprite>());
        Assert.Equal("food3P", room.foodCane.SpriteName);
        Assert.True(room.foodCane.renderer.enabled);
        Scene.Tilt(-0.5f);
        Assert.Equal(80, room.foodCane.transform.eulerAngles.z, 2);
        Assert.Equal("foodPourAnim", room.foodPour.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Engine.Run(1.2f);
        Assert.False(room.foodCane.gameObject.activeSelf);
        Assert.Equal(0.4f, room.Progress, 4);

        // Bowl sprites expected after the first and second bites; after the third the pour sprite
        // is inactive instead, so the array has only two entries.
        string[] bowlSprites = { "foodPour12", "foodPour13" };
        // Each bite carries the spoon to the mouth, makes the rattle glow and shakes it so the
        // baby eats; after 1.5 s progress grows by a tenth and the mouth dirt matches the bite
        // count, so bite 2 gives 0.4 + 0.2 = 0.6 and food-in-mouth_2.
        for (int bite = 1; bite <= 3; bite++)
        {
            room.Spoonful();
            Assert.True(room.spoon.isFoodOnBabysMouth);
            Assert.Equal("FoodInMouthAnim", room.BabyAnim);
            Assert.Equal("rattleGlowAnim1", GameObject.Find("Rattle1").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
            room.Shake();
            Assert.Equal("EatAnim", room.BabyAnim);
            Engine.Run(1.5f);
            Assert.Equal(0.4f + 0.1f * bite, room.Progress, 4);
            Assert.Equal("food-in-mouth_" + bite, room.mouthDirt.SpriteName);
            if (bite < 3)
            {
                Assert.Equal(bowlSprites[bite - 1], room.foodPour.SpriteName);
            }
        }
        Assert.False(room.foodPour.gameObject.activeSelf);
        // The cup only becomes active 3.1 s after the last bite.
        Engine.Run(3.1f);
        Assert.True(room.cup.isDrinkActive);

        // The cup is dragged to 0.4 below the face and is expected to settle at (-4,-0.2,5.5); a
        // tilt of 0.5 then makes the baby drink, raising progress to 0.8.
        Scene.Drag(room.cup.transform.position, room.face.transform.position - new Vector3(0, 0.4f));
        Assert.Equal(new Vector3(-4, -0.2f, 5.5f), room.cup.transform.position);
        Scene.Tilt(0.5f);
        Assert.Equal("EatAnim", room.BabyAnim);
        Assert.Equal(0.8f, room.Progress, 4);
        Engine.Run(1.5f);
        // After 1.5 s the cup is back in its holder and level; the test checks the sine of its z
        // angle, so both 0 and 360 degrees pass.
        Assert.Equal(new Vector3(-6, -2, 5), room.cup.transform.position);
        Assert.Equal(0, Mathf.Sin(room.cup.transform.eulerAngles.z * Mathf.PI / 180), 3);
        Assert.Equal("bibGlow3", room.bibGlow.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);

        // Each 12-move wiggle of the bib at the face clears one level of mouth dirt:
        // food-in-mouth_3 goes to 2, then 1, then Splt_0.
        Scene.Down(room.bib.transform.position);
        Scene.Move(room.face.transform.position - new Vector3(0, 0.4f), 5);
        Scene.Wiggle(room.face.transform.position - new Vector3(0, 0.4f), 12);
        Assert.Equal("food-in-mouth_2", room.mouthDirt.SpriteName);
        Scene.Wiggle(room.face.transform.position - new Vector3(0, 0.4f), 12);
        Assert.Equal("food-in-mouth_1", room.mouthDirt.SpriteName);
        Scene.Wiggle(room.face.transform.position - new Vector3(0, 0.4f), 12);
        Assert.Equal("Splt_0", room.mouthDirt.SpriteName);
        Scene.Up();
        Assert.Equal(0.9f, room.Progress, 4);
        Engine.Run(3);
        Assert.True(room.mom.activeSelf && room.burpBaby.activeSelf && room.burpTut.activeSelf);
        Assert.Equal("baby_brb_mom", room.mom.GetComponent<tk2dSprite>().SpriteName);
        Assert.Same(room.sound.burpTutorial_m, room.voice.clip);

        Engine.Run(1.1f);
        // One second after the burp tutorial, each upward tilt makes a burp 2.1 s apart; the first
        // two play burp and the third plays burpLong, which fills the bar.
        for (int burp = 1; burp <= 3; burp++)
        {
            Scene.Tilt(0, -0.2f);
            Assert.Same(burp < 3 ? room.sound.burp : room.sound.burpLong, room.voice.clip);
            Engine.Run(2.1f);
        }
        Assert.Equal(1f, room.Progress, 4);
        Assert.True(KeepThisValue.Played_Eat);
        // The particles play exactly once with the DaDa clip, and 3.2 s later the end pop-up
        // appears with the congratulations voice.
        Assert.Equal(1, room.particle.PlayCount);
        Assert.Same(room.sound.DaDaClip, room.voice.clip);
        Engine.Run(3.2f);
        Assert.True(room.popEnd.activeSelf);
        Assert.Same(room.sound.congrats_m, room.voice.clip);
    }

    [Fact]
    public void EveryThirdMissedDropReplaysTheHint()
    {
        Scene.New();
        DiningRoom room = new DiningRoom();
        Scene.Frames(1);
        // The first bib's resting place, to which every missed drop must return it.
        Vector3 home = room.bibs[0].transform.position;
        // The hand is still hidden before each of the first three misses and shows only after the
        // third, hence the check inside the loop.
        for (int miss = 1; miss <= 3; miss++)
        {
            Assert.False(room.hand.renderer.enabled);
            // Dropping at (5,2) instead of on the bib slot is a miss, as the asserts after the
            // loop show.
            Scene.Drag(home, new Vector3(5, 2));
            Assert.Equal(home, room.bibs[0].transform.position);
        }
        Assert.True(room.hand.renderer.enabled);
        // A miss plays the forbid clip and hides the eyes without adding progress; 1.5 s later the
        // eyes return and the baby shows Baby_F1.
        Assert.Equal("ForbidAnim", room.BabyAnim);
        Assert.False(room.eyes.renderer.enabled);
        Assert.Equal(0f, room.Progress);
        Engine.Run(1.5f);
        Assert.True(room.eyes.renderer.enabled);
        Assert.Equal("Baby_F1", room.baby.SpriteName);
    }

    [Fact]
    public void FoodLeftInTheMouthIsThrownAndTheNapkinWipesIt()
    {
        Scene.New();
        DiningRoom room = new DiningRoom();
        Scene.Frames(1);
        // Setting food on the bowl directly skips the bib, bowl and food steps.
        room.spoon.isFoodOnBowl = true;
        room.Spoonful();
        Assert.True(room.spoon.isFoodOnBabysMouth);
        // With food left in the mouth and no rattle, nothing is thrown by 3.5 s; by 5.5 s the baby
        // throws it, the splat plays and the rattle glow stops.
        Engine.Run(3.5f);
        Assert.False(room.foodThrough.isDirtOnScreen);
        Engine.Run(2);
        Assert.True(room.foodThrough.isDirtOnScreen);
        Assert.Equal("FoodThroughAnim", room.BabyAnim);
        Assert.Equal("SplitAnim", room.foodThrough.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Assert.False(GameObject.Find("Rattle1").GetComponent<tk2dSpriteAnimator>().Playing);

        // While the splat is on screen, a spoonful does not reach the mouth, and the splat is at
        // alpha 0.55.
        room.Spoonful();
        Assert.False(room.spoon.isFoodOnBabysMouth);
        Assert.Equal(0.55f, room.foodThrough.GetComponent<tk2dSprite>().color.a, 3);
        Assert.True(room.foodThrough.isDirtOnScreen);
        // Rubbing the screen at (3,3) with 20 moves clears the splat back to Splt_0, after which a
        // spoonful reaches the mouth again.
        Scene.Down(new Vector3(3, 3));
        Scene.Wiggle(new Vector3(3, 3), 20);
        Scene.Up();
        Assert.False(room.foodThrough.isDirtOnScreen);
        Assert.Equal("Splt_0", room.foodThrough.GetComponent<tk2dSprite>().SpriteName);

        room.Spoonful();
        Assert.True(room.spoon.isFoodOnBabysMouth);
    }

    [Fact]
    public void ArrowsSwitchMenuPagesAndTheRoomButtonsWork()
    {
        Scene.New();
        DiningRoom room = null;
        System.Collections.Generic.List<string> loads = new System.Collections.Generic.List<string>();
        // The room is rebuilt on every level load and the level name is recorded, so reloads can
        // be counted.
        Engine.LevelLoaded = level =>
        {
            loads.Add(level);
            Scene.MainCamera();
            room = new DiningRoom();
        };
        Application.LoadLevel("City_DiningRoom");
        Scene.Frames(2);
        // LeftButton hides the first page and shows items 4 to 7; RightButton brings back the
        // first page.
        room.script.Press("ButtonDown", "LeftButton");
        Assert.False(room.bibs[0].gameObject.activeSelf);
        Assert.True(room.bibs[4].gameObject.activeSelf && room.bibs[7].gameObject.activeSelf);
        room.script.Press("ButtonDown", "RightButton");
        Assert.True(room.bibs[3].gameObject.activeSelf);
        Assert.False(room.bibs[4].gameObject.activeSelf);
        // Pressing Spoon at this point only writes an error line to the log.
        room.script.Press("ButtonDown", "Spoon");
        Assert.Contains("Error: Spoon not assaigned yet", Debug.Lines);

        // Tapping the fridge plays its animation and the door sound.
        Scene.Tap(room.fridge.transform.position);
        Assert.Equal("FrzAnim", room.fridge.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Assert.Same(room.sound.openDoor, room.voice.clip);

        room.script.Press("ShowHome");
        Assert.True(room.popHome.activeSelf);
        // Retry reloads City_DiningRoom, and Exit, after one second, loads City_BathRoom; together
        // with the first load that makes three.
        room.script.Press("RetryMiniGame");
        Scene.Frames(1);
        room.script.Press("ExitMiniGame");
        Engine.Run(1);
        Assert.Equal(new[] { "City_DiningRoom", "City_DiningRoom", "City_BathRoom" }, loads);
    }

    [Fact]
    public void GuidesRunVerticallyTheTiltMirrorsOnlyClockwiseAndABarNeedsNoGlow()
    {
        Scene.New();
        // The guides and the bar are built alone, without a room, so they can be checked
        // separately.
        HandTutScript hand = Scene.Sprite("HandTut", 0, 0).gameObject.AddComponent<HandTutScript>();
        TiltTutScript tilt = Scene.Sprite("TiltTut", 5, 3).gameObject.Anim("TiltAnim").gameObject.AddComponent<TiltTutScript>();
        BarBehaviour bar = Scene.Bar();
        // With no glow object the bar must still reach its value.
        bar.BarGlow = null;
        Scene.Frames(1);
        // The hand moves from y -1 toward 0.4 and is at about -0.3 after 0.6 s, so the guide
        // travels upward.
        hand.playHandTut(new Vector3(0, -1), new Vector3(0, 0.4f));
        Engine.Run(0.6f);
        Assert.True(hand.renderer.enabled);
        Assert.Equal(-0.3f, hand.transform.position.y, 1);

        // Two clockwise plays leave the y angle at 180 rather than turning it back, and one
        // counter-clockwise play restores 0.
        tilt.playTiltAnimCW();
        tilt.playTiltAnimCW();
        Assert.Equal(180, tilt.transform.eulerAngles.y, 1);
        tilt.playTiltAnimCCW();
        Assert.Equal(0, tilt.transform.eulerAngles.y, 1);

        // After 5 s the shown value has reached the 0.6 target to two decimal places.
        bar.SetBarValue(0.6f);
        Engine.Run(5);
        Assert.Equal(0.6f, bar.CurrBar.Value, 2);
    }
}
