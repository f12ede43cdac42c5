/*
 * Gives a script callback a uniquely named, persistent GameObject grouped under one shared parent;
 * when OnJSResponse is sent the message, the stored action runs once and the object destroys
 * itself.
 */
using System;
using UnityEngine;

public sealed class JSReceiver : MonoBehaviour {
  public const string RESPONSE_FUNCTION_NAME = "OnJSResponse";

  public int id { get; private set; }
  public event Action<string> onResponse = s => { };

  static Transform _groupingTransform;
  public static Transform groupingTransform {
    get {
      if(_groupingTransform == null) {
        var go = new GameObject("JavaScript Receivers");
        _groupingTransform = go.transform;
        DontDestroyOnLoad(go);
      }

      return _groupingTransform;
    }
  }

  /// <summary>
  /// Pre-incremented, so ids run 0, 1, 2 and are never reused.
  /// </summary>
  static int lastId = -1;
  public static JSReceiver Create(Action<string> action) {
    var id = ++lastId;

    var obj = new GameObject();
    obj.name = string.Format("JSReceiver_{0}", id);
    obj.transform.parent = groupingTransform;
    DontDestroyOnLoad(obj);

    var comp = obj.AddComponent<JSReceiver>();

    comp.id = id;
    comp.onResponse += action;

    return comp;
  }

  public void OnJSResponse(string message) {
    if(onResponse != null) {
      onResponse(message);
    }
    Destroy();
  }
  
  public void Destroy() {
    // Cleared first so a message arriving before Unity removes the object at frame end skips the
    // action.
    onResponse = null;
    Destroy(gameObject);
  }

  private void OnDestroy() {
    onResponse = null;
  }
}
