using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the scene files would hold, made in code: objects at positions, UI parts, and blank
/// placeholder art and sound.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent.transform);
        o.transform.localPosition = new Vector3(x, y);
        o.SetActive(active);
        return o;
    }

    public static T Add<T>(GameObject o) where T : Component, new() => o.AddComponent<T>();

    /// <summary>An object with an Image showing a blank sprite of the same name.</summary>
    public static Image Img(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        Image image = Add<Image>(Obj(name, parent, x, y, active));
        image.sprite = Art(name);
        return image;
    }

    public static Text Label(string name, GameObject parent, string text = "", float x = 0, float y = 0, bool active = true)
    {
        Text label = Add<Text>(Obj(name, parent, x, y, active));
        label.text = text;
        return label;
    }

    public static Button Btn(string name, GameObject parent, UnityAction onClick, float x = 0, float y = 0, bool active = true)
    {
        Button button = Add<Button>(Img(name, parent, x, y, active).gameObject);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A drag item or drop target: an Image with an enabled box collider.</summary>
    public static GameObject Solid(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject o = Img(name, parent, x, y, active).gameObject;
        Add<BoxCollider2D>(o);
        return o;
    }

    public static Sprite Art(string name) => new Sprite(name);

    public static Sprite[] Arts(params string[] names) => System.Array.ConvertAll(names, Art);

    public static AudioClip Clip(string name) => new AudioClip(name);

    public static AudioClip[] Clips(string name) => new[] { Clip(name) };

    public static Camera MainCamera() => Add<Camera>(Obj("Main Camera"));
}
