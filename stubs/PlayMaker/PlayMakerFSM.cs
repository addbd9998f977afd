// Stand-in for PlayMaker's PlayMakerFSM component (runs one Fsm on a GameObject), written for this project's scripts.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Runs its Fsm: OnPreprocess of the actions on Awake, the start state entered on Start; with
/// RestartOnEnable (the default) disabling stops it and enabling again re-enters the start state,
/// otherwise it pauses and resumes. Each frame the active state's unfinished actions get OnUpdate,
/// OnLateUpdate (when HandleLateUpdate) and OnGUI (when HandleOnGUI).
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
    private static readonly List<PlayMakerFSM> _fsmList = new List<PlayMakerFSM>();

    private readonly Fsm _fsm = new Fsm();
    private bool _started;

    static PlayMakerFSM()
    {
        StandInEngine.Cleared += _fsmList.Clear;
    }

    public PlayMakerFSM()
    {
        _fsm.Owner = this;
    }

    /// <summary>The enabled FSMs.</summary>
    public static List<PlayMakerFSM> FsmList
    {
        get { return _fsmList; }
    }

    public Fsm Fsm
    {
        get { return _fsm; }
    }

    public void SendEvent(string eventName)
    {
        _fsm.Event(eventName);
    }

    private void Awake()
    {
        _fsm.Preprocess();
    }

    private void OnEnable()
    {
        if (!_fsmList.Contains(this))
        {
            _fsmList.Add(this);
        }
        if (_started && _fsm.RestartOnEnable)
        {
            _fsm.Start();
        }
    }

    private void Start()
    {
        _started = true;
        _fsm.Start();
    }

    private void Update()
    {
        _fsm.Update();
    }

    private void LateUpdate()
    {
        if (_fsm.HandleLateUpdate)
        {
            _fsm.LateUpdate();
        }
    }

    private void OnGUI()
    {
        if (_fsm.HandleOnGUI)
        {
            _fsm.OnGUI();
        }
    }

    private void OnDisable()
    {
        _fsmList.Remove(this);
        if (_started && _fsm.RestartOnEnable)
        {
            _fsm.Stop();
        }
    }

    private void OnDestroy()
    {
        _fsmList.Remove(this);
    }
}
