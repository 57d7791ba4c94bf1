/*
 * Builds the prefab object tree for both dress-up levels, which differ only in the intro line and
 * the garment names they pass to one shared builder. DressUpScene takes a DressUp screen from
 * Build.Screen and creates the girl, the garment rack, side bars, make-up scene, task list, gift,
 * heart mini game and end scene, assigning each to a screen field. It then calls Build.InLevelMenu
 * and, last, Build.Fill, so Fill only adds placeholder children for public fields still left
 * unset.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Levels 3 and 6: the jogging and the date dress-up, one DressUp screen with each level's garments.
/// </summary>
public static partial class Screens
{
    /// <summary>Level 3: top, tights, shoes, head band and bow go onto the girl.</summary>
    public static GameObject JoggingDressUpScene()
    {
        // Five garments, so the rack children sit at y 200, 100, 0, -100 and -200.
        return DressUpScene("Time for a jog! Drag each item onto her.", "top", "tights", "shoes", "head band", "bow");
    }

    /// <summary>Level 6: dress, hair, shoes and bag go onto the girl.</summary>
    public static GameObject DateDressUpScene()
    {
        // Four garments, so the last one sits at y -100; the head band and bow images on the girl
        // are still created, with no garment here to pick them.
        return DressUpScene("Tonight is the date! Dress her up.", "Dress", "Hair", "shoes", "bags");
    }

    /// <summary>
    /// The dress-up screen: the girl and her garments, side bars with locked sub items, the make-up
    /// scene, the task list, the gift, the heart mini game and the end scene.
    /// </summary>
    static GameObject DressUpScene(string intro, params string[] garments)
    {
        var dress = Build.Screen<DressUp>();
        dress.startPopupText = intro;
        dress.endPopupText = "And so their story began.";
        // StartPopup also writes the popup's type writer into dress.textWriter through its out
        // parameter, so one call sets both fields.
        dress.startPopup = StartPopup(dress, out dress.textWriter);

        // The girl, with what the picks change on her; the bow shows once picked.
        GameObject girl = Build.Child(dress, "girl", typeof(Image), typeof(BoxCollider2D));
        girl.transform.localPosition = new Vector3(0, -100, 0);
        dress.hair = OnGirl(girl, "hairOnGirl");
        dress.dresses = OnGirl(girl, "dressOnGirl");
        dress.shoes = OnGirl(girl, "shoesOnGirl");
        dress.headBand = OnGirl(girl, "headBandOnGirl");
        dress.bow = OnGirl(girl, "bowOnGirl");
        dress.bow.enabled = false;
        dress.bagOnGirl = OnGirl(girl, "bagOnGirl");
        // Hidden only takes a Component parent, so the girl's transform is passed in place of the
        // girl object.
        dress.mainGirlBlush = Build.Hidden(girl.transform, "mainGirlBlush", typeof(Image)).GetComponent<Image>();
        dress.mainGirlEyeShade = Build.Hidden(girl.transform, "mainGirlEyeShade", typeof(Image)).GetComponent<Image>();
        dress.mainGirlLips = Build.Hidden(girl.transform, "mainGirlLips", typeof(Image)).GetComponent<Image>();
        GameObject rack = Build.Child(dress, "garments");
        rack.transform.localPosition = new Vector3(-300, 0, 0);
        // Each garment is an InteractableItem whose drop base is the girl; with i starting at 0,
        // the first garment sits at y 200 and each next one 100 lower.
        for (int i = 0; i < garments.Length; i++)
        {
            GameObject garment = Build.Child(rack, garments[i], typeof(Image), typeof(BoxCollider2D), typeof(InteractableItem));
            garment.transform.localPosition = new Vector3(0, 200 - 100 * i, 0);
            garment.GetComponent<InteractableItem>().itemDropBase = girl;
        }

        // The main side menu tweens in from x -600; Build.Add turned runOnStart and oneTime off
        // for this tween, so the screen's code must play it.
        dress.sideMenuMain = Build.Child(dress, "sideMenuMain", typeof(TransitionMove));
        dress.sideMenuMain.GetComponent<TransitionMove>().from = new Vector2(-600, 0);
        // Six bars, sideBar0 to sideBar5, come from the other side at x 600 and start inactive.
        dress.sideBars = Build.Children(dress, "sideBar", 6, typeof(TransitionMove));
        foreach (GameObject bar in dress.sideBars)
        {
            bar.GetComponent<TransitionMove>().from = new Vector2(600, 0);
            bar.SetActive(false);
        }
        // Only the first three bars get a lock child.
        Build.Child(dress.sideBars[0], "hairLock1", typeof(Image));
        Build.Child(dress.sideBars[1], "dressLock1", typeof(Image));
        Build.Child(dress.sideBars[2], "shoesLock1", typeof(Image));
        // Sprites names each entry with its index, for example hair0, hair1 and hair2; lipstick
        // alone has five.
        dress.hairSprite = Build.Sprites("hair", 3);
        dress.dressesSprite = Build.Sprites("dress", 3);
        dress.shoesSprite = Build.Sprites("shoes", 3);
        dress.headBandSprite = Build.Sprites("headBand", 3);
        dress.bowSprite = Build.Sprites("bow", 3);
        dress.bagOnGirlSprite = Build.Sprites("bag", 3);
        dress.blushOnGirlSprite = Build.Sprites("blush", 3);
        dress.eyeShadeOnGirlSprite = Build.Sprites("eyeShade", 3);
        dress.lipstickOnGirlSprite = Build.Sprites("lipstick", 5);

        // The make-up scene: its side bars, the make-up on its close-up girl, and its done button.
        dress.makeupScene = Build.Hidden(dress, "makeupScene", typeof(TransitionRotate), typeof(TransitionScale));
        dress.makeupScene.GetComponent<TransitionScale>().to = Vector3.one;
        // No component types are given, so these are bare objects named makeUpSideBar0 to
        // makeUpSideBar2.
        dress.makeUpSideBars = Build.Children(dress.makeupScene.transform, "makeUpSideBar", 3);
        dress.blushOnGirl = Build.Hidden(dress.makeupScene.transform, "blushOnGirl", typeof(Image)).GetComponent<Image>();
        dress.eyeShadeOnGirl = Build.Hidden(dress.makeupScene.transform, "eyeShadeOnGirl", typeof(Image)).GetComponent<Image>();
        dress.lipstickOnGirl = Build.Hidden(dress.makeupScene.transform, "lipstickOnGirl", typeof(Image)).GetComponent<Image>();
        dress.makeupOnGirl = new[] { dress.blushOnGirl.gameObject, dress.eyeShadeOnGirl.gameObject, dress.lipstickOnGirl.gameObject };
        dress.makeupComplete = Build.Hidden(dress.makeupScene.transform, "makeupComplete", typeof(Image));

        // The task list and its ticks.
        dress.tasklistButton = Build.Child(dress, "tasklistButton", typeof(Image), typeof(TransitionRotate));
        dress.taskPopup = Build.Hidden(dress, "taskPopup", typeof(Image));
        dress.hairTick = Build.Hidden(dress.taskPopup.transform, "hairTick", typeof(Image));
        dress.dressTick = Build.Hidden(dress.taskPopup.transform, "dressTick", typeof(Image));
        dress.shoeTick = Build.Hidden(dress.taskPopup.transform, "shoeTick", typeof(Image));
        dress.bagTick = Build.Hidden(dress.taskPopup.transform, "bagTick", typeof(Image));
        dress.makeupTick = Build.Hidden(dress.taskPopup.transform, "makeupTick", typeof(Image));
        dress.startlockBtn = Build.Hidden(dress, "startlockBtn", typeof(Image));
        dress.loveChat = Build.Hidden(dress, "loveChat", typeof(Image));

        // GiftPopUp is handed the screen's GiftButtonClicked method and fills the open box, closed
        // box and gifts fields through out parameters.
        dress.giftPopUp = GiftPopUp(dress, dress.GiftButtonClicked, out dress.openGiftBox, out dress.closeGiftBox, out dress.gifts);

        // The heart mini game closes its own panel when its time runs out.
        dress.heartMiniGame = Build.Hidden(dress, "heartMiniGame", typeof(Image));
        var heart = Build.Add<MIniGame>(Build.Child(dress.heartMiniGame.transform, "heart", typeof(Image)));
        heart.gameTime = 10;
        heart.gameTimeText = Build.Add<Text>(Build.Child(dress.heartMiniGame.transform, "gameTimeText"));
        heart.miniGame = dress.heartMiniGame;

        dress.endScene = Build.Hidden(dress, "endScene", typeof(Image));
        // Build.Add gives the end text a Text component before the type writer and sets the
        // writer's speed to 0.05.
        dress.endText = Build.Add<UITextTypeWriter>(Build.Child(dress.endScene.transform, "endText"));
        dress.blackBG = Build.Hidden(dress, "blackBG", typeof(Image));
        // The menu must come before Fill: it sets menuButtonItems, soundBtn and soundOn, which
        // Fill would otherwise give placeholders.
        Build.InLevelMenu(dress);
        return Build.Fill(dress).gameObject;
    }

    /// <summary>
    /// Each layer is a separate child Image with no position set, so all layers sit at the girl's
    /// origin and draw in the order they were created.
    /// </summary>
    static Image OnGirl(GameObject girl, string name)
    {
        return Build.Add<Image>(Build.Child(girl, name));
    }
}
