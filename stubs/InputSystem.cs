// Stand-in for Unity's Input System, with a device's part.
using System.Text.Json.Nodes;

namespace UnityEngine.InputSystem;

/// <summary>Holds the project-wide actions.</summary>
public static class InputSystem
{
    public static InputActionAsset actions = InputActionAsset.Load();
}

/// <summary>An actions asset.</summary>
public class InputActionAsset(List<InputAction> actions)
{
    public static InputActionAsset Load() => new(JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "InputSystem_Actions.inputactions")))["maps"]
        .AsArray().SelectMany(map => map["actions"].AsArray()).Select(action => new InputAction((string)action["name"])).ToList());

    public InputAction FindAction(string name) => actions.Find(a => a.name == name);
}

/// <summary>An action; project-wide ones start enabled.</summary>
public class InputAction(string name)
{
    public readonly string name = name;
    object value;
    bool enabled = true;

    public event Action<CallbackContext> performed;

    public void Enable() => enabled = true;

    public void Disable() => enabled = false;

    public T ReadValue<T>() where T : struct => value is T held ? held : default;

    /// <summary>The device's part: holds a value.</summary>
    public void Hold(object held) => value = held;

    /// <summary>The device's part: a press.</summary>
    public void Press()
    {
        if (enabled) performed?.Invoke(new CallbackContext { performed = true });
    }

    /// <summary>What a callback is told.</summary>
    public struct CallbackContext
    {
        public bool performed;
    }
}
