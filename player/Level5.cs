using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 5's prefab: the cinema, its side bars, the popcorn mini game and the glasses puzzle.
/// </summary>
public static partial class Screens
{
    /// <summary>
    /// The cinema: the start lock, the side bar with its three sub item panels (one drink behind a
    /// rewarded video), the snacks, the sleeper and the stick, both mini games, the task list and
    /// the gift.
    /// </summary>
    public static GameObject CinemaScene()
    {
        var cinema = Build.Screen<CinemaScene>();
        cinema.startPopupText = "Movie time! Get snacks, wake the sleeper and fix the 3D glasses.";
        cinema.startPopup = StartPopup(cinema, out cinema.textWriter);
        cinema.popCorn = Build.Child(cinema, "popCorn", typeof(Image));
        cinema.drink = Snack(cinema, "drink");
        cinema.iceCream = Snack(cinema, "iceCream");
        cinema.popCornSprites = Build.Sprites("popCorn", 3);
        cinema.drinkSprites = Build.Sprites("drink", 3);
        cinema.iceCreamSprites = Build.Sprites("iceCream", 3);
        cinema.babaGeSleeping = Build.Child(cinema, "babaGeSleeping", typeof(Image));
        cinema.auntyGeStick = Build.Hidden(cinema, "auntyGeStick", typeof(Image));
        cinema.thaaaa = Build.Hidden(cinema, "thaaaa", typeof(Image));
        cinema.girlEyes = Build.Child(cinema, "girlEyes", typeof(Image));
        cinema.boyEyes = Build.Child(cinema, "boyEyes", typeof(Image));
        cinema.girlGlasses = Build.Hidden(cinema, "girlGlasses", typeof(Image));
        cinema.boyGlasses = Build.Hidden(cinema, "boyGlasses", typeof(Image));
        cinema.sideBar = Bar(cinema, "sideBar");
        cinema.subSideBar = Bar(cinema, "subSideBar");
        cinema.scrollRectContent = Build.Child(cinema.subSideBar, "scrollRectContent");
        cinema.subSidebarItems = new[]
        {
            Build.Hidden(cinema.scrollRectContent.transform, "popCornItems"),
            Build.Hidden(cinema.scrollRectContent.transform, "drinkItems"),
            Build.Hidden(cinema.scrollRectContent.transform, "iceCreamItems")
        };
        // The sub item a player can only get by watching a rewarded video.
        Build.Child(cinema.subSidebarItems[1], "drinkLock1", typeof(Image));
        cinema.miniGame = PopcornMiniGame(cinema);
        cinema.glassesMiniGame = GlassesMiniGame(cinema);
        cinema.levelCompleteBtn = Build.Hidden(cinema, "levelCompleteBtn", typeof(Image));
        cinema.giftPopUp = GiftPopUp(cinema, cinema.GiftButtonClicked, out cinema.openGiftBox, out cinema.closeGiftBox, out cinema.gifts);
        cinema.tasklistButton = Build.Child(cinema, "tasklistButton", typeof(Image), typeof(TransitionRotate));
        cinema.taskPopup = Build.Hidden(cinema, "taskPopup", typeof(Image));
        cinema.popcornTick = Build.Hidden(cinema.taskPopup.transform, "popcornTick", typeof(Image));
        cinema.drinktick = Build.Hidden(cinema.taskPopup.transform, "drinktick", typeof(Image));
        cinema.stickTick = Build.Hidden(cinema.taskPopup.transform, "stickTick", typeof(Image));
        cinema.icecreamTick = Build.Hidden(cinema.taskPopup.transform, "icecreamTick", typeof(Image));
        cinema.glassessTick = Build.Hidden(cinema.taskPopup.transform, "glassessTick", typeof(Image));
        cinema.lockButton = Build.Child(cinema, "lockButton", typeof(Image));
        cinema.lockBtn = Build.Child(cinema, "lockBtn", typeof(Image));
        Build.InLevelMenu(cinema);
        return Build.Fill(cinema).gameObject;
    }

    /// <summary>A snack that shows and grows once picked.</summary>
    static GameObject Snack(Component cinema, string name)
    {
        GameObject snack = Build.Child(cinema, name, typeof(Image), typeof(TransitionScale));
        snack.GetComponent<Image>().enabled = false;
        snack.GetComponent<TransitionScale>().to = Vector3.one;
        return snack;
    }

    /// <summary>A side bar that slides in from the left.</summary>
    static TransitionMove Bar(Component cinema, string name)
    {
        var bar = Build.Add<TransitionMove>(Build.Child(cinema, name, typeof(Image)));
        bar.from = new Vector2(-400, 0);
        bar.duration = 0.5f;
        bar.GetComponent<RectTransform>().anchoredPosition = bar.from;
        return bar;
    }

    /// <summary>The popcorn mini game: four falling kernels to tap, over the bar that catches them.</summary>
    static GameObject PopcornMiniGame(Component cinema)
    {
        GameObject game = Build.Hidden(cinema, "popcornMiniGame", typeof(Image), typeof(PopCornMiniGameH3));
        GameObject effect = Engine.Prefab("popEffect");
        Build.Add<Image>(effect);
        GameObject[] kernels = Build.Children(game.transform, "corn", 4, typeof(Image), typeof(Button), typeof(BoxCollider2D), typeof(Corn));
        for (int i = 0; i < kernels.Length; i++)
        {
            var corn = kernels[i].GetComponent<Corn>();
            corn.effect = effect;
            kernels[i].GetComponent<Button>().onClick.AddListener(corn.OnClick);
            kernels[i].transform.localPosition = new Vector3(-150 + 100 * i, 200, 0);
        }
        Build.Child(game, "Bar", typeof(BoxCollider2D)).transform.localPosition = new Vector3(0, -300, 0);
        return game;
    }

    /// <summary>
    /// The glasses puzzle: a panel (child 0, slid away at the end) with the four parts, the blue
    /// and red bases they go on, and the two finished glasses.
    /// </summary>
    static GameObject GlassesMiniGame(CinemaScene cinema)
    {
        GameObject game = Build.Hidden(cinema, "glassesMiniGame");
        GameObject panel = Build.Child(game, "glassesPanel", typeof(Image), typeof(TransitionMove));
        panel.GetComponent<TransitionMove>().from = new Vector2(0, 1000);
        string[] bases = { "blueBase1", "blueBase2", "redBase1", "redBase2" };
        string[] parts = { "Part1", "Part3", "Part2", "Part4" };
        cinema.glassBase = new GameObject[6];
        for (int i = 0; i < 4; i++)
        {
            GameObject glassBase = Build.Child(panel, bases[i], typeof(Image), typeof(BoxCollider2D), typeof(TransitionRotate));
            glassBase.GetComponent<Image>().enabled = false;
            glassBase.transform.localPosition = new Vector3(-150 + 100 * i, 0, 0);
            cinema.glassBase[i] = glassBase;
            GameObject part = Build.Child(panel, parts[i], typeof(Image), typeof(BoxCollider2D), typeof(GlassesParts));
            part.transform.localPosition = new Vector3(-150 + 100 * i, -250, 0);
            part.GetComponent<GlassesParts>().itemToCollideWith = glassBase;
        }
        cinema.glassBase[4] = Build.Hidden(panel.transform, "blueGlass", typeof(Image));
        cinema.glassBase[5] = Build.Hidden(panel.transform, "redGlass", typeof(Image));
        return game;
    }
}
