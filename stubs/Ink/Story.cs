// Stand-in for the ink narrative runtime (Ink.Runtime.Story): runs a small subset of the compiled ink JSON format.
//
// Supported subset (anything else stops the story with a StoryException naming the content):
// - top object {"inkVersion": n, "root": container}; "listDefs" is ignored (no lists).
// - containers: JSON arrays whose last element is null or a dictionary of named sub-containers (knots, stitches,
//   choice targets, "global decl") with optional "#n" (own name) and "#f" (count flags, ignored); paths are dotted
//   names and indices, relative paths start with "." and climb with "^".
// - text "^..." and newline "\n"; a line ends at a newline and Continue() returns it trimmed, with a trailing "\n".
//   Running out of a container steps on in its parent; running out of a named-only container ends the flow.
// - tags: {"#": "tag"} and the format-21 pair "#" ... "/#" with text in between (on a line or inside choice text).
// - "ev"/"/ev", "str"/"/str", "out", "pop", "du", "nop", "void", "done", "end", "~ret", "->->".
// - values int, float, bool, strings and divert targets {"^->": path}; {"VAR=": name} (global), {"temp=": name}
//   (frame-local), {"VAR?": name}.
//   Globals are declared by the "global decl" container, run when the story is created and on ResetState.
// - diverts {"->": path} (with "c": conditional, "var": through a variable holding a divert target), calls
//   {"f()": path} and {"->t->": path}, external calls {"x()": name, "exArgs": n} to functions bound with
//   BindExternalFunction (or the ink function of that name when allowExternalFunctionFallbacks is set).
// - choice points {"*": path, "flg": n}: flags 0x1 condition, 0x2 start text, 0x4 choice-only text (popped from the
//   evaluation stack in the order condition, choice-only text, start text), 0x8 invisible default, 0x10 once only
//   (hidden once its target was visited). Choosing resets the call stack to the choice's target.
// Not supported: glue, native operators (arithmetic and comparisons), read counts, sequences, threads, lists.
// The state saved by state.ToJson() is this stand-in's own small JSON form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Ink
{
    public enum ErrorType
    {
        Author,
        Warning,
        Error,
    }

    public delegate void ErrorHandler(string message, ErrorType type);
}

namespace Ink.Runtime
{
    public class StoryException : Exception
    {
        public StoryException(string message) : base(message)
        {
        }
    }

    public class Choice
    {
        public string text { get; set; }
        public int index { get; set; }
        public string sourcePath { get; set; }
        public string pathStringOnChoice { get; set; }
        public List<string> tags { get; set; }
    }

    public class Story
    {
        public delegate void VariableObserver(string variableName, object newValue);

        private sealed class Container
        {
            public readonly List<object> Content = new List<object>();
            public readonly Dictionary<string, Container> Named = new Dictionary<string, Container>();
            public Container Parent;
            public int IndexInParent = -1;
            public string Name;
            public string Path = "";
        }

        private sealed class Frame
        {
            public Container C;
            public int I;
            public bool EvalModeOnReturn;
            public Dictionary<string, object> Temps = new Dictionary<string, object>();
        }

        // A divert target value ({"^->": path}), as the choice start-content return ("$r") of older compilers uses.
        private sealed class DivertTarget
        {
            public string Path;
        }

        private static readonly object Void = new object();

        private readonly Container _root;
        private readonly List<Frame> _frames = new List<Frame>();
        private readonly List<object> _eval = new List<object>();
        private readonly Stack<StringBuilder> _strings = new Stack<StringBuilder>();
        private readonly StringBuilder _line = new StringBuilder();
        private readonly Dictionary<string, int> _visits = new Dictionary<string, int>();
        private readonly Dictionary<string, (int arity, Func<object[], object> fn)> _externals = new Dictionary<string, (int, Func<object[], object>)>();
        private StringBuilder _tag;
        private bool _evalMode;
        private List<string> _lineTags = new List<string>();
        private List<string> _choiceTags = new List<string>();
        private string _defaultChoice;

        public Story(string jsonString)
        {
            var top = JObject.Parse(jsonString);
            // Any inkVersion value is accepted here; the ink runtime refuses story formats newer
            // than, or too old for, the one it supports.
            if (top["inkVersion"] == null || !(top["root"] is JArray root))
            {
                throw new StoryException("Not a compiled ink story: 'inkVersion' and 'root' expected");
            }
            _root = Read(root, null, -1, null);
            variablesState = new VariablesState();
            state = new StoryState(this);
            ResetState();
        }

        public bool canContinue => _frames.Count > 0;
        public string currentText { get; private set; } = "";
        public List<string> currentTags { get; private set; } = new List<string>();
        public List<Choice> currentChoices { get; } = new List<Choice>();
        public VariablesState variablesState { get; }
        public StoryState state { get; }
        public bool allowExternalFunctionFallbacks { get; set; }
        public event ErrorHandler onError;

        // Tags at the very start of the story (before its first content), or null.
        public List<string> globalTags => TagsAt(_root);

        public List<string> TagsForContentAtPath(string path) => TagsAt(Resolve(path, null).c);

        public void ResetState()
        {
            variablesState.Globals.Clear();
            _visits.Clear();
            ClearFlow();
            if (_root.Named.TryGetValue("global decl", out var decl))
            {
                _frames.Add(new Frame { C = decl });
                while (_frames.Count > 0)
                {
                    Step();
                }
                ClearFlow();
            }
            _frames.Add(new Frame { C = _root });
            currentText = "";
            currentTags = new List<string>();
        }

        // Runs to the end of the next line (and on past any content that outputs nothing, so choices that follow the
        // last line are ready and canContinue turns false; an external call stops it).
        public string Continue()
        {
            if (!canContinue)
            {
                throw new StoryException("Can't continue - should check canContinue before calling Continue");
            }
            _line.Clear();
            _lineTags = new List<string>();
            try
            {
                while (_frames.Count > 0 && !(LineEnded && (WouldOutput() || AtExternalCall())))
                {
                    Step();
                }
            }
            catch (StoryException e) when (onError != null)
            {
                _frames.Clear();
                onError(e.Message, ErrorType.Error);
            }
            string text = _line.ToString().Trim(' ', '\t', '\n');
            currentText = text.Length > 0 ? text + "\n" : "";
            currentTags = _lineTags;
            return currentText;
        }

        public void ChooseChoiceIndex(int choiceIdx)
        {
            if (choiceIdx < 0 || choiceIdx >= currentChoices.Count)
            {
                throw new StoryException("choice out of range");
            }
            ChoosePathString(currentChoices[choiceIdx].pathStringOnChoice);
        }

        public void ChoosePathString(string path, bool resetCallstack = true, params object[] arguments)
        {
            var target = Resolve(path, null);
            var kept = resetCallstack ? new List<Frame>() : _frames.ToList();
            ClearFlow();
            _frames.AddRange(kept);
            if (_frames.Count == 0)
            {
                _frames.Add(new Frame());
            }
            Goto(_frames[_frames.Count - 1], target);
            foreach (var arg in arguments ?? new object[0])
            {
                _eval.Add(ValueOf(arg));
            }
        }

        /// <summary>
        /// Only one-argument functions can be bound in this stub; the ink runtime offers overloads
        /// for functions of zero up to several arguments.
        /// </summary>
        public void BindExternalFunction<T>(string funcName, Func<T, object> func)
        {
            if (_externals.ContainsKey(funcName))
            {
                throw new StoryException("Function '" + funcName + "' has already been bound.");
            }
            _externals[funcName] = (1, args => func(Arg<T>(args[0])));
        }

        public void ObserveVariable(string variableName, VariableObserver observer)
        {
            if (!variablesState.Globals.ContainsKey(variableName))
            {
                throw new StoryException("Cannot observe variable '" + variableName + "' because it wasn't declared in the ink story.");
            }
            variablesState.Observers.TryGetValue(variableName, out var existing);
            variablesState.Observers[variableName] = existing + observer;
        }

        public void RemoveVariableObserver(VariableObserver observer = null, string specificVariableName = null)
        {
            foreach (var name in variablesState.Observers.Keys.ToList())
            {
                if (specificVariableName == null || name == specificVariableName)
                {
                    var left = observer == null ? null : variablesState.Observers[name] - observer;
                    if (left == null)
                    {
                        variablesState.Observers.Remove(name);
                    }
                    else
                    {
                        variablesState.Observers[name] = left;
                    }
                }
            }
        }

        // Reading the JSON

        private static Container Read(JArray array, Container parent, int index, string name)
        {
            var meta = array.Count > 0 ? array[array.Count - 1] as JObject : null;
            var c = new Container { Parent = parent, IndexInParent = index, Name = (string)meta?["#n"] ?? name };
            if (parent != null)
            {
                string own = c.Name ?? index.ToString(CultureInfo.InvariantCulture);
                c.Path = parent.Path.Length == 0 ? own : parent.Path + "." + own;
                if (c.Name != null)
                {
                    parent.Named[c.Name] = c;
                }
            }
            for (int i = 0; i < array.Count - 1; i++)
            {
                var token = array[i];
                switch (token.Type)
                {
                    case JTokenType.Array: c.Content.Add(Read((JArray)token, c, i, null)); break;
                    case JTokenType.Integer: c.Content.Add((int)token); break;
                    case JTokenType.Float: c.Content.Add((float)token); break;
                    case JTokenType.Boolean: c.Content.Add((bool)token); break;
                    case JTokenType.String: c.Content.Add((string)token); break;
                    case JTokenType.Null: c.Content.Add(null); break;
                    default: c.Content.Add(token); break;
                }
            }
            if (meta != null)
            {
                foreach (var p in meta.Properties())
                {
                    if (p.Value is JArray sub)
                    {
                        Read(sub, c, -1, p.Name);
                    }
                }
            }
            return c;
        }

        // An absolute path from the root, or a relative one (leading ".") from the container holding the referring object.
        private (Container c, int i) Resolve(string path, Container from)
        {
            if (string.IsNullOrEmpty(path))
            {
                return (_root, 0);
            }
            var parts = path.Split('.');
            var c = _root;
            int k = 0;
            if (parts[0].Length == 0 && from != null)
            {
                c = from;
                k = parts.Length > 1 && parts[1] == "^" ? 2 : 1;
            }
            for (; k < parts.Length; k++)
            {
                string p = parts[k];
                if (p == "^" && c.Parent != null)
                {
                    c = c.Parent;
                }
                else if (int.TryParse(p, NumberStyles.None, CultureInfo.InvariantCulture, out int i) && i <= c.Content.Count)
                {
                    if (i < c.Content.Count && c.Content[i] is Container sub)
                    {
                        c = sub;
                    }
                    else if (k == parts.Length - 1)
                    {
                        return (c, i);
                    }
                    else
                    {
                        throw new StoryException("No content at path '" + path + "'");
                    }
                }
                else if (!c.Named.TryGetValue(p, out c))
                {
                    throw new StoryException("No content at path '" + path + "'");
                }
            }
            return (c, 0);
        }

        private static string PathOf(Container c, int i) => c.Path.Length == 0 ? i.ToString(CultureInfo.InvariantCulture) : i == 0 ? c.Path : c.Path + "." + i;

        private static List<string> TagsAt(Container c)
        {
            var tags = new List<string>();
            StringBuilder tag = null;
            while (c.Content.Count > 0 && c.Content[0] is Container first)
            {
                c = first;
            }
            foreach (var o in c.Content)
            {
                if (o is JObject j && j["#"] != null)
                {
                    tags.Add(((string)j["#"]).Trim());
                }
                else if ("#".Equals(o))
                {
                    tag = new StringBuilder();
                }
                else if ("/#".Equals(o) && tag != null)
                {
                    tags.Add(tag.ToString().Trim());
                    tag = null;
                }
                else if (tag != null && o is string s && s.StartsWith("^"))
                {
                    tag.Append(s, 1, s.Length - 1);
                }
                else
                {
                    break;
                }
            }
            return tags.Count > 0 ? tags : null;
        }

        // Running

        private bool LineEnded => _line.Length > 0 && _line[_line.Length - 1] == '\n';

        // Whether the next element calls an external function: once a line has ended, the call waits for the next
        // Continue (the runtime's look-ahead past a line never runs external functions).
        private bool AtExternalCall()
        {
            var f = _frames[_frames.Count - 1];
            return f.I < f.C.Content.Count && f.C.Content[f.I] is JObject j && j["x()"] != null;
        }

        // Whether the next element would add to the visible line (text, "out", a value or a tag in content mode).
        private bool WouldOutput()
        {
            var f = _frames[_frames.Count - 1];
            if (f.I >= f.C.Content.Count || _strings.Count > 0 || _tag != null)
            {
                return false;
            }
            var o = f.C.Content[f.I];
            if (o is string s)
            {
                return _evalMode ? s == "out" : s.StartsWith("^") || s == "#";
            }
            return !_evalMode && (o is int || o is float || o is bool || (o is JObject j && j["#"] != null));
        }

        private void ClearFlow()
        {
            _frames.Clear();
            _eval.Clear();
            _strings.Clear();
            _tag = null;
            _evalMode = false;
            _choiceTags = new List<string>();
            _defaultChoice = null;
            currentChoices.Clear();
        }

        private void Step()
        {
            var f = _frames[_frames.Count - 1];
            if (f.I < f.C.Content.Count)
            {
                Execute(f.C.Content[f.I++], f);
            }
            else if (f.C.Parent != null && f.C.IndexInParent >= 0)
            {
                f.I = f.C.IndexInParent + 1;
                f.C = f.C.Parent;
            }
            else if (_frames.Count > 1)
            {
                Return();
            }
            else
            {
                EndFlow();
            }
        }

        // The flow ran out: stop, unless there is no visible choice and an invisible default one to follow.
        private void EndFlow()
        {
            _frames.Clear();
            if (currentChoices.Count == 0 && _defaultChoice != null)
            {
                var frame = new Frame();
                _frames.Add(frame);
                Goto(frame, Resolve(_defaultChoice, null));
                _defaultChoice = null;
            }
        }

        /// <summary>
        /// Every container entered at its start gets a visit counted, whatever its "#f" flags say;
        /// the ink runtime records visits only for containers whose count flags ask for it.
        /// </summary>
        private void Goto(Frame f, (Container c, int i) target)
        {
            f.C = target.c;
            f.I = target.i;
            if (target.i == 0)
            {
                _visits.TryGetValue(target.c.Path, out int n);
                _visits[target.c.Path] = n + 1;
            }
        }

        private void Call((Container c, int i) target)
        {
            var frame = new Frame { EvalModeOnReturn = _evalMode };
            _frames.Add(frame);
            _evalMode = false;
            Goto(frame, target);
        }

        private void Return()
        {
            if (_frames.Count < 2)
            {
                throw new StoryException("Return with nothing to return to");
            }
            _evalMode = _frames[_frames.Count - 1].EvalModeOnReturn;
            _frames.RemoveAt(_frames.Count - 1);
        }

        private void Emit(string text)
        {
            if (_tag != null)
            {
                _tag.Append(text == "\n" ? "" : text);
            }
            else if (_strings.Count > 0)
            {
                _strings.Peek().Append(text);
            }
            else if (text != "\n")
            {
                _line.Append(text);
            }
            else if (LineEnded || _line.ToString().Trim(' ', '\t').Length == 0)
            {
                if (!LineEnded)
                {
                    _line.Clear();
                }
            }
            else
            {
                _line.Append(text);
            }
        }

        private object Pop()
        {
            if (_eval.Count == 0)
            {
                throw new StoryException("Evaluation stack is empty");
            }
            var v = _eval[_eval.Count - 1];
            _eval.RemoveAt(_eval.Count - 1);
            return v;
        }

        private void Execute(object o, Frame f)
        {
            switch (o)
            {
                case Container c:
                    Goto(f, (c, 0));
                    break;
                case string s:
                    Command(s, f);
                    break;
                case JObject j:
                    Control(j, f);
                    break;
                case null:
                    break;
                default:
                    if (_evalMode)
                    {
                        _eval.Add(o);
                    }
                    else
                    {
                        Emit(Text(o));
                    }
                    break;
            }
        }

        private void Command(string s, Frame f)
        {
            if (s.StartsWith("^"))
            {
                if (_evalMode)
                {
                    _eval.Add(s.Substring(1));
                }
                else
                {
                    Emit(s.Substring(1));
                }
                return;
            }
            switch (s)
            {
                case "\n": Emit(s); break;
                case "ev": _evalMode = true; break;
                case "/ev": _evalMode = false; break;
                case "str": _strings.Push(new StringBuilder()); _evalMode = false; break;
                case "/str": _eval.Add(_strings.Pop().ToString()); _evalMode = true; break;
                case "out": Emit(Text(Pop())); break;
                case "pop": Pop(); break;
                case "du": var top = Pop(); _eval.Add(top); _eval.Add(top); break;
                case "nop": break;
                case "void": _eval.Add(Void); break;
                case "#": _tag = new StringBuilder(); break;
                case "/#": (_strings.Count > 0 ? _choiceTags : _lineTags).Add(_tag?.ToString().Trim() ?? ""); _tag = null; break;
                case "done": EndFlow(); break;
                case "end": ClearFlow(); break;
                case "~ret": case "->->": Return(); break;
                default: throw new StoryException("Unsupported ink content \"" + s + "\" at " + PathOf(f.C, f.I - 1));
            }
        }

        private void Control(JObject j, Frame f)
        {
            if (j["->"] != null)
            {
                if (j["c"] == null || Truthy(Pop()))
                {
                    string path = (string)j["->"];
                    if (j["var"] != null)
                    {
                        path = (Variable(f, path) as DivertTarget)?.Path ?? throw new StoryException("Variable '" + path + "' holds no divert target");
                    }
                    Goto(f, Resolve(path, f.C));
                }
            }
            else if (j["f()"] != null || j["->t->"] != null)
            {
                Call(Resolve((string)(j["f()"] ?? j["->t->"]), f.C));
            }
            else if (j["x()"] != null)
            {
                External((string)j["x()"], (int?)j["exArgs"] ?? 0);
            }
            else if (j["*"] != null)
            {
                ChoicePoint(j, f);
            }
            else if (j["VAR="] != null)
            {
                variablesState.Set((string)j["VAR="], Pop());
            }
            else if (j["temp="] != null)
            {
                f.Temps[(string)j["temp="]] = Pop();
            }
            else if (j["VAR?"] != null)
            {
                _eval.Add(Variable(f, (string)j["VAR?"]));
            }
            else if (j["^->"] != null)
            {
                var target = Resolve((string)j["^->"], f.C);
                _eval.Add(new DivertTarget { Path = PathOf(target.c, target.i) });
            }
            else if (j["#"] != null)
            {
                (_strings.Count > 0 ? _choiceTags : _lineTags).Add(((string)j["#"]).Trim());
            }
            else
            {
                throw new StoryException("Unsupported ink content " + j.ToString(Newtonsoft.Json.Formatting.None) + " at " + PathOf(f.C, f.I - 1));
            }
        }

        private object Variable(Frame f, string name)
        {
            if (f.Temps.TryGetValue(name, out var value) || variablesState.Globals.TryGetValue(name, out value))
            {
                return value;
            }
            throw new StoryException("Variable not found: '" + name + "'");
        }

        private void External(string name, int argCount)
        {
            var args = new object[argCount];
            for (int i = argCount - 1; i >= 0; i--)
            {
                args[i] = Pop();
            }
            if (_externals.TryGetValue(name, out var bound))
            {
                if (bound.arity != argCount)
                {
                    throw new StoryException("External function '" + name + "' expects " + bound.arity + " arguments, the story passes " + argCount);
                }
                var result = bound.fn(args);
                _eval.Add(result == null ? Void : ValueOf(result));
            }
            else if (allowExternalFunctionFallbacks && _root.Named.TryGetValue(name, out var fallback))
            {
                _eval.AddRange(args);
                Call((fallback, 0));
            }
            else
            {
                throw new StoryException("Missing function binding for external '" + name + "' (ink fallbacks disabled)");
            }
        }

        private void ChoicePoint(JObject j, Frame f)
        {
            int flags = (int?)j["flg"] ?? 0;
            bool show = (flags & 0x1) == 0 || Truthy(Pop());
            string choiceOnly = (flags & 0x4) != 0 ? Text(Pop()) : "";
            string start = (flags & 0x2) != 0 ? Text(Pop()) : "";
            var target = Resolve((string)j["*"], f.C);
            string targetPath = PathOf(target.c, target.i);
            if ((flags & 0x10) != 0 && target.i == 0 && _visits.TryGetValue(target.c.Path, out int visits) && visits > 0)
            {
                show = false;
            }
            var tags = _choiceTags;
            _choiceTags = new List<string>();
            if (!show)
            {
                return;
            }
            if ((flags & 0x8) != 0)
            {
                _defaultChoice = targetPath;
                return;
            }
            currentChoices.Add(new Choice
            {
                text = (start + choiceOnly).Trim(),
                index = currentChoices.Count,
                sourcePath = PathOf(f.C, f.I - 1),
                pathStringOnChoice = targetPath,
                tags = tags,
            });
        }

        // Values

        private static string Text(object v)
        {
            switch (v)
            {
                case string s: return s;
                case bool b: return b ? "true" : "false";
                case IFormattable n: return n.ToString(null, CultureInfo.InvariantCulture);
                default: return "";
            }
        }

        private static bool Truthy(object v)
        {
            switch (v)
            {
                case bool b: return b;
                case int i: return i != 0;
                case float x: return x != 0f;
                case string s: return s.Length > 0;
                default: return false;
            }
        }

        private static T Arg<T>(object v)
        {
            if (v is T t)
            {
                return t;
            }
            if (v == null || v == Void)
            {
                return default;
            }
            if (typeof(T) == typeof(bool))
            {
                return (T)(object)Truthy(v);
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)Text(v);
            }
            return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
        }

        internal static object ValueOf(object value)
        {
            switch (value)
            {
                case int _:
                case float _:
                case bool _:
                case string _:
                    return value;
                case long l: return (int)l;
                case double d: return (float)d;
                default: throw new StoryException("Invalid value passed to VariableState: " + value);
            }
        }

        // Saved state: flow position, variables, visit counts and the current choices.

        internal string SaveJson()
        {
            var frames = new JArray(_frames.Select(fr => new JObject
            {
                ["c"] = fr.C.Path,
                ["i"] = fr.I,
                ["ev"] = fr.EvalModeOnReturn,
                ["temps"] = new JObject(fr.Temps.Select(kv => new JProperty(kv.Key, kv.Value is DivertTarget d ? new JObject { ["^->"] = d.Path } : JToken.FromObject(kv.Value)))),
            }));
            var choices = new JArray(currentChoices.Select(ch => new JObject
            {
                ["text"] = ch.text,
                ["sourcePath"] = ch.sourcePath,
                ["target"] = ch.pathStringOnChoice,
                ["tags"] = new JArray(ch.tags),
            }));
            return new JObject
            {
                ["frames"] = frames,
                ["variables"] = new JObject(variablesState.Globals.Select(kv => new JProperty(kv.Key, JToken.FromObject(kv.Value)))),
                ["visits"] = JObject.FromObject(_visits),
                ["choices"] = choices,
                ["defaultChoice"] = _defaultChoice,
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        internal void LoadJson(string json)
        {
            var saved = JObject.Parse(json);
            ClearFlow();
            variablesState.Globals.Clear();
            foreach (var p in ((JObject)saved["variables"]).Properties())
            {
                variablesState.Globals[p.Name] = FromToken(p.Value);
            }
            _visits.Clear();
            foreach (var p in ((JObject)saved["visits"]).Properties())
            {
                _visits[p.Name] = (int)p.Value;
            }
            foreach (JObject fr in (JArray)saved["frames"])
            {
                var frame = new Frame { C = Resolve((string)fr["c"], null).c, I = (int)fr["i"], EvalModeOnReturn = (bool)fr["ev"] };
                foreach (var p in ((JObject)fr["temps"]).Properties())
                {
                    frame.Temps[p.Name] = FromToken(p.Value);
                }
                _frames.Add(frame);
            }
            foreach (JObject ch in (JArray)saved["choices"])
            {
                currentChoices.Add(new Choice
                {
                    text = (string)ch["text"],
                    index = currentChoices.Count,
                    sourcePath = (string)ch["sourcePath"],
                    pathStringOnChoice = (string)ch["target"],
                    tags = ch["tags"].Select(t => (string)t).ToList(),
                });
            }
            _defaultChoice = (string)saved["defaultChoice"];
        }

        private static object FromToken(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Integer: return (int)t;
                case JTokenType.Float: return (float)t;
                case JTokenType.Boolean: return (bool)t;
                case JTokenType.Object: return new DivertTarget { Path = (string)t["^->"] };
                default: return (string)t;
            }
        }

        internal string CurrentPathString => _frames.Count == 0 ? null : PathOf(_frames[_frames.Count - 1].C, _frames[_frames.Count - 1].I);
    }

    public class VariablesState
    {
        internal readonly Dictionary<string, object> Globals = new Dictionary<string, object>();
        internal readonly Dictionary<string, Story.VariableObserver> Observers = new Dictionary<string, Story.VariableObserver>();

        // A declared global's value (int, float, bool or string), or null for a name the story doesn't declare.
        public object this[string variableName]
        {
            get => Globals.TryGetValue(variableName, out var value) ? value : null;
            set
            {
                if (!Globals.ContainsKey(variableName))
                {
                    throw new StoryException("Cannot assign to a variable (" + variableName + ") that hasn't been declared in the story");
                }
                Set(variableName, Story.ValueOf(value));
            }
        }

        internal void Set(string name, object value)
        {
            Globals[name] = value;
            if (Observers.TryGetValue(name, out var observer))
            {
                observer(name, value);
            }
        }
    }

    public class StoryState
    {
        private readonly Story _story;

        internal StoryState(Story story)
        {
            _story = story;
        }

        public string currentPathString => _story.CurrentPathString;

        public string ToJson() => _story.SaveJson();

        public void LoadJson(string json) => _story.LoadJson(json);
    }
}
