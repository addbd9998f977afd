// Stand-in for PlayMaker's PlayMakerGlobals asset (the global variables), written for this project's scripts.
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>The one set of global variables; FsmVariables.GlobalVariables is Instance.Variables.</summary>
public class PlayMakerGlobals : ScriptableObject
{
    private static PlayMakerGlobals _instance;

    private readonly FsmVariables _variables = new FsmVariables();

    static PlayMakerGlobals()
    {
        StandInEngine.Cleared += ResetGlobals;
    }

    public static PlayMakerGlobals Instance
    {
        get
        {
            if ((object)_instance == null)
            {
                _instance = new PlayMakerGlobals();
            }
            return _instance;
        }
    }

    public FsmVariables Variables
    {
        get { return _variables; }
    }

    // stand-in only: PlayMaker loads the globals from its asset. Drops them; the next use of
    // Instance starts from an empty set (also done on StandInEngine.Cleared).
    public static void ResetGlobals()
    {
        _instance = null;
    }
}
