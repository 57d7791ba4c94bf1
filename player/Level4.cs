using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 4's prefab: the washing machine, the clothes, their baskets and the detergents.
/// </summary>
public static partial class Screens
{
    /// <summary>
    /// The machine with its door, drawer and loads; coloured and white clothes with the baskets
    /// they go into; the pink and blue detergents; and the hands that point the way.
    /// </summary>
    public static GameObject WashingMachineScene()
    {
        var scene = Build.Screen<WashingMachineScene>();
        GameObject machine = Build.Child(scene, "washingMachine", typeof(Image), typeof(BoxCollider2D));
        machine.transform.localPosition = new Vector3(300, 0, 0);
        scene.doorClose = Build.Child(machine, "doorClose", typeof(Image));
        scene.doorOpen = Build.Hidden(machine.transform, "doorOpen", typeof(Image));
        scene.washingMachineDrawer = Build.Hidden(machine.transform, "washingMachineDrawer", typeof(Image));
        scene.washingMachineClothesBlue = Build.Hidden(machine.transform, "washingMachineClothesBlue", typeof(Image));
        scene.washingMachineClothesWhite = Build.Hidden(machine.transform, "washingMachineClothesWhite", typeof(Image));
        scene.redBasket = Basket(scene, "RedBasket", -300, machine);
        scene.blueBasket = Basket(scene, "BlueBasket", -100, machine);
        scene.redBasket.myClothes = new[] { Cloth(scene, "redShirt", -400, scene.redBasket, true), Cloth(scene, "redSock", -300, scene.redBasket, true) };
        scene.blueBasket.myClothes = new[] { Cloth(scene, "whiteShirt", -200, scene.blueBasket, false), Cloth(scene, "whiteTowel", -100, scene.blueBasket, false) };
        scene.totalClothes = scene.redBasket.myClothes.Length + scene.blueBasket.myClothes.Length;
        scene.colouredDetergent = Bottle(scene, "PinkDetergent", 100, scene.washingMachineDrawer);
        scene.whiteDetergent = Bottle(scene, "BlueDetergent", 200, scene.washingMachineDrawer);
        scene.putcolorClothInBasket = Build.Child(scene, "putcolorClothInBasket", typeof(Image));
        scene.putClothInBasketHand = Build.Child(scene, "putClothInBasketHand", typeof(Image));
        scene.putWhiteCloth = Build.Hidden(scene, "putWhiteCloth", typeof(Image));
        scene.putRedCloth = Build.Hidden(scene, "putRedCloth", typeof(Image));
        scene.putDetergent = Build.Hidden(scene, "putDetergent", typeof(Image));
        scene.machineOnHand = Build.Hidden(scene, "machineOnHand", typeof(Image));
        return Build.Fill(scene).gameObject;
    }

    /// <summary>A basket that takes its clothes to the machine once they are all in.</summary>
    static Basket Basket(Component scene, string name, float x, GameObject machine)
    {
        GameObject go = Build.Child(scene, name, typeof(Image), typeof(BoxCollider2D), typeof(TransitionRotate));
        go.transform.localPosition = new Vector3(x, -300, 0);
        var basket = Build.Add<Basket>(go);
        basket.enabled = false;
        basket.itemToCollideWith = machine;
        return basket;
    }

    /// <summary>A cloth that shrinks into its basket, where its in-basket image then shows.</summary>
    static GameObject Cloth(Component scene, string name, float x, Basket basket, bool coloured)
    {
        GameObject go = Build.Child(scene, name, typeof(Image), typeof(BoxCollider2D), typeof(TransitionScale), typeof(Clothes));
        go.transform.localPosition = new Vector3(x, 200, 0);
        go.GetComponent<TransitionScale>().to = Vector3.zero;
        var cloth = go.GetComponent<Clothes>();
        cloth.isColouredCloth = coloured;
        cloth.itemToCollideWith = basket.gameObject;
        cloth.itemToActiveOnCollision = Build.Hidden(basket, name + "InBasket", typeof(Image));
        return cloth.itemToActiveOnCollision;
    }

    /// <summary>
    /// A detergent bottle: its first rotation wiggles once the load asks for it, the second tilts it
    /// over the drawer it moves to, and its first child is the powder.
    /// </summary>
    static GameObject Bottle(Component scene, string name, float x, GameObject drawer)
    {
        GameObject go = Build.Child(scene, name, typeof(Image));
        go.transform.localPosition = new Vector3(x, -300, 0);
        Build.Hidden(go.transform, name + "Powder", typeof(Image));
        var wiggle = Build.Add<TransitionRotate>(go);
        wiggle.from = -10;
        wiggle.to = 10;
        wiggle.type = TweenType.PingPong;
        wiggle.runOnStart = true;
        wiggle.enabled = false;
        Build.Add<TransitionRotate>(go).to = -90;
        var pour = Build.Add<TransitionMove>(go);
        pour.from = new Vector2(x, -300);
        pour.to = new Vector2(300, 100);
        var detergent = Build.Add<Detergent>(go);
        detergent.enabled = false;
        detergent.itemToCOllideWith = drawer;
        return go;
    }
}
