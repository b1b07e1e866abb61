// Stand-in for Unity's Input System (UnityEngine.InputSystem): the project-wide actions read from
// InputSystem_Actions.inputactions, and a device's part that holds values and presses buttons.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Entry to the project-wide actions asset.
    /// </summary>
    public static class InputSystem
    {
        public static InputActionAsset actions = InputActionAsset.Load();
    }

    /// <summary>
    /// The actions of every map of the project's actions asset.
    /// </summary>
    public class InputActionAsset
    {
        readonly List<InputAction> list = new List<InputAction>();

        public static InputActionAsset Load()
        {
            InputActionAsset asset = new InputActionAsset();
            string path = Path.Combine(AppContext.BaseDirectory, "InputSystem_Actions.inputactions");
            using JsonDocument json = JsonDocument.Parse(File.ReadAllText(path));
            foreach (JsonElement map in json.RootElement.GetProperty("maps").EnumerateArray())
                foreach (JsonElement action in map.GetProperty("actions").EnumerateArray())
                    asset.list.Add(new InputAction(action.GetProperty("name").GetString()));
            return asset;
        }

        public InputAction FindAction(string name) => list.FirstOrDefault(a => a.name == name);
    }

    /// <summary>
    /// One action: the value its control holds, and performed calls while it is enabled
    /// (the project-wide actions start enabled).
    /// </summary>
    public class InputAction
    {
        public readonly string name;
        object value;
        bool enabled = true;

        public InputAction(string name)
        {
            this.name = name;
        }

        public event Action<CallbackContext> performed;

        public void Enable() => enabled = true;

        public void Disable() => enabled = false;

        public T ReadValue<T>() where T : struct => value is T held ? held : default;

        /// <summary>
        /// The device's part: holds a value on the action's control, as a stick or key held down.
        /// </summary>
        public void Hold(object held) => value = held;

        /// <summary>
        /// The device's part: presses the action's button.
        /// </summary>
        public void Press()
        {
            if (enabled) performed?.Invoke(new CallbackContext { performed = true });
        }

        /// <summary>
        /// What a callback is told of the action.
        /// </summary>
        public struct CallbackContext
        {
            public bool performed;
        }
    }
}
