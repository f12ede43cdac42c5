using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParameterGetter : UnitySingleton<ParameterGetter>
{
  public static bool ready { get; private set; }
  private static Dictionary<string,string> _parameters = new Dictionary<string,string>();
  private static Dictionary<string, string> parameters {
    get {
      // Warns only once. The editor is skipped because no hosting page ever replies there.
      if(!ready && !notReadyReported && !Application.isEditor) {
        Debug.LogWarning("Not ready!");
        notReadyReported = true;
      }
      return _parameters;
    }
  }
  private static bool notReadyReported = false;

  protected override void Awake () {
    base.Awake();

    // Ask JS to send variables.
    ObtainParameters(gameObject.name);
  }

  static Dictionary<string, string> _urlParameters = null;
  private static Dictionary<string, string> urlParameters {
    get {
      if(_urlParameters == null) {
        _urlParameters = GetParametersFromURL();
      }

      return _urlParameters;
    }
  }

  public static Coroutine WaitForParameters() {
    return Instance.StartCoroutine(Instance._WaitForParameters());
  }

  IEnumerator _WaitForParameters() { 
    var waitTimer = new Timer(2f,true);
    // Ends when parameters arrive or the timer stops it. Either way the caller resumes, so callers
    // should check ready afterwards.
    while(!ready && waitTimer) {
      yield return null;
    }

    if(!ready) {
      Debug.LogError("Unable to retrieve parameters - wait time expired.");
    }
  }

  public static string GetParameter(string s) {
    return GetParameter(s, string.Empty);
	}
	
	public static string GetParameter(string s, string defaultValue)
	{
    // Sometimes we have to grab from url (if we failed to get params from JS)
    // Whether we allow it or not, we should attempt it if necessary.

    string result;

    // Prefer to return URL parameters BEFORE ready (to attempt to avoid misfire)
    if(!ready && urlParameters.TryGetValue(s, out result)) {
      return result;
    }

    // The standard case (preferred)
    if(parameters.TryGetValue(s, out result)) {
      return result;
    }

    // Prefer to return URL parameters AFTER ready (to intentionally override the reading process)
    if(ready && urlParameters.TryGetValue(s, out result)) {
      return result;
    }

    return defaultValue;
	}
	
	// Ask the JS to send our variables.
	// We don't callback because it seems to mess with coroutines for some reason.
	static void ObtainParameters(string myName)
	{
        // The page gets this object's name and the method name so it can reply by sending the
        // query string to ReceiveParameters.
        Application.ExternalCall("sendInitVariables", myName, "ReceiveParameters");
	}



  private static string url { 
    get { return Application.absoluteURL; }
  }

  private static Dictionary<string,string> GetParametersFromURL() {
    const char STARTER = '?';
    const char SEPARATOR = '&';
    const char ASSIGNER = '=';

    Debug.Log("attempting to parse params " + url);

    // Result dictionary
    var ret = new Dictionary<string, string>();

    // Only the text between the first and second '?' is read as the query.
    var beginningElements = url.Split(STARTER);
    if(beginningElements.Length < 2)
      return ret;

    // go to params
    var paramsAsString = beginningElements[1];

    foreach(var parameter in paramsAsString.Split(SEPARATOR)) {
      // A pair whose value holds '=' splits into more than two parts and is dropped.
      var split = parameter.Split(ASSIGNER);
      
      // If we don't know what to do with it, discard it.
      if(split.Length == 2) {
        Debug.Log("found url parameter: " + split[0] + " -> " + split[1]);

        string key = split[0].Trim();
        string val = split[1].Trim();

        // A key repeated in the address keeps its last value.
        ret[key] = val;
      }
    }

    return ret;
  }

  public void ReceiveParameters(string query) {
    // Split before unescaping, so an encoded '&' or '=' stays in its key or value.
    var split = query.Split('&');

    foreach(var parameter in split) {
      var keyVal = parameter.Split('=');
      
      // If we don't know what to do with it, discard it.
      if(keyVal.Length == 2) {
        var key = WWW.UnEscapeURL(keyVal[0]).Trim();
        var val = WWW.UnEscapeURL(keyVal[1]).Trim();

        // A repeated key, also from a second reply, keeps its last value.
        _parameters[key] = val;
        Debug.Log(string.Format("[ParameterGetter] Received '{0}': '{1}'", key, val), this);
      }
    }

    // Done reading
    
    ready = true;
    Debug.Log("[PG] - Parameters received!");
  }
}
