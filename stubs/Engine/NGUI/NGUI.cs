// Stand-in for NGUI, the game's interface library: widgets that hold their text, sprite and colour,
// tweeners that move their factor over time (on unscaled time, so they run while the game is paused),
// buttons that call their onClick when pressed, the character carousel's scroll view, centring and spring.
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public float factor;
    float direction;
    float waited;

    public void Play()
    {
        PlayForward();
    }

    public void PlayForward()
    {
        Begin(1f);
    }

    public void PlayReverse()
    {
        Begin(-1f);
    }

    void Begin(float newDirection)
    {
        direction = newDirection;
        waited = 0f;
        enabled = true;
        if (duration <= 0f && delay <= 0f) Sample(newDirection > 0f ? 1f : 0f);
    }

    void Update()
    {
        if (direction == 0f) return;
        float dt = Host.unscaledDeltaTime;
        if (waited < delay)
        {
            waited += dt;
            return;
        }
        float next = duration > 0f ? factor + direction * dt / duration : (direction > 0f ? 1f : 0f);
        Sample(next < 0f ? 0f : (next > 1f ? 1f : next));
    }

    void Sample(float value)
    {
        factor = value;
        if (factor <= 0f || factor >= 1f) direction = 0f;
        OnUpdate(factor);
    }

    protected virtual void OnUpdate(float value)
    {
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float value)
    {
        transform.localPosition = Vector3.Lerp(from, to, value);
    }
}

public class UIWidget : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public NGUIText.Alignment alignment;
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public Color color = new Color(1f, 1f, 1f);
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture2D mainTexture;
}

public class UIProgressBar : UIWidget
{
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>The sprite that the button shows: the spriteName of the UISprite on its own object.</summary>
    public string normalSprite
    {
        get { return GetComponent<UISprite>().spriteName; }
        set { GetComponent<UISprite>().spriteName = value; }
    }

    // A press, as the interface camera sends it to the object under the finger
    void OnClick()
    {
        // Calls every callback even while the button is disabled, whereas NGUI's UIButton runs
        // onClick only while it is enabled.
        foreach (EventDelegate callback in onClick) callback.Execute();
    }
}

public class EventDelegate
{
    readonly MonoBehaviour target;
    readonly string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        // SendMessage reaches every behaviour on the target's object that has a method of this
        // name, whereas NGUI's EventDelegate calls the method on the target component alone.
        target.gameObject.SendMessage(methodName);
    }
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    /// <summary>A drag of the panel by delta, as a finger moves it: started, moved, centred, finished.</summary>
    public void Drag(Vector3 delta)
    {
        // Start, move, recentring and finish all happen in this one call, whereas in NGUI the drag
        // spans the touch and onDragFinished comes on release.
        if (onDragStarted != null) onDragStarted();
        transform.localPosition = transform.localPosition + delta;
        foreach (UICenterOnChild center in GetComponentsInChildren<UICenterOnChild>()) center.Recenter();
        if (onDragFinished != null) onDragFinished();
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject;

    /// <summary>Springs the scroll view's panel to the child nearest the centre.</summary>
    public void Recenter()
    {
        Transform panel = NGUITools.FindInParents<UIScrollView>(transform).transform;
        Transform nearest = null;
        float best = float.MaxValue;
        // Inactive children count as candidates here, and only x is measured, whereas NGUI's
        // UICenterOnChild skips inactive children.
        foreach (Transform child in transform)
        {
            float x = panel.localPosition.x + transform.localPosition.x + child.localPosition.x;
            if (System.Math.Abs(x) < best) { best = System.Math.Abs(x); nearest = child; }
        }
        if (nearest == null) return;
        centeredObject = nearest.gameObject;
        Vector3 target = new Vector3(-(transform.localPosition.x + nearest.localPosition.x), panel.localPosition.y, panel.localPosition.z);
        SpringPanel.Begin(panel.gameObject, target, 8f);
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>();
        if (spring == null) spring = go.AddComponent<SpringPanel>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    void Update()
    {
        float t = 1f - (float)System.Math.Exp(-strength * Host.unscaledDeltaTime);
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, t);
        if (Vector3.Distance(transform.localPosition, target) < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

public static class NGUITools
{
    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }
}
