// Stand-in for Unity's Input System (UnityEngine.InputSystem), not the real package: actions read
// a stand-in device that the host holds values on, or presses buttons of, by action name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();
        public string name;
        public event Action<CallbackContext> performed;

        public InputAction(string name)
        {
            this.name = name;
        }

        public void Enable()
        {
            Disable();
            enabledActions.Add(this);
        }
        public void Disable() => enabledActions.Remove(this);

        /// <summary>What the device holds for this action's name; default while disabled.</summary>
        public TValue ReadValue<TValue>() where TValue : struct => enabledActions.Contains(this) && Device.held.TryGetValue(name, out var value) ? (TValue)value : default;

        internal void Perform() => performed?.Invoke(new CallbackContext());

        public struct CallbackContext
        {
        }
    }

    /// <summary>The stand-in device, for the host: holds a value or presses a button by action name.</summary>
    public static class Device
    {
        internal static readonly Dictionary<string, object> held = new Dictionary<string, object>();

        public static void Hold(string action, object value) => held[action] = value;

        public static void Press(string action)
        {
            foreach (var a in InputAction.enabledActions.Where(a => a.name == action).ToArray())
            {
                a.Perform();
            }
        }
    }
}
