/*
 * Shows recent log messages on screen. While a component is enabled it is subscribed to Unity's
 * log event. Each message goes into a static queue capped at 18 entries, and the queue is rebuilt
 * into one string that OnGUI draws. The queue, the string and _instance are static, so every
 * instance shares them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace com.dravevik.general.utils {
	public class DebugOnScreenText : MonoBehaviour {
	    static Queue<string> myLogQueue = new Queue<string>();
	    private static DebugOnScreenText _instance;
	    static string myLog;
	 
	    void Start() {
	        _instance = this;
	        Debug.Log("Log1");
	        Debug.Log("Log2");
	        Debug.Log("Log3");
	        Debug.Log("Log4");
	    }
	 
	    void OnEnable() {
	        Application.logMessageReceived += HandleLog;
	    }
         
	    void OnDisable() {
	        Application.logMessageReceived -= HandleLog;
	    }

	    public static void Log(string text) {
	    	// Only forwards once a component has started and taken _instance.
	    	if(_instance != null) _instance.HandleLog(text, "", LogType.Log);
	    }
	 
	    void HandleLog(string logString, string stackTrace, LogType type)
	    {
	        myLog = logString;
	        // Each entry begins with a newline, so each message starts a new line of the label.
	        string newString = "\n [" + type + "] : " + myLog;
	        myLogQueue.Enqueue(newString);
	        // An exception also queues its stack trace as a separate entry, so it uses two of the
	        // 18 slots.
	        if (type == LogType.Exception)
	        {
	            newString = "\n" + stackTrace;
	            myLogQueue.Enqueue(newString);
	        }
	        while(myLogQueue.Count > 18) myLogQueue.Dequeue();
	        // The whole string is rebuilt from the queue on every message.
	        myLog = string.Empty;
	        foreach (string mylog in myLogQueue)
	        {
	            myLog += mylog;
	        }
	    }
	 
	    void OnGUI()
	    {
	        GUILayout.Label(myLog);
	    }
	}
}
