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
        public readonly tk2dSprite baby, eyes, face, hand, bibSlot, bowlSlot, cupSlot, mouthDirt, foodPour, foodCane;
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

        static tk2dSprite Sprite(string name, float x, float y, float z = 0, GameObject parent = null)
        {
            return Scene.Add<tk2dSprite>(name, x, y, z, parent);
        }

        /// <summary>
        /// A draggable or tappable sprite, with a collider named as its object.
        /// </summary>
        static T Part<T>(string name, float x, float y, float z = 0, GameObject parent = null)
            where T : Component, new()
        {
            tk2dSprite sprite = Sprite(name, x, y, z, parent);
            sprite.gameObject.Box();
            return sprite.gameObject.AddComponent<T>();
        }

        public DiningRoom()
        {
            Screen.width = 2048;
            Screen.height = 1536;
            script = Part<DiningRoomScript>("Script", 20, 20);
            sound = Part<DiningRoomSoundScript>("Sound", 22, 20).Voiced();
            voice = sound.gameObject.AddComponent<AudioSource>();
            bar = Scene.Bar();
            hand = Sprite("HandTut", 0, 0);
            hand.renderer.enabled = false;
            hand.gameObject.AddComponent<HandTutScript>();
            baby = Sprite("Baby", 0, 1, 2);
            baby.gameObject.Anim("IdleAnim", "PositiveAnim", "MouthOpenAnim", "FoodInMouthAnim", "EatAnim",
                "FoodThroughAnim", "ForbidAnim");
            DiningRoomBabyScript babyScript = baby.gameObject.AddComponent<DiningRoomBabyScript>();
            eyes = Sprite("Eyes", 0, 1.2f, 1);
            face = Sprite("BabyFace", 0, 1);
            mouthDirt = Sprite("MouthDirt", 0, 0.8f, 1);
            foodThrough = Sprite("FoodThrough", 0, 0.5f, 1).gameObject.AddComponent<FoodThroughScript>();
            foodThrough.gameObject.Anim("SplitAnim");
            tk2dSprite rattle1 = Sprite("Rattle1", -6, 2);
            rattle1.gameObject.Anim("rattleGlowAnim1");
            rattle1.gameObject.AddComponent<Rattle1AnimScript>();
            tk2dSprite rattle2 = Sprite("Rattle2", -7, 2);
            rattle2.gameObject.Anim("rattleGlowAnim2");
            rattle2.gameObject.AddComponent<Rattle2AnimScript>();
            tk2dSprite tilt = Sprite("TiltTut", 5, 3);
            tilt.gameObject.Anim("TiltAnim");
            tilt.gameObject.AddComponent<TiltTutScript>();

            bibSlot = Sprite("BibSlot", 0, 0);
            bowlSlot = Sprite("BowlSlot", 3, -2);
            cupSlot = Sprite("CupSlot", -3, -2);
            bibGlow = Sprite("BibGlow", 0, -0.3f, 1).gameObject;
            bibGlow.Anim("bibGlow1", "bibGlow2", "bibGlow3", "bibGlow4", "bibGlow5", "bibGlow6", "bibGlow7", "bibGlow8");
            BibGlowBehaviourScript bibGlowScript = bibGlow.AddComponent<BibGlowBehaviourScript>();
            bib = Part<BibBehaviourScript>("BibBody", 0, -0.3f);
            bib.renderer.enabled = false;
            mom = Sprite("Mom", 3, 1).gameObject;
            burpBaby = Sprite("BurpBaby", 3, 1).gameObject;
            burpBaby.Anim("BurbAnim");
            BurbBabyScript burp = burpBaby.AddComponent<BurbBabyScript>();
            burpTut = Sprite("BurpTut", 4, 1).gameObject;
            burpTut.Anim("BurpTutAnim");
            burpTut.AddComponent<BurpTutScript>();
            foreach (GameObject hidden in new[] { mom, burpBaby, burpTut })
            {
                hidden.SetActive(false);
            }

            bowl = Part<BowlBehaviourScript>("Bowl", -4, -2);
            bowl.renderer.enabled = false;
            bowlGlow = Sprite("BowlGlow", 10, 1, -1).gameObject;
            bowlGlow.Anim("bowlGlow");
            BowlGlowBehaviourScript bowlGlowScript = bowlGlow.AddComponent<BowlGlowBehaviourScript>();
            foodPour = Sprite("FoodPour", 0, -1, 1);
            foodPour.gameObject.Anim("foodPourAnim");
            FoodPourScript pour = foodPour.gameObject.AddComponent<FoodPourScript>();
            foodCane = Sprite("FoodCane", 0.5f, -0.5f, 1);
            foodCane.renderer.enabled = false;
            FoodBehaviourScript cane = foodCane.gameObject.AddComponent<FoodBehaviourScript>();
            tk2dSprite caneGlow = Sprite("FoodCaneGlow", 0.5f, -0.5f, 1);
            caneGlow.gameObject.Anim("foodCaneGlow");
            FoodCaneGlowScript caneGlowScript = caneGlow.gameObject.AddComponent<FoodCaneGlowScript>();
            spoon = Part<SpoonBehaviourScript>("Spoon", 3, -4);
            spoon.renderer.enabled = false;
            tk2dSprite spoonFood = Sprite("SpoonFood", 3, -4, 0, spoon.gameObject);
            spoonFood.renderer.enabled = false;
            GameObject cupHolder = Scene.Obj("CupHolder", -6, -2);
            cup = Part<DrinkBehaviourScript>("Drink", -6, -2, 5, cupHolder);
            cup.renderer.enabled = false;
            rattle = Part<RattleBehaviourScript>("Rattle", -6, 1);
            rattle.gameObject.AddComponent<AudioSource>();
            rattle.rattleSound = new AudioClip("Rattle", 0.2f);
            napkin = Sprite("Napkin", 6, -4).gameObject.AddComponent<NapkinBehaviourScript>();
            fridge = Part<FridgeBehaviourScript>("Fridge", 8, 3);
            fridge.gameObject.Anim("FrzAnim");
            particle = Scene.Add<ParticleSystem>("Particles");
            popEnd = Scene.Obj("PopEnd");
            popHome = Scene.Obj("PopHome");
            popHome.SetActive(false);
            analytics = Scene.Add<GoogleAnalyticsV3>("GoogleAnalytics");

            bibs = Menu("bib", out script.bibMenu);
            bowls = Menu("bowl", out script.bowlMenu);
            foods = Menu("food", out script.foodMenu);
            drinks = Menu("drink", out script.drinkMenu);
            script.bibs = bibs;
            script.bowls = bowls;
            script.foods = foods;
            script.drinks = drinks;
            for (int i = 0; i < 8; i++)
            {
                BibItemBehaviourScript b = bibs[i].gameObject.AddComponent<BibItemBehaviourScript>();
                b.scriptObj = Sprite(script);
                b.baby = baby;
                b.handTutObj = hand;
                b.bibGlow = Sprite(bibGlowScript);
                b.soundObj = Sprite(sound);
                b.eyes = eyes;
                b.bib = bibSlot;
                b.bib_Body = Sprite(bib);
                BowlItemBehaviourScript w = bowls[i].gameObject.AddComponent<BowlItemBehaviourScript>();
                w.scriptObj = Sprite(script);
                w.soundObj = Sprite(sound);
                w.handTutObj = hand;
                w.baby = baby;
                w.eyes = eyes;
                w.bowl = bowlSlot;
                w.bowl_Body = Sprite(bowl);
                w.spoon = Sprite(spoon);
                FoodItemBehaviourScript f = foods[i].gameObject.AddComponent<FoodItemBehaviourScript>();
                f.scriptObj = Sprite(script);
                f.foodCaneGlow = caneGlow;
                f.handTutObj = hand;
                f.tiltObj = tilt;
                f.soundObj = Sprite(sound);
                f.foodCane = foodCane;
                f.bowl = Sprite(bowl);
                DrinkItemBehaviourScript d = drinks[i].gameObject.AddComponent<DrinkItemBehaviourScript>();
                d.scriptObj = Sprite(script);
                d.soundObj = Sprite(sound);
                d.handTutObj = hand;
                d.baby = baby;
                d.eyes = eyes;
                d.bowl = Sprite(bowl);
                d.bowlGlow = bowlGlow.GetComponent<tk2dSprite>();
                d.cpCup = cupSlot;
                d.cpCupBody = Sprite(cup);
            }

            script.CurrBarObj = bar.gameObject;
            script.handTutObj = hand;
            script.soundObj = Sprite(sound);
            script.popEnd = popEnd;
            script.PopHomeWCB = popHome;
            script.googleAnalytics = analytics;
            babyScript.foodThrough = Sprite(foodThrough);
            babyScript.soundObj = Sprite(sound);
            foodThrough.handTutObj = hand;
            foodThrough.soundObj = Sprite(sound);
            foodThrough.rattle1 = rattle1;
            foodThrough.rattle2 = rattle2;
            bibGlowScript.bib = Sprite(bib);
            bib.soundObj = Sprite(sound);
            bib.baby = baby;
            bib.scriptObj = Sprite(script);
            bib.bibGlow = Sprite(bibGlowScript);
            bib.babyFace = face;
            bib.mouthDirt = mouthDirt;
            bib.mom = mom.GetComponent<tk2dSprite>();
            bib.burpBaby = burpBaby.GetComponent<tk2dSprite>();
            bib.burpTut = burpTut.GetComponent<tk2dSprite>();
            burp.soundObj = Sprite(sound);
            burp.scriptObj = Sprite(script);
            burp.popUp = popEnd;
            burp.particle = particle;
            bowl.soundObj = Sprite(sound);
            bowl.handTutObj = hand;
            bowl.scriptObj = Sprite(script);
            bowl.bowl = Sprite(bowl);
            bowl.bowlGlow = bowlGlow.GetComponent<tk2dSprite>();
            bowlGlowScript.bowl = Sprite(bowl);
            pour.baby = baby;
            pour.scriptObj = Sprite(script);
            pour.handTutObj = hand;
            pour.spoon = Sprite(spoon);
            pour.foodCane = foodCane;
            cane.soundObj = Sprite(sound);
            cane.foodCaneGlow = caneGlow;
            cane.foodPour = foodPour;
            caneGlowScript.foodCane = foodCane;
            spoon.foodThrough = Sprite(foodThrough);
            spoon.soundObj = Sprite(sound);
            spoon.rattle1 = rattle1;
            spoon.rattle2 = rattle2;
            spoon.handTutObj = hand;
            spoon.bowl = Sprite(bowl);
            spoon.baby = baby;
            spoon.eyes = eyes;
            spoon.babyFace = face;
            spoon.spoonFood = spoonFood;
            cup.scriptObj = Sprite(script);
            cup.soundObj = Sprite(sound);
            cup.baby = baby;
            cup.handTutObj = hand;
            cup.bibGlow = Sprite(bibGlowScript);
            cup.tiltObj = tilt;
            cup.babyFace = face;
            rattle.soundObj = Sprite(sound);
            rattle.scriptObj = Sprite(script);
            rattle.baby = baby;
            rattle.handTutObj = hand;
            rattle.spoon = Sprite(spoon);
            rattle.drink = Sprite(cup);
            rattle.rattle1 = rattle1;
            rattle.rattle2 = rattle2;
            rattle.pourFood = foodPour;
            rattle.mouthDirt = mouthDirt;
            napkin.foodThrough = Sprite(foodThrough);
            napkin.soundObj = Sprite(sound);
            fridge.soundObj = Sprite(sound);
        }

        static tk2dSprite Sprite(Component script)
        {
            return script.GetComponent<tk2dSprite>();
        }

        /// <summary>
        /// A menu of eight items named prefix1 to prefix8 at the bottom; items 4 to 7 share the
        /// places of 0 to 3 and start hidden.
        /// </summary>
        static tk2dSprite[] Menu(string prefix, out tk2dSprite menu)
        {
            menu = Sprite(prefix + "Menu", 0, -6, 1);
            tk2dSprite[] items = new tk2dSprite[8];
            for (int i = 0; i < 8; i++)
            {
                items[i] = Sprite(prefix + (i + 1), -6 + 2 * (i % 4), -6, 0, menu.gameObject);
                items[i].gameObject.Box();
                items[i].gameObject.SetActive(i < 4);
            }
            return items;
        }

        public string BabyAnim { get { return baby.GetComponent<tk2dSpriteAnimator>().CurrentClip.name; } }
        public float Progress { get { return 1 - bar.TargetVal; } }

        /// <summary>
        /// Drags a menu item (held 0.4 above the pointer) onto the target.
        /// </summary>
        public void DropItem(tk2dSprite item, tk2dSprite target)
        {
            Scene.Drag(item.transform.position, target.transform.position - new Vector3(0, 0.4f));
        }

        /// <summary>
        /// Spoon from the bowl to the face, wiggled and held there until the food is in the mouth.
        /// </summary>
        public void Spoonful()
        {
            Vector3 tip = new Vector3(0.7f, 0.25f);
            Scene.Down(spoon.transform.position);
            Scene.Move(bowl.transform.position + tip);
            Scene.Move(face.transform.position + tip);
            Scene.Wiggle(face.transform.position + tip, 16);
            Engine.Run(1.1f);
            Scene.Up();
        }

        /// <summary>
        /// Six shakes of the rattle in one drag, moving 30 px in every 15 frames.
        /// </summary>
        public void Shake()
        {
            Scene.Down(rattle.transform.position, 1);
            Scene.Move(rattle.transform.position + new Vector3(1.8f, 0), 91);
            Scene.Up();
        }

        public void Tilt(float x, float z = 0)
        {
            Input.acceleration = new Vector3(x, 0, z);
            Scene.Frames(1);
            Input.acceleration = Vector3.zero;
            Scene.Frames(1);
        }
    }

    [Fact]
    public void FeedingFromBibToBurp()
    {
        Scene.New();
        DiningRoom room = new DiningRoom();
        Scene.Frames(1);
        Assert.Equal(new[] { "Dining Room" }, room.analytics.Screens);
        Assert.True(room.script.bibMenu.gameObject.activeSelf);
        Assert.False(room.script.bowlMenu.gameObject.activeSelf || room.script.foodMenu.gameObject.activeSelf
            || room.script.drinkMenu.gameObject.activeSelf);
        Assert.Equal(1f, room.bar.CurrBar.Value);
        Assert.Equal("IdleAnim", room.BabyAnim);
        Scene.Until(1.5f);
        Assert.Same(room.sound.intro_m, room.voice.clip);
        Scene.Until(4.5f);
        Assert.Same(room.sound.bibTutorial_m, room.voice.clip);
        Scene.Until(5.98f);
        Assert.False(room.hand.renderer.enabled);
        Scene.Until(6);
        Assert.True(room.hand.renderer.enabled);

        room.DropItem(room.bibs[2], room.bibSlot);
        Assert.False(room.bibSlot.gameObject.activeSelf);
        Assert.Equal("bib3W", room.bib.GetComponent<tk2dSprite>().SpriteName);
        Assert.True(room.bib.renderer.enabled);
        Assert.Equal(0.1f, room.Progress, 4);
        Assert.Equal("PositiveAnim", room.BabyAnim);
        Engine.Run(1.5f);
        Assert.True(room.script.bowlMenu.gameObject.activeSelf);
        Assert.Same(room.sound.utensilTutorial, room.voice.clip);

        room.DropItem(room.bowls[1], room.bowlSlot);
        Assert.Equal("Bowl2W", room.bowl.GetComponent<tk2dSprite>().SpriteName);
        Assert.Equal("Spoon2", room.spoon.GetComponent<tk2dSprite>().SpriteName);
        Assert.Equal(0.2f, room.Progress, 4);
        Engine.Run(1.5f);
        Assert.True(room.script.drinkMenu.gameObject.activeSelf);

        room.DropItem(room.drinks[1], room.cupSlot);
        Assert.Equal("Cup2", room.cup.GetComponent<tk2dSprite>().SpriteName);
        Assert.False(room.script.drinkMenu.gameObject.activeSelf);
        Assert.Equal(0.3f, room.Progress, 4);
        Engine.Run(1.52f);
        Assert.Equal(new Vector3(10, 1, 1), room.bowl.transform.position);
        Assert.True(room.bowlGlow.GetComponent<tk2dSpriteAnimator>().Playing);
        Assert.Same(room.sound.foodTutorial_m, room.voice.clip);

        Scene.Tap(new Vector3(10, 1));
        Assert.False(room.bowlGlow.activeSelf);
        Assert.True(room.script.foodMenu.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, -1, 0), room.bowl.transform.position);

        room.DropItem(room.foods[2], room.bowl.GetComponent<tk2dSprite>());
        Assert.Equal("food3P", room.foodCane.SpriteName);
        Assert.True(room.foodCane.renderer.enabled);
        room.Tilt(-0.5f);
        Assert.Equal(80, room.foodCane.transform.eulerAngles.z, 2);
        Assert.Equal("foodPourAnim", room.foodPour.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Engine.Run(1.2f);
        Assert.False(room.foodCane.gameObject.activeSelf);
        Assert.Equal(0.4f, room.Progress, 4);

        string[] bowlSprites = { "foodPour12", "foodPour13" };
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
        Engine.Run(3.1f);
        Assert.True(room.cup.isDrinkActive);

        Scene.Drag(room.cup.transform.position, room.face.transform.position - new Vector3(0, 0.4f));
        Assert.Equal(new Vector3(-4, -0.2f, 5.5f), room.cup.transform.position);
        room.Tilt(0.5f);
        Assert.Equal("EatAnim", room.BabyAnim);
        Assert.Equal(0.8f, room.Progress, 4);
        Engine.Run(1.5f);
        Assert.Equal(new Vector3(-6, -2, 5), room.cup.transform.position);
        Assert.Equal(0, Mathf.Sin(room.cup.transform.eulerAngles.z * Mathf.PI / 180), 3);
        Assert.Equal("bibGlow3", room.bibGlow.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);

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
        for (int burp = 1; burp <= 3; burp++)
        {
            room.Tilt(0, -0.2f);
            Assert.Same(burp < 3 ? room.sound.burp : room.sound.burpLong, room.voice.clip);
            Engine.Run(2.1f);
        }
        Assert.Equal(1f, room.Progress, 4);
        Assert.True(KeepThisValue.Played_Eat);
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
        Vector3 home = room.bibs[0].transform.position;
        for (int miss = 1; miss <= 3; miss++)
        {
            Assert.False(room.hand.renderer.enabled);
            Scene.Drag(home, new Vector3(5, 2));
            Assert.Equal(home, room.bibs[0].transform.position);
        }
        Assert.True(room.hand.renderer.enabled);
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
        room.spoon.isFoodOnBowl = true;
        room.Spoonful();
        Assert.True(room.spoon.isFoodOnBabysMouth);
        Engine.Run(3.5f);
        Assert.False(room.foodThrough.isDirtOnScreen);
        Engine.Run(2);
        Assert.True(room.foodThrough.isDirtOnScreen);
        Assert.Equal("FoodThroughAnim", room.BabyAnim);
        Assert.Equal("SplitAnim", room.foodThrough.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Assert.False(GameObject.Find("Rattle1").GetComponent<tk2dSpriteAnimator>().Playing);

        room.Spoonful();
        Assert.False(room.spoon.isFoodOnBabysMouth);
        Assert.Equal(0.55f, room.foodThrough.GetComponent<tk2dSprite>().color.a, 3);
        Assert.True(room.foodThrough.isDirtOnScreen);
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
        Engine.LevelLoaded = level =>
        {
            loads.Add(level);
            Scene.MainCamera();
            room = new DiningRoom();
        };
        Application.LoadLevel("City_DiningRoom");
        Scene.Frames(2);
        room.script.Press("ButtonDown", "LeftButton");
        Assert.False(room.bibs[0].gameObject.activeSelf);
        Assert.True(room.bibs[4].gameObject.activeSelf && room.bibs[7].gameObject.activeSelf);
        room.script.Press("ButtonDown", "RightButton");
        Assert.True(room.bibs[3].gameObject.activeSelf);
        Assert.False(room.bibs[4].gameObject.activeSelf);
        room.script.Press("ButtonDown", "Spoon");
        Assert.Contains("Error: Spoon not assaigned yet", Debug.Lines);

        Scene.Tap(room.fridge.transform.position);
        Assert.Equal("FrzAnim", room.fridge.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
        Assert.Same(room.sound.openDoor, room.voice.clip);

        room.script.Press("ShowHome");
        Assert.True(room.popHome.activeSelf);
        room.script.Press("RetryMiniGame");
        Scene.Frames(1);
        room.script.Press("ExitMiniGame");
        Engine.Run(1);
        Assert.Equal(new[] { "City_DiningRoom", "City_DiningRoom", "City_BathRoom" }, loads);
    }
}
