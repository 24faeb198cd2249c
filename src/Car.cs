/*
 * Controls a Unity car model's paint colour, day/night lighting, and door and trunk animations
 * through Animator triggers. AnimateDoors and AnimateTrunk fire "Open" or "Close" triggers.
 * Restart reactivates the car, clears every pending "Open"/"Close" trigger, and then fires
 * "Opened" or "Closed" instead. The two rear-door animators are optional: the door methods touch
 * them only when both are assigned. The front doors, trunk, paint material and colour array are
 * used without checks. Colors and ColorNames expose the serialized arrays so callers can choose an
 * index for SetColor.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Car : MonoBehaviour {

    [SerializeField] private Material _carPaintMaterial;
    /// <summary>
    /// SetColor indexes into this array. _colorNames is exposed alongside it, but nothing here
    /// checks that the two arrays have the same length.
    /// </summary>
    [SerializeField] private Color[] _colors;
    [SerializeField] private Material[] _carLights;
    [SerializeField] private Animator _animDoorR;
    [SerializeField] private Animator _animDoorL;
    [SerializeField] private Animator _animTrunk;
    [SerializeField] private Animator _animDoorRBack;
    [SerializeField] private Animator _animDoorLBack;

    [SerializeField] private GameObject _lights;

    [SerializeField] private String[] _colorNames;

    private bool doorsClosed = true;
    private bool trunkClosed = true;

    private void Start()
    {
        SetDayLight(true);
    }

    public Color[] Colors
    {
        get
        {
            return _colors;
        }
    }

    public String[] ColorNames
    {
        get
        {
            return _colorNames;
        }
    }

    /// <summary>
    /// color must be between 0 and _colors.Length - 1; with 4 colours, SetColor(4) throws
    /// IndexOutOfRangeException and leaves the paint unchanged. The referenced material is changed
    /// directly, so every renderer sharing it changes colour.
    /// </summary>
    public void SetColor(int color)
    {
        _carPaintMaterial.color = _colors[color];
    }


    public void SetDayLight(bool day)
    {
        // At night each light material has the "_EMISSION" shader keyword enabled, and by day it
        // is disabled. The optional _lights object is toggled the opposite way to day.
        foreach (Material m in _carLights)
        {
            if (!day)
                m.EnableKeyword("_EMISSION");
            else
                m.DisableKeyword("_EMISSION");
        }

        if (_lights != null)
            _lights.SetActive(!day);
    }

    public void AnimateDoors(Boolean open)
    {
        if (open)
            OpenDoors();
        else
            CloseDoors();

        doorsClosed = !open;
    }

    public void AnimateTrunk(Boolean open)
    {
        if (open)
            OpenTrunk();
        else
            CloseTrunk();

        trunkClosed = !open;
    }

    /// <summary>
    /// Order matters: the object is activated before any trigger work. Pending "Open"/"Close"
    /// triggers are then cleared so a queued animated transition does not also fire. Finally the
    /// "Opened"/"Closed" triggers set the requested door and trunk states.
    /// </summary>
    public void Restart(bool day, int currentColor, Boolean doorsOpened, Boolean trunkOpened)
    {
        SetDayLight(day);
        SetColor(currentColor);

        gameObject.SetActive(true);
        
        ResetAnimatorTriggers();
        AnimateDoorsDirectly(doorsOpened);
        AnimateTrunkDirectly(trunkOpened);
    }

    private void ResetAnimatorTriggers()
    {
        _animDoorR.ResetTrigger("Open");
        _animDoorR.ResetTrigger("Close");
        _animDoorL.ResetTrigger("Open");
        _animDoorL.ResetTrigger("Close");

        // Rear animators are handled only when both exist. Unity's object truth test is used here,
        // which also treats destroyed objects as missing.
        if (_animDoorLBack && _animDoorRBack)
        {
            _animDoorRBack.ResetTrigger("Open");
            _animDoorRBack.ResetTrigger("Close");
            _animDoorLBack.ResetTrigger("Open");
            _animDoorLBack.ResetTrigger("Close");
        }

        _animTrunk.ResetTrigger("Open");
        _animTrunk.ResetTrigger("Close");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OpenDoors()
    {
        _animDoorR.SetTrigger("Open");
        _animDoorL.SetTrigger("Open");
        // Clearing "Opened"/"Closed" after setting "Open" keeps a leftover state trigger from an
        // earlier Restart from firing alongside the animated opening.
        _animDoorR.ResetTrigger("Opened");
        _animDoorR.ResetTrigger("Closed");
        _animDoorL.ResetTrigger("Opened");
        _animDoorL.ResetTrigger("Closed");

        if (_animDoorLBack != null && _animDoorRBack != null)
        {
            _animDoorRBack.SetTrigger("Open");
            _animDoorLBack.SetTrigger("Open");
            _animDoorRBack.ResetTrigger("Opened");
            _animDoorRBack.ResetTrigger("Closed");
            _animDoorLBack.ResetTrigger("Opened");
            _animDoorLBack.ResetTrigger("Closed");
        }
    }

    private void CloseDoors()
    {
        _animDoorR.SetTrigger("Close");
        _animDoorL.SetTrigger("Close");
        _animDoorR.ResetTrigger("Opened");
        _animDoorR.ResetTrigger("Closed");
        _animDoorL.ResetTrigger("Opened");
        _animDoorL.ResetTrigger("Closed");

        if (_animDoorLBack != null && _animDoorRBack != null)
        {
            _animDoorRBack.SetTrigger("Close");
            _animDoorLBack.SetTrigger("Close");
            _animDoorRBack.ResetTrigger("Opened");
            _animDoorRBack.ResetTrigger("Closed");
            _animDoorLBack.ResetTrigger("Opened");
            _animDoorLBack.ResetTrigger("Closed");
        }
    }

    /// <summary>
    /// Sets only the "Opened" or "Closed" trigger; Restart calls it after the animated triggers
    /// have been reset.
    /// </summary>
    private void AnimateDoorsDirectly(Boolean opened)
    {
        if (opened)
        {
            _animDoorR.SetTrigger("Opened");
            _animDoorL.SetTrigger("Opened");

            if (_animDoorRBack != null && _animDoorLBack != null)
            {
                _animDoorRBack.SetTrigger("Opened");
                _animDoorLBack.SetTrigger("Opened");
            }  
        }
        else
        {
            _animDoorR.SetTrigger("Closed");
            _animDoorL.SetTrigger("Closed");

            if (_animDoorRBack != null && _animDoorLBack != null)
            {
                _animDoorRBack.SetTrigger("Closed");
                _animDoorLBack.SetTrigger("Closed");
            }   
        }
    }

    private void OpenTrunk()
    {
        _animTrunk.SetTrigger("Open");
        _animTrunk.ResetTrigger("Opened");
        _animTrunk.ResetTrigger("Closed");
    }

    private void CloseTrunk()
    {
        _animTrunk.SetTrigger("Close");
        _animTrunk.ResetTrigger("Opened");
        _animTrunk.ResetTrigger("Closed");
    }

    private void AnimateTrunkDirectly(Boolean opened)
    {
        if (opened)
            _animTrunk.SetTrigger("Opened");
        else
            _animTrunk.SetTrigger("Closed");
    }

}
