/*
 * Small builders for scene objects. Object creates a GameObject with an optional tag, parent and
 * active state, and the other builders start from it. With, At and Box are extension methods that
 * return something to chain on: At returns the object, With the added component after an optional
 * setup callback runs. Button, Text and Image create named children for UI. Prefab hands an object
 * to Engine.MakeAsset and returns it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small builders for the scenes: what Unity's scene files would hold.
/// </summary>
public static class Make
{
    public static GameObject Object(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // A null tag leaves the object's tag as it was created.
        if (tag != null)
        {
            go.tag = tag;
        }
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
            // A child starts at its parent's position, so buttons and sounds sit where their owner
            // does.
            go.transform.position = parent.transform.position;
        }
        // Set last, so an inactive panel is still parented and placed first.
        go.SetActive(active);
        return go;
    }

    public static GameObject At(this GameObject go, float x, float y)
    {
        // Only x and y change; z keeps its value.
        go.transform.position = new Vector3(x, y, go.transform.position.z);
        return go;
    }

    public static T With<T>(this GameObject go, System.Action<T> set = null) where T : Component
    {
        // The callback runs right after AddComponent, so its fields are set before the caller gets
        // the component.
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    public static Button Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        GameObject go = Object(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // With no actions the button has no listeners; several callers add one later, once the
        // component it calls exists.
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddListener(action);
        }
        return button;
    }

    public static Text Text(string name, GameObject parent, string text = "")
    {
        return Object(name, parent).With<Text>(t => t.text = text);
    }

    public static Image Image(string name, GameObject parent)
    {
        // The sprite is named after the object.
        return Object(name, parent).With<Image>(i => i.sprite = new Sprite(name));
    }

    public static BoxCollider2D Box(this GameObject go, float size)
    {
        // A square box, size by size.
        return go.With<BoxCollider2D>(b => b.size = new Vector2(size, size));
    }

    public static ParticleSystem Particles(string name, GameObject parent)
    {
        return Object(name, parent).With<ParticleSystem>();
    }

    public static Gift Gift(string asset, int amount)
    {
        return new Gift { gameAsset = asset, amount = amount, assetImage = new Sprite(asset) };
    }

    /// <summary>
    /// A prefab: kept out of the scene for Instantiate to copy.
    /// </summary>
    public static GameObject Prefab(GameObject go)
    {
        Engine.MakeAsset(go);
        return go;
    }
}
