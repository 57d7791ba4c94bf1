/*
 * Builds, through the Build helpers, the prefab for each screen, which MenuManager copies onto the
 * canvas when its GameState opens. Each public method creates the screen's component, adds the
 * children and transitions its code reads, stores them in its fields and returns the component's
 * GameObject. Player.Start calls these methods in GameState order to fill MenuManager.menus.
 * Private helpers build the parts that repeat: level markers, speech bubbles, gift popups and chat
 * messages. Placeholder texts are made from each object's own name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One prefab per GameState, holding what its screen's code reaches: the story, the map, the store,
/// the cupcake scene, the dialogues and the chat. The levels' prefabs are in the files beside this.
/// </summary>
public static partial class Screens
{
    public static GameObject MainMenu()
    {
        var story = Build.Screen<StoryLineScreen>();
        story.storyText = new[] { "Our new neighbour moved in today.", "Something about him is a mystery.", "Let us find out, one day at a time." };
        Build.Fill(story);
        // The background opens on the first story sprite, story1.
        story.bg.sprite = story.story1;
        return story.gameObject;
    }

    public static GameObject MapScene()
    {
        var map = Build.Screen<MapScreen>();
        map.bg = Build.Child(map, "bg");
        // Levels 2 to 6 each get an image. Level 1 has none here.
        map.level2Image = Level(map, 2);
        map.level3Image = Level(map, 3);
        map.level4Image = Level(map, 4);
        map.level5Image = Level(map, 5);
        map.level6Image = Level(map, 6);
        // Each scroll moves the map to the next level's place.
        map.mapScroll = Build.Child(map, "mapScroll");
        // Step i targets y = -100 * (i + 1), so the four scrolls go to -100, -200, -300 and -400.
        for (int i = 0; i < 4; i++)
        {
            var scroll = Build.Add<TransitionMove>(map.mapScroll);
            scroll.to = new Vector2(0, -100 * (i + 1));
        }
        // The loading image starts hidden.
        map.loadingScene = Build.Hidden(map, "loadingScene", typeof(Image));
        return Build.Fill(map).gameObject;
    }

    static Image Level(Component map, int level)
    {
        var image = Build.Add<Image>(Build.Child(map, "level" + level + "Image"));
        // For level 3, this makes a child level3Lock under level3Image, showing the lockedImage
        // sprite.
        Build.Add<Image>(Build.Child(image, "level" + level + "Lock")).sprite = Build.Sprite("lockedImage");
        return image;
    }

    public static GameObject Store()
    {
        var store = Build.Screen<Store>();
        // The background scales from nothing to full size over half a second.
        store.bg = Build.Add<TransitionScale>(Build.Child(store, "bg", typeof(Image)));
        store.bg.from = Vector3.zero;
        store.bg.to = Vector3.one;
        store.bg.duration = 0.5f;
        // Nothing in Store plays the background forward: it scales in on its own.
        store.bg.runOnStart = true;
        return Build.Fill(store).gameObject;
    }

    public static GameObject CupcakeScene()
    {
        return Build.Fill(Build.Screen<CakeBakeDecoration>()).gameObject;
    }

    public static GameObject TalkingScene()
    {
        var talk = Build.Screen<TalkingScene>();
        // The backdrop stays in the hierarchy, but no field refers to it.
        Build.Child(talk, "backdrop", typeof(Image));
        // Each room carries a TransitionMove as well as the Animator that the field holds.
        talk.girlRoomAnimator = Build.Add<Animator>(Build.Child(talk, "girlRoom", typeof(TransitionMove)));
        talk.boyRoomAnimator = Build.Add<Animator>(Build.Child(talk, "boyRoom", typeof(TransitionMove)));
        talk.girlPopup = Popup(talk, "girlPopup");
        talk.boyPopup = Popup(talk, "boyPopup");
        talk.liftGirlPopup = Popup(talk, "liftGirlPopup");
        talk.liftBoyPopup = Popup(talk, "liftBoyPopup");
        return Build.Fill(talk).gameObject;
    }

    /// <summary>A speech bubble with its first and second line.</summary>
    static Transform Popup(Component parent, string name)
    {
        // The bubble and both of its lines start hidden. The text is built from the bubble's name,
        // so girlPopup's first line reads "girlPopup first line".
        GameObject popup = Build.Hidden(parent, name);
        Build.Add<Text>(Build.Hidden(popup.transform, name + "Line1")).text = name + " first line";
        Build.Add<Text>(Build.Hidden(popup.transform, name + "Line2")).text = name + " second line";
        return popup.transform;
    }

    /// <summary>
    /// A level's gift popup, which scales in when shown: the closed box opens onto one of four
    /// gifts, and the open box fades.
    /// </summary>
    static GameObject GiftPopUp(Component screen, UnityAction open, out GameObject openBox, out GameObject closeBox, out GameObject[] gifts)
    {
        // Starts hidden. Because runOnStart is set, it scales up to full size over 0.5 seconds
        // once it is shown and started.
        var popUp = Build.Add<TransitionScale>(Build.Hidden(screen, "giftPopUp", typeof(Image)));
        popUp.to = Vector3.one;
        popUp.duration = 0.5f;
        popUp.runOnStart = true;
        closeBox = Build.Child(popUp, "closeGiftBox", typeof(Image), typeof(Button));
        // Clicking the closed box calls the open action passed in by the level.
        closeBox.GetComponent<Button>().onClick.AddListener(open);
        openBox = Build.Hidden(popUp, "openGiftBox", typeof(Image), typeof(TransitionAlpha));
        // Four gifts, each moving to (0, 200) and each switched off at the start.
        gifts = Build.Children(popUp, "gift", 4, typeof(Image), typeof(TransitionMove));
        foreach (GameObject gift in gifts)
        {
            gift.GetComponent<TransitionMove>().to = new Vector2(0, 200);
            gift.SetActive(false);
        }
        return popUp.gameObject;
    }

    public static GameObject Chating()
    {
        var chat = Build.Screen<ChattingController>();
        // Nine messages for the movie chat and six for the washing chat.
        chat.messagesForMovie = Messages(chat, "movieMessage", 9);
        chat.messagesForWashing = Messages(chat, "washingMessage", 6);
        chat.hand = Build.Add<TransitionRotate>(Build.Child(chat, "hand", typeof(Image)));
        // The hand turns to 30 degrees.
        chat.hand.to = 30;
        return Build.Fill(chat).gameObject;
    }

    static GameObject[] Messages(Component chat, string name, int count)
    {
        // Each message gets a scale, a move and a text. All of them start switched off, and each
        // scales to full size while moving to (0, 100).
        GameObject[] messages = Build.Children(chat, name, count, typeof(TransitionScale), typeof(TransitionMove), typeof(Text));
        foreach (GameObject message in messages)
        {
            message.GetComponent<Text>().text = message.name + " text";
            message.GetComponent<TransitionMove>().to = new Vector2(0, 100);
            message.GetComponent<TransitionScale>().to = Vector3.one;
            message.SetActive(false);
        }
        return messages;
    }
}
