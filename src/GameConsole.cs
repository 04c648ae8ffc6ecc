/*
 * The in-game debug console overlay; shown or hidden as a whole. The backquote key toggles it (Game
 * hides it while a level loads and shows it once the level is set up). While it shows, text typed on
 * the keyboard goes to its input line and Enter runs the line as one of GS's cheat commands, by name
 * (any case), its words after the name read as the command's arguments. The lines logged while it
 * shows, the command's own output among them, are listed above the input line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class GameConsole : MonoBehaviour
{
    public const int MAX_LOG_LINES = 8;
    public const string PROMPT = "> ";

    public bool visible;
    public string input = "";
    public List<string> lines = new List<string>();
    public TextMeshProUGUI logText;
    public TextMeshProUGUI inputText;

    void Awake() => SetVisible(visible);

    void OnEnable()
    {
        if (Keyboard.current != null) Keyboard.current.onTextInput += OnTextInput;
        Application.logMessageReceived += OnLogMessage;
    }

    void OnDisable()
    {
        if (Keyboard.current != null) Keyboard.current.onTextInput -= OnTextInput;
        Application.logMessageReceived -= OnLogMessage;
    }

    public void SetVisible(bool show)
    {
        visible = show;
        logText.gameObject.SetActive(show);
        inputText.gameObject.SetActive(show);
        Refresh();
    }

    void Update()
    {
        Keyboard keyboard = Keyboard.current;
        if (keyboard == null) return;
        if (keyboard.backquoteKey.wasPressedThisFrame) SetVisible(!visible);
        else if (visible && keyboard.enterKey.wasPressedThisFrame) Submit();
    }

    void OnTextInput(char c)
    {
        if (!visible || c == '`') return;
        if (c == '\b') { if (input.Length > 0) input = input.Substring(0, input.Length - 1); }
        else if (!char.IsControl(c)) input += c;
        Refresh();
    }

    void OnLogMessage(string condition, string stackTrace, LogType type)
    {
        if (visible) AddLine(condition);
    }

    // Runs the input line and clears it.
    public void Submit()
    {
        string line = input.Trim();
        input = "";
        if (line.Length > 0)
        {
            AddLine(PROMPT + line);
            RunCommand(line);
        }
        Refresh();
    }

    // "Name arg1 arg2": the GS command of that name taking that many arguments. False (the reason logged)
    // when there is none or it fails.
    public bool RunCommand(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        MethodInfo command = typeof(GS).GetMethods(BindingFlags.Public | BindingFlags.Static)
            .FirstOrDefault(m => string.Equals(m.Name, words[0], StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == words.Length - 1);
        if (command == null)
        {
            Debug.LogWarning("Unknown command: " + words[0] + " (" + (words.Length - 1) + " arguments)");
            return false;
        }
        try
        {
            ParameterInfo[] parameters = command.GetParameters();
            object[] args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++) args[i] = ReadArgument(words[i + 1], parameters[i].ParameterType);
            command.Invoke(null, args);
            return true;
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogWarning(command.Name + " failed: " + e.Message);
            return false;
        }
    }

    static object ReadArgument(string word, Type type)
    {
        if (type == typeof(string)) return word;
        if (type == typeof(bool)) return word == "1" || (word != "0" && bool.Parse(word));
        if (type.IsEnum) return Enum.Parse(type, word, true);
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    void AddLine(string line)
    {
        lines.Add(line);
        if (lines.Count > MAX_LOG_LINES) lines.RemoveAt(0);
        Refresh();
    }

    void Refresh()
    {
        logText.text = string.Join("\n", lines);
        inputText.text = PROMPT + input;
    }
}
