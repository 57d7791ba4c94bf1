using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the scene and its prefabs would hold in Unity: objects, names, components, placeholder art
/// and clips. Builders name what the code looks up; Fill gives every other unset field a
/// placeholder named after the field.
/// </summary>
public static class Build
{
    /// <summary>A screen prefab whose root is named after its class.</summary>
    public static T Screen<T>() where T : Component
    {
        return Add<T>(Engine.Prefab(typeof(T).Name));
    }

    public static GameObject Child(Component parent, string name, params Type[] components)
    {
        return Child(parent.gameObject, name, components);
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        foreach (Type type in components)
            Add(go, type);
        return go;
    }

    /// <summary>A child that starts hidden.</summary>
    public static GameObject Hidden(Component parent, string name, params Type[] components)
    {
        GameObject go = Child(parent, name, components);
        go.SetActive(false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return (T)Add(go, typeof(T));
    }

    /// <summary>Tweens that the code plays wait for it and stay for the next play.</summary>
    public static Component Add(GameObject go, Type type)
    {
        if (type == typeof(UITextTypeWriter))
            go.AddComponent<Text>();
        Component c = go.AddComponent(type);
        if (c is BaseTween)
        {
            type.GetField("runOnStart").SetValue(c, false);
            type.GetField("oneTime").SetValue(c, false);
        }
        if (c is UITextTypeWriter)
            ((UITextTypeWriter)c).speed = 0.05f;
        return c;
    }

    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    public static Sprite[] Sprites(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Sprite(name + i)).ToArray();
    }

    /// <summary>count children named name0, name1, … with the given components.</summary>
    public static GameObject[] Children(Component parent, string name, int count, params Type[] components)
    {
        return Enumerable.Range(0, count).Select(i => Child(parent, name + i, components)).ToArray();
    }

    /// <summary>
    /// The in-level menu: home, restart and the sound button, which starts showing sound on.
    /// </summary>
    public static void InLevelMenu(Component screen)
    {
        Type type = screen.GetType();
        Sprite on = Sprite("soundOn");
        var sound = Add<Image>(Hidden(screen, "soundBtn", typeof(TransitionMove)));
        sound.sprite = on;
        GameObject[] items = { Hidden(screen, "homeBtn", typeof(TransitionMove)), Hidden(screen, "restartBtn", typeof(TransitionMove)), sound.gameObject };
        for (int i = 0; i < items.Length; i++)
            items[i].GetComponent<TransitionMove>().to = new Vector2(0, -100 * (i + 1));
        type.GetField("menuButtonItems").SetValue(screen, items);
        type.GetField("soundBtn").SetValue(screen, sound);
        type.GetField("soundOn").SetValue(screen, on);
    }

    /// <summary>Gives the game's components in the tree placeholders for their unset fields.</summary>
    public static T Fill<T>(T root) where T : Component
    {
        foreach (Component c in Tree(root.gameObject).SelectMany(g => g.GetComponents<Component>()).ToList())
        {
            if (c.GetType().Assembly == typeof(BaseMenu).Assembly)
                FillFields(c);
        }
        return root;
    }

    static System.Collections.Generic.IEnumerable<GameObject> Tree(GameObject go)
    {
        yield return go;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            foreach (GameObject g in Tree(go.transform.GetChild(i).gameObject))
                yield return g;
        }
    }

    static void FillFields(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            object value = f.GetValue(c);
            Type type = f.FieldType;
            if (value != null && !(value is UnityEngine.Object o && !o))
                continue;
            if (type == typeof(string))
                f.SetValue(c, f.Name + " line");
            else if (type.IsArray)
                f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
            else if (type == typeof(UnityEvent))
                f.SetValue(c, new UnityEvent());
            else if (type == typeof(GameObject))
                f.SetValue(c, Child(c, f.Name));
            else if (typeof(Transform).IsAssignableFrom(type))
                f.SetValue(c, Child(c, f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(type))
            {
                Component placeholder = Add(Child(c, f.Name), type);
                f.SetValue(c, placeholder);
                if (type.Assembly == typeof(BaseMenu).Assembly)
                    FillFields(placeholder);
            }
            else if (type == typeof(Sprite))
                f.SetValue(c, Sprite(f.Name));
            else if (type == typeof(AudioClip))
                f.SetValue(c, new AudioClip { name = f.Name });
        }
    }
}
