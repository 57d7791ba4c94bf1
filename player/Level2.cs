using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 2's prefab: the room to clean, with its items, drawers, bin and places, and the clock.
/// </summary>
public static partial class Screens
{
    /// <summary>
    /// The room: eleven items to drag to the two drawers, the bin and their places; then the clock
    /// button opens the clock mini game, whose repair shows level complete and the gift.
    /// </summary>
    public static GameObject RoomCleaningScene()
    {
        var room = Build.Screen<RoomCleaningScene>();
        room.startPopupText = "What a mess! Put everything away, then fix the clock.";
        room.startPopup = StartPopup(room, out room.textWriter);
        room.startingArrow = Build.Hidden(room, "startingArrow", typeof(Image));

        // The drop targets; the drawers open and the arrows show while an item is dragged.
        Target(room, "DrawerCollider", 300, -100);
        Target(room, "Drawer2Collider", 300, -250);
        Target(room, "TrashCollider", -350, -250);
        Target(room, "RemoteCollider", 0, -100).GetComponent<Image>().enabled = false;
        Target(room, "BallCollider", -150, -250).GetComponent<Image>().enabled = false;
        Target(room, "CupCollider", 150, 0).GetComponent<Image>().enabled = false;
        room.openDrawer = Build.Hidden(room, "openDrawer", typeof(Image));
        room.openDrawer2 = Build.Hidden(room, "openDrawer2", typeof(Image));
        room.trashArrow = Build.Hidden(room, "trashArrow", typeof(Image));
        room.drawerArrow = Build.Hidden(room, "drawerArrow", typeof(Image));
        room.drawer2Arrow = Build.Hidden(room, "drawer2Arrow", typeof(Image));
        room.remoteArrow = Build.Hidden(room, "remoteArrow", typeof(Image));
        room.ballArrow = Build.Hidden(room, "ballArrow", typeof(Image));
        room.cupArrow = Build.Hidden(room, "cupArrow", typeof(Image));

        GameObject floor = Build.Child(room, "roomItems");
        string[] names = { "Shirt", "Socks", "Cap", "Shoes", "Book", "Paper", "Can", "Wrapper", "RemoteControl", "Ball", "Cup" };
        RoomItems.ItemType[] kinds =
        {
            RoomItems.ItemType.Drawer, RoomItems.ItemType.Drawer, RoomItems.ItemType.Drawer,
            RoomItems.ItemType.Drawer2, RoomItems.ItemType.Drawer2,
            RoomItems.ItemType.Trash, RoomItems.ItemType.Trash, RoomItems.ItemType.Trash,
            RoomItems.ItemType.Placement, RoomItems.ItemType.Placement, RoomItems.ItemType.Placement
        };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject item = Build.Child(floor, names[i], typeof(Image), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(RoomItems));
            item.transform.localPosition = new Vector3(-500 + 100 * i, 250, 0);
            item.GetComponent<RoomItems>().itemType = kinds[i];
            if (names[i] == "Shoes")
                item.GetComponent<RoomItems>().myShadow = Build.Child(floor, "ShoesShadow", typeof(Image));
            // Drawer and bin items shrink before they go.
            if (kinds[i] != RoomItems.ItemType.Placement)
            {
                var shrink = Build.Add<TransitionScale>(item);
                shrink.from = Vector3.one;
                shrink.to = Vector3.zero;
                shrink.duration = 0.2f;
            }
        }

        // The clock on the wall: a RoomItems of its own kind, and the button that opens the mini
        // game once every item is done, with its hint hidden until then.
        room.clock = Build.Add<Image>(Build.Child(room, "clock", typeof(Button), typeof(RoomItems)));
        room.clock.sprite = Build.Sprite("brokenClock");
        room.clock.GetComponent<RoomItems>().itemType = RoomItems.ItemType.Clock;
        room.clockButton = Build.Add<Button>(Build.Child(room, "clockButton", typeof(Image)));
        room.clockButton.enabled = false;
        room.clockButton.onClick.AddListener(room.ClockBtnCallBack);
        Build.Hidden(room.clockButton, "clockHint", typeof(Image));

        // The mini game: its panel slides in by itself when opened; nine parts, the last one the
        // merge of parts 5 to 7, and the strip of parts to tap.
        room.miniGame = Build.Hidden(room, "miniGame");
        var panel = Build.Add<TransitionMove>(Build.Child(room.miniGame, "miniGamePanel", typeof(Image)));
        panel.from = new Vector2(0, -1000);
        panel.duration = 0.5f;
        panel.runOnStart = true;
        panel.GetComponent<RectTransform>().anchoredPosition = panel.from;
        room.miniGameItems = Build.Children(panel, "clockPart", 9, typeof(Image));
        foreach (GameObject part in room.miniGameItems)
            part.SetActive(false);
        room.clockItemContainer = Build.Child(panel, "clockItemContainer").transform;

        room.levelCompleteBtn = Build.Hidden(room, "levelCompleteBtn", typeof(Image), typeof(Button));
        room.levelCompleteBtn.GetComponent<Button>().onClick.AddListener(room.LevelCompleteBtnCallBack);

        room.giftPopUp = GiftPopUp(room, room.GiftButtonClicked, out room.openGiftBox, out room.closeGiftBox, out room.gifts);
        Build.InLevelMenu(room);
        return Build.Fill(room).gameObject;
    }

    /// <summary>A drop target named as RoomItems matches it, with its image.</summary>
    static GameObject Target(Component room, string name, float x, float y)
    {
        GameObject target = Build.Child(room, name, typeof(Image), typeof(BoxCollider2D));
        target.transform.localPosition = new Vector3(x, y, 0);
        return target;
    }
}
