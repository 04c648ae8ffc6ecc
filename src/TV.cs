/*
 * A TV in the city: on or off (going back to its previous state), possibly the screen of a
 * sidequest (with an ID the sidequest names), whose UI can be pushed forward to its next event.
 */
using UnityEngine;

public class TV : MonoBehaviour
{
    public enum State
    {
        Off,
        On,
    }

    public class TVUI
    {
        public int _eventIndex;

        public void PushForwardEvent() => _eventIndex++;
    }

    public string _id;
    public bool _isSideQuestTV;
    public bool _questActive;
    public State _state;
    public State _previousState;
    public TVUI UI = new TVUI();

    public string GetID() => _id;
    public bool IsInSideQuestTV() => _isSideQuestTV;
    public void EndQuest() => _questActive = false;

    public void SetState(State state)
    {
        _previousState = _state;
        _state = state;
    }

    public void RevertState() => _state = _previousState;
}
