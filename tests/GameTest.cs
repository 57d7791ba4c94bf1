using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The engine stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does and plays commands; Play returns what the game printed.
/// </summary>
public abstract class GameTest
{
    readonly Player player = new Player();
    readonly StringWriter output = new StringWriter();
    int read;

    protected GameTest()
    {
        Console.SetOut(output);
        player.Start();
    }

    protected string Play(string script)
    {
        foreach (string line in script.Split('\n'))
            player.Run(line);
        string text = output.ToString().Substring(read);
        read = output.ToString().Length;
        return text;
    }

    protected static GameManager Game => GameManager.Instance;

    protected static GameObject Find(string name) => Player.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>Whether an active object has that name.</summary>
    protected static bool Shown(string name)
    {
        try
        {
            return Find(name) != null;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    /// <summary>Skips the story to the map.</summary>
    protected void ToMap()
    {
        Play("click StoryLineScreen SkipBtnCallBack\nclick StoryLineScreen SkipBtnCallBack\nclick StoryLineScreen SkipBtnCallBack");
    }

    /// <summary>Finishes level 1 as its cupcake scene does: level 2 unlocked, on the map.</summary>
    protected void CompleteLevel1()
    {
        Play("wait 0.02");
        MenuManager.Instance.PushMenu(GameManager.GameState.CupcakeScene);
        Play("wait 0.02\nclick CakeBakeDecoration LevelCompleteBtnCallBack");
    }

    /// <summary>Delivers a purchase, as only a test may: the billing stand-in answers unpaid.</summary>
    protected static void Deliver(string sku)
    {
        InAppPurchases.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(sku, ProductType.NonConsumable))));
    }

    /// <summary>Opens a level from the map, with every level bought.</summary>
    protected void ToLevel(int level)
    {
        Deliver(InAppPurchases.SKU_PURCHASE_ALL_LEVELS);
        ToMap();
        Play("click MapScreen Level" + level + "BtnCallBack\nwait 5");
    }
}
