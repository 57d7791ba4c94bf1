/*
 * Builds level 1's mixer and oven prefabs and holds two helpers the other levels share:
 * Ingredient, which lays out a draggable item that drops onto a bowl, and StartPopup, which makes
 * the sliding intro popup with its type writer. Each screen starts from Build.Screen and gets its
 * objects and fields set here. The in-level menu is added next, and Build.Fill finishes the screen
 * by giving placeholders only to fields still unset.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 1's prefabs: the mixer, with its ingredients, bowl and step buttons, and the oven.
/// </summary>
public static partial class Screens
{
    public static GameObject Mixer()
    {
        var mixer = Build.Screen<Mixer>();
        mixer.startPopupText = "Let's bake a cupcake! Drag each ingredient into the bowl.";
        mixer.startPopup = StartPopup(mixer, out mixer.textWriter);
        GameObject bowl = Build.Child(mixer, "bowl", typeof(Image), typeof(BoxCollider2D));
        bowl.transform.localPosition = new Vector3(0, -200, 0);
        GameObject shelf = Build.Child(mixer, "shelf");
        mixer.finalParent = Build.Child(mixer, "dragLayer").transform;
        // Slots 0 to 6 place items at x -300 to 300; the chocolate and egg ingredients are kept in
        // no field.
        mixer.butterDragable = Ingredient(shelf, "butter Dragable", bowl, 0);
        Ingredient(shelf, "Choclate Dragable", bowl, 1);
        Ingredient(shelf, "Egg Dragable", bowl, 2);
        mixer.powderDragable = Ingredient(shelf, "powder Dragable", bowl, 3);
        mixer.milkBottleDragable = Ingredient(shelf, "milk", bowl, 4);
        mixer.sugarDragable = Ingredient(shelf, "sugar Dragable", bowl, 5);
        // The mixer tool is parented to the screen rather than the shelf, yet as slot 6 it still
        // sits at x 300, y 200, and its rub target is the bowl.
        mixer.mixerTool = Ingredient(mixer.gameObject, "mixer tool", bowl, 6);
        mixer.mixerTool.GetComponent<InteractableItem>().itemToRub = bowl;
        // The counter's chocolate and egg, hidden when the level starts.
        mixer.choclateDragable = Build.Child(mixer, "choclateDragable", typeof(Image));
        mixer.eggDragable = Build.Child(mixer, "eggDragable", typeof(Image));
        mixer.butterInBowl = Build.Hidden(bowl.transform, "butterInBowl", typeof(Image));
        mixer.choclateInBowl = Build.Hidden(bowl.transform, "choclateInBowl", typeof(Image));
        mixer.eggInBowl = Build.Hidden(bowl.transform, "eggInBowl", typeof(Image));
        mixer.powderInBowl = Build.Hidden(bowl.transform, "powderInBowl", typeof(Image));
        mixer.milkInBowl = Build.Hidden(bowl.transform, "milkInBowl", typeof(Image));
        mixer.sugarInbowl = Build.Hidden(bowl.transform, "sugarInbowl", typeof(Image));
        mixer.cakeMixer = Build.Child(bowl.transform, "cakeMixer", typeof(Animator));
        mixer.milkBottle = Build.Hidden(mixer, "milkBottle", typeof(Image));
        // Six step buttons, step0 to step5, are drawn at alpha 100 of 255, each with a hidden lit
        // copy named after it, such as step0Lit.
        mixer.buttons = Build.Children(mixer, "step", 6, typeof(Image));
        foreach (GameObject step in mixer.buttons)
        {
            step.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
            Build.Hidden(step.transform, step.name + "Lit", typeof(Image));
        }
        // The flour's dust is drawn above the UI.
        mixer.powderDropParticle = Build.Child(mixer, "powderDropParticle", typeof(ParticleSystem), typeof(Renderer), typeof(SetRenderQueue));
        mixer.powderDropParticle.GetComponent<Renderer>().sharedMaterial = new Material("powderDust");
        mixer.powderDropParticle.GetComponent<SetRenderQueue>().renderQueue = 3100;
        Build.InLevelMenu(mixer);
        return Build.Fill(mixer).gameObject;
    }

    static GameObject Ingredient(GameObject parent, string name, GameObject bowl, int slot)
    {
        GameObject item = Build.Child(parent, name, typeof(Image), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(InteractableItem));
        // Example: slot 3 gives x = -300 + 300 = 0, centred above the bowl.
        item.transform.localPosition = new Vector3(-300 + 100 * slot, 200, 0);
        item.GetComponent<InteractableItem>().itemDropBase = bowl;
        return item;
    }

    /// <summary>A level's start popup, which slides in with its typed text.</summary>
    static TransitionMove StartPopup(Component screen, out UITextTypeWriter text)
    {
        // Build.Add turns runOnStart off, so the popup stays parked until the screen plays it; it
        // waits 1000 above because its anchored position is set to its from point below.
        var popup = Build.Add<TransitionMove>(Build.Child(screen, "startPopup", typeof(Image)));
        popup.from = new Vector2(0, 1000);
        popup.duration = 0.5f;
        popup.GetComponent<RectTransform>().anchoredPosition = popup.from;
        text = Build.Add<UITextTypeWriter>(Build.Child(popup, "startPopupText"));
        return popup;
    }

    public static GameObject Oven()
    {
        var oven = Build.Screen<Oven>();
        oven.shapes = new[] { Build.Hidden(oven, "cupcakeShape", typeof(Image)) };
        oven.cakeInsideOven = new[] { Build.Hidden(oven, "cakeInsideOven", typeof(Image)) };
        oven.simpleOvenInside = Build.Child(oven, "ovenInside", typeof(Image));
        // The shelf is stored nowhere but in the tray's drop base.
        GameObject shelf = Build.Child(oven, "ovenShelf", typeof(BoxCollider2D));
        oven.smilyEndPosition = Build.Child(oven, "smilyEndPosition");
        oven.smilyEndPosition.transform.localPosition = new Vector3(200, 0, 0);
        // The smily's bake runs on its own Start once the on button enables it.
        var bake = Build.Add<TransitionMove>(Build.Child(oven, "smily", typeof(Image)));
        bake.from = new Vector2(-200, 0);
        bake.to = new Vector2(200, 0);
        bake.duration = 2f;
        // Set after Build.Add, which had turned runOnStart off; the start position below puts the
        // smily at x -200 before its two-second move to 200.
        bake.runOnStart = true;
        bake.GetComponent<RectTransform>().anchoredPosition = bake.from;
        oven.smily = bake.gameObject;
        oven.tray = Build.Child(oven, "tray", typeof(Image), typeof(BoxCollider2D), typeof(InteractableItem));
        oven.tray.transform.localPosition = new Vector3(0, -300, 0);
        var tray = oven.tray.GetComponent<InteractableItem>();
        tray.itemDropBase = shelf;
        tray.subItemHolder = Build.Child(oven.tray, "trayCupcakes", typeof(Image));
        oven.pouring = Build.Add<Animator>(Build.Child(oven, "pouring"));
        oven.pouring.enabled = false;
        oven.cakeInBowl = Build.Add<Image>(Build.Child(oven, "cakeInBowl"));
        oven.cakeInBowl.fillAmount = 0;
        // The bowl tween shares the cake fill's object, so moving the bowl moves the cake with it;
        // the fill starts at 0.
        oven.bowl = Build.Add<TransitionMove>(oven.cakeInBowl.gameObject);
        oven.handIndicatorOvenOn = Build.Hidden(oven, "handIndicatorOvenOn");
        oven.handIndicatorMoveTray = Build.Hidden(oven, "handIndicatorMoveTray");
        Build.InLevelMenu(oven);
        return Build.Fill(oven).gameObject;
    }
}
