using UnityEngine;
using System;
using System.Reflection;

// What Unity's scene files would hold, written in code: objects, tags, components and their inspector settings.
public static class SceneBuilder {
	
	public static GameObject Obj(string name, Transform parent, string tag = "Untagged", bool active = true) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}
	
	public static GameObject Obj(string name, Transform parent, Vector3 localPosition) {
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}
	
	public static T Add<T>(string name, Transform parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}
	
	public static UILabel Label(string name, Transform parent, string text, bool enabled = true) {
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		label.enabled = enabled;
		return label;
	}
	
	public static UISprite Sprite(string name, Transform parent, string spriteName = "", bool enabled = true) {
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		sprite.enabled = enabled;
		return sprite;
	}
	
	// A button that calls the target's method when pressed, with the label that it shows and the sprite, if any, that the code switches
	public static UIButton Button(string name, Transform parent, string text, MonoBehaviour target, string method, string spriteName = null) {
		UIButton button = Add<UIButton>(name, parent);
		button.onClick.Add(new EventDelegate(target, method));
		if(spriteName != null) {
			button.gameObject.AddComponent<UISprite>().spriteName = spriteName;
		}
		Label("Label", button.transform, text);
		return button;
	}
	
	// A group of widgets that slides in from off screen when its tweener plays forward
	public static TweenPosition Group(string name, Transform parent, float duration = 0.5f) {
		TweenPosition tween = Add<TweenPosition>(name, parent);
		tween.from = new Vector3(0f, -2000f, 0f);
		tween.to = Vector3.zero;
		tween.duration = duration;
		tween.enabled = false;
		tween.transform.localPosition = tween.from;
		return tween;
	}
	
	public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool isTrigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = isTrigger;
		return box;
	}
	
	public static SphereCollider Sphere(GameObject go, Vector3 center, float radius) {
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.center = center;
		sphere.radius = radius;
		sphere.isTrigger = true;
		return sphere;
	}
	
	// Every public field that is still empty gets a blank object, widget or asset of its type
	public static void Fill(Component component) {
		foreach(FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			Type type = field.FieldType;
			if(field.GetValue(component) != null || field.DeclaringType.Assembly == typeof(GameObject).Assembly) {
				continue;
			}
			if(type == typeof(Transform)) {
				field.SetValue(component, Obj(field.Name, component.transform).transform);
			} else if(type == typeof(GameObject)) {
				field.SetValue(component, Obj(field.Name, component.transform));
			} else if(typeof(Component).IsAssignableFrom(type)) {
				GameObject go = Obj(field.Name, component.transform);
				Component blank = go.AddComponent(type);
				if(blank is UITweener) {
					((UITweener)blank).enabled = false;
				}
				field.SetValue(component, blank);
			} else if(type.IsClass && !type.IsArray && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null) {
				object blank = Activator.CreateInstance(type);
				if(blank is UnityEngine.Object) {
					((UnityEngine.Object)blank).name = field.Name;
				}
				field.SetValue(component, blank);
			}
		}
	}
}
