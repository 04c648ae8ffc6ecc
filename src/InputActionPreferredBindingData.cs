/*
 * Per-device table of preferred binding types for named actions, edited as an asset. Each device
 * group lists action pairs whose entry holds a binding type and a composite flag.
 * GetPreferredBindingEntry takes the first group for the device, then the first pair with that
 * exact action name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class PreferredBindingEntry
{
    [SerializeField]
    public PreferredBindingType _bindingType;
    [SerializeField] 
    public bool _isComposite;

    public PreferredBindingType BindingType => _bindingType;
    public bool IsComposite => _isComposite;

    public bool IsBindingTypeCompositable()
    {
        // Only the two axis types count, whatever the stored composite flag says.
        return _bindingType == PreferredBindingType.Axis2D || _bindingType == PreferredBindingType.Axis1D;
    }
}

[CreateAssetMenu(fileName = "InputActionPreferredBindingData.asset", menuName = "Input/Input Action Preferred Binding Data")]
public class InputActionPreferredBindingData : ScriptableObject
{
    [System.Serializable]
    public class DeviceClassActionBindingPairs
    {
        public GameInput.InputDeviceClass deviceClass;
        public List<ActionPreferredBindingPair> actionPreferredBindingPairs;
    }

    [System.Serializable]
    public class ActionPreferredBindingPair
    {
        public string actionName;
        public PreferredBindingEntry bindingEntry;
    }

    [SerializeField]
    public List<DeviceClassActionBindingPairs> _bindingData;

    public PreferredBindingEntry GetPreferredBindingEntry(GameInput.InputDeviceClass deviceClass, string actionName)
    {
        if (_bindingData.Exists(pair => pair.deviceClass == deviceClass))
        {
            // Returns null when the device's list lacks the action. The check above keeps a
            // missing device group from being dereferenced.
            return _bindingData.Find(pair => pair.deviceClass == deviceClass).actionPreferredBindingPairs.Find(bindingPair => bindingPair.actionName == actionName)?.bindingEntry;
        }
        return null;
    }
    
    public void OnValidate()
    {
    }
}
