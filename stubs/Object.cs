// A plain stand-in for the Unity engine: objects, components and transforms, with Unity's rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

    public static GameObject Instantiate(GameObject original) => Engine.Clone(original);

    // Takes effect at the end of the frame.
    public static void Destroy(GameObject obj)
    {
        // Only a GameObject can be destroyed here; Unity's Destroy also takes a component or other
        // Object.
        if (obj) Engine.destroying.Add(obj);
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool asset;

    public Transform transform { get; }
    public bool activeSelf { get; internal set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !asset);

    // Of the components, only a RectTransform is taken: it stands in for the Transform.
    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
        transform.gameObject = this;
        this.components.Add(transform);
        Engine.roots.Add(transform);
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
        Engine.Wake(this);
    }

    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        Engine.Wake(this);
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

    // The object first, then its active children, depth first.
    public T GetComponentInChildren<T>() where T : class =>
        GetComponent<T>() ?? transform.children.Where(child => child.gameObject.activeSelf)
            .Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
}

public class Component : Object
{
    internal bool awoken, started;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
}

public class Behaviour : Component
{
    /// <summary>
    /// A plain field in this stub; in Unity, enabled is a property whose change sends OnEnable or
    /// OnDisable.
    /// </summary>
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }

public class ScriptableObject : Object { }

public class Sprite : Object { }

// Positions are world positions: a child does not move with its parent.
public class Transform : Component, IEnumerable
{
    internal readonly List<Transform> children = new();

    public Vector3 position;
    public Quaternion rotation;
    public Transform parent { get; private set; }
    public int childCount => children.Count;
    public Vector3 localPosition { get => position; set => position = value; }

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform newParent, bool worldPositionStays)
    {
        (parent?.children ?? Engine.roots).Remove(this);
        (newParent?.children ?? Engine.roots).Add(this);
        parent = newParent;
        Engine.Wake(gameObject);
    }

    public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }

    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
}

public class RectTransform : Transform { }

public class Camera : Behaviour
{
    /// <summary>
    /// Unity returns the first enabled camera tagged MainCamera; this stub takes the first camera
    /// on an active object, with no tag and no check of enabled.
    /// </summary>
    public static Camera main => Engine.Active(Engine.roots).Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera);

    // The camera looks straight down: a screen point is ten pixels a unit from the screen's middle.
    public Ray ScreenPointToRay(Vector3 position) => new(transform.position +
        new Vector3((position.x - Screen.currentResolution.width / 2f) / 10f, 0, (position.y - Screen.currentResolution.height / 2f) / 10f),
        new Vector3(0, -1, 0));
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public class HideInInspectorAttribute : Attribute { }
