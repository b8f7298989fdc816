// Stand-in for the iTween tweening plug-in: called members only, tweens run over game time.
// Each tween is an iTween component on the target GameObject; its Update waits out "delay", then moves,
// scales or reports a value over "time" seconds with the ease type, loops, calls "onupdate" and "oncomplete"
// by name (SendMessage-style, the value converted to the handler's parameter type) and removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour {

	// The ease types the game names, easeOutExpo (the default) and linear (for a name not known).
	public enum EaseType { easeOutQuad, easeInOutQuad, easeOutExpo, linear, easeInBack, easeOutBack, easeInOutElastic }

	enum Loop { none, loop, pingPong }
	enum ValueKind { Float, Vector2, Vector3, Color, Rect }

	// ---- the tween's settings, taken from the arguments ----
	string type;
	string method;
	Dictionary<string, object> args;
	string tweenName;
	float duration = 1f;
	float delayLeft;
	EaseType ease = EaseType.easeOutExpo;
	Loop loop = Loop.none;
	bool isLocal;
	bool ignoreTimeScale;

	// ---- running state ----
	bool started;
	bool stopped;
	bool reverse;
	float elapsed;
	Vector3 fromVector;
	Vector3 toVector;
	ValueKind kind;
	float[] fromValues;
	float[] toValues;

	// ==== the plug-in's API ====

	/// <summary>Builds the argument table from name/value pairs.</summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		if (args.Length % 2 != 0) {
			Debug.LogError("iTween.Hash: the names and values do not pair up");
			return null;
		}
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves to "position" (a Vector3 or Transform) or to "x"/"y"/"z"; "islocal" tweens localPosition.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }

	/// <summary>Scales localScale to "scale" (a Vector3 or Transform) or to "x"/"y"/"z".</summary>
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }

	/// <summary>Tweens from "from" to "to" (float, Vector2, Vector3, Color or Rect) and sends each value to "onupdate".</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }

	/// <summary>Knocks localPosition by "amount" (or "x"/"y"/"z") and lets it swing back to where it was.</summary>
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, "punch", "position"); }

	/// <summary>Knocks localScale by "amount" (or "x"/"y"/"z") and lets it swing back to where it was.</summary>
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, "punch", "scale"); }

	/// <summary>Shakes the position randomly by up to "amount" (or "x"/"y"/"z"), fading out, then puts it back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }

	/// <summary>Stops every tween on the object.</summary>
	public static void Stop(GameObject target) {
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
	}

	/// <summary>Stops the object's tweens of a type ("value", "move", "scale", "punch", "shake"; or type and method, "punchscale").</summary>
	public static void Stop(GameObject target, string type) {
		if (target == null || type == null) return;
		foreach (iTween t in target.GetComponents<iTween>())
			if (t.type != null && (Same(t.type, type) || Same(t.type + t.method, type))) t.Kill();
	}

	/// <summary>Stops the object's tweens whose "name" argument is the given name.</summary>
	public static void StopByName(GameObject target, string name) {
		if (target == null || name == null) return;
		foreach (iTween t in target.GetComponents<iTween>())
			if (t.tweenName != null && Same(t.tweenName, name)) t.Kill();
	}

	// ==== set-up ====

	static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

	static void Launch(GameObject target, Hashtable args, string type, string method) {
		if (target == null) {
			Debug.LogError("iTween Error: the target GameObject is null.");
			return;
		}
		Dictionary<string, object> clean = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		if (args != null)
			foreach (DictionaryEntry e in args)
				if (e.Key != null) clean[e.Key.ToString()] = e.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(type, method, clean);
	}

	void Setup(string type, string method, Dictionary<string, object> args) {
		this.type = type;
		this.method = method;
		this.args = args;
		tweenName = args.TryGetValue("name", out object n) && n != null ? n.ToString() : null;
		duration = GetFloat("time", 1f);
		delayLeft = GetFloat("delay", 0f);
		isLocal = GetBool("islocal", false);
		ignoreTimeScale = GetBool("ignoretimescale", false);
		ease = ParseEase(args.TryGetValue("easetype", out object e) ? e : null);
		loop = ParseLoop(args.TryGetValue("looptype", out object l) ? l : null);
	}

	static EaseType ParseEase(object value) {
		if (value == null) return EaseType.easeOutExpo;
		if (value is EaseType et) return et;
		if (Enum.TryParse(value.ToString(), true, out EaseType parsed) && Enum.IsDefined(typeof(EaseType), parsed)) return parsed;
		return EaseType.linear;
	}

	static Loop ParseLoop(object value) {
		if (value == null) return Loop.none;
		string s = value.ToString();
		if (Enum.TryParse(s, true, out Loop parsed) && Enum.IsDefined(typeof(Loop), parsed)) return parsed;
		return Loop.none;
	}

	bool Has(string key) { return args.TryGetValue(key, out object v) && v != null; }

	float GetFloat(string key, float fallback) {
		if (!args.TryGetValue(key, out object v) || v == null) return fallback;
		return ToFloat(v, fallback);
	}

	static float ToFloat(object v, float fallback) {
		if (v is float f) return f;
		if (v is IConvertible) {
			try { return Convert.ToSingle(v, CultureInfo.InvariantCulture); } catch (FormatException) { } catch (InvalidCastException) { }
		}
		return fallback;
	}

	bool GetBool(string key, bool fallback) {
		if (!args.TryGetValue(key, out object v) || v == null) return fallback;
		if (v is bool b) return b;
		return bool.TryParse(v.ToString(), out bool p) ? p : fallback;
	}

	void Kill() {
		if (stopped) return;
		stopped = true;
		Destroy(this);
	}

	// ==== the frame ====

	void Update() {
		if (stopped) return;
		if (args == null) { Kill(); return; }    // a copy made by Instantiate carries no tween
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started) {
			if (delayLeft > 0f) {
				delayLeft -= dt;
				return;
			}
			Begin();
			if (stopped) return;
		}
		elapsed += dt;
		float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
		Apply(reverse ? 1f - t : t);
		if (stopped) return;
		if (t >= 1f) Finish();
	}

	void Begin() {
		started = true;
		// A newer tween of the same kind takes over from an older one (value tweens may run side by side).
		if (type != "value")
			foreach (iTween other in gameObject.GetComponents<iTween>())
				if (other != this && !other.stopped && other.started && other.type == type && other.method == method) other.Kill();
		Transform tr = transform;
		switch (type) {
			case "move": {
				fromVector = isLocal ? tr.localPosition : tr.position;
				Vector3 to = fromVector;
				if (args.TryGetValue("position", out object p) && p != null) {
					if (p is Transform pt) to = isLocal ? pt.localPosition : pt.position;
					else if (p is Vector3 pv) to = pv;
					else if (p is Vector2 p2) to = new Vector3(p2.x, p2.y, fromVector.z);
				}
				toVector = Axes(to);
				break;
			}
			case "scale": {
				fromVector = tr.localScale;
				Vector3 to = fromVector;
				if (args.TryGetValue("scale", out object s) && s != null) {
					if (s is Transform st) to = st.localScale;
					else if (s is Vector3 sv) to = sv;
				}
				toVector = Axes(to);
				break;
			}
			case "punch":
				fromVector = method == "scale" ? tr.localScale : tr.localPosition;
				toVector = Amount();
				break;
			case "shake":
				fromVector = isLocal ? tr.localPosition : tr.position;
				toVector = Amount();
				break;
			case "value":
				SetupValues();
				break;
		}
		Send("onstart", "onstarttarget", args.TryGetValue("onstartparams", out object sp) ? sp : null);
	}

	// "x"/"y"/"z" override one axis of the target.
	Vector3 Axes(Vector3 v) {
		if (Has("x")) v.x = GetFloat("x", v.x);
		if (Has("y")) v.y = GetFloat("y", v.y);
		if (Has("z")) v.z = GetFloat("z", v.z);
		return v;
	}

	Vector3 Amount() {
		Vector3 a = Vector3.zero;
		if (args.TryGetValue("amount", out object v) && v is Vector3 av) a = av;
		return Axes(a);
	}

	void SetupValues() {
		args.TryGetValue("from", out object from);
		args.TryGetValue("to", out object to);
		kind = KindOf(from ?? to);
		fromValues = Values(from, kind);
		toValues = Values(to, kind);
	}

	static ValueKind KindOf(object v) {
		if (v is Vector2) return ValueKind.Vector2;
		if (v is Vector3) return ValueKind.Vector3;
		if (v is Color) return ValueKind.Color;
		if (v is Rect) return ValueKind.Rect;
		return ValueKind.Float;
	}

	static float[] Values(object v, ValueKind kind) {
		switch (kind) {
			case ValueKind.Vector2: {
				Vector2 x = v is Vector2 a ? a : v is Vector3 b ? (Vector2)b : Vector2.zero;
				return new[] { x.x, x.y };
			}
			case ValueKind.Vector3: {
				Vector3 x = v is Vector3 a ? a : v is Vector2 b ? (Vector3)b : Vector3.zero;
				return new[] { x.x, x.y, x.z };
			}
			case ValueKind.Color: {
				Color c = v is Color a ? a : new Color(0f, 0f, 0f, 0f);
				return new[] { c.r, c.g, c.b, c.a };
			}
			case ValueKind.Rect: {
				Rect r = v is Rect a ? a : new Rect(0f, 0f, 0f, 0f);
				return new[] { r.x, r.y, r.width, r.height };
			}
			default:
				return new[] { v == null ? 0f : ToFloat(v, 0f) };
		}
	}

	object CurrentValue(float e) {
		float[] c = new float[fromValues.Length];
		for (int i = 0; i < c.Length; i++) c[i] = fromValues[i] + (toValues[i] - fromValues[i]) * e;
		switch (kind) {
			case ValueKind.Vector2: return new Vector2(c[0], c[1]);
			case ValueKind.Vector3: return new Vector3(c[0], c[1], c[2]);
			case ValueKind.Color: return new Color(c[0], c[1], c[2], c[3]);
			case ValueKind.Rect: return new Rect(c[0], c[1], c[2], c[3]);
			default: return c[0];
		}
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float e) {
		return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
	}

	// Sets the tweened property for progress p (0..1) and reports it to "onupdate".
	void Apply(float p) {
		Transform tr = transform;
		object updateValue = args.TryGetValue("onupdateparams", out object up) ? up : null;
		switch (type) {
			case "move": {
				Vector3 v = Lerp(fromVector, toVector, Ease(ease, p));
				if (isLocal) tr.localPosition = v; else tr.position = v;
				break;
			}
			case "scale":
				tr.localScale = Lerp(fromVector, toVector, Ease(ease, p));
				break;
			case "punch": {
				Vector3 v = fromVector + toVector * Punch(p);
				if (method == "scale") tr.localScale = v; else tr.localPosition = v;
				break;
			}
			case "shake": {
				Vector3 v = fromVector;
				if (p < 1f) {
					float fade = 1f - p;
					v += new Vector3(UnityEngine.Random.Range(-toVector.x, toVector.x), UnityEngine.Random.Range(-toVector.y, toVector.y),
						UnityEngine.Random.Range(-toVector.z, toVector.z)) * fade;
				}
				if (isLocal) tr.localPosition = v; else tr.position = v;
				break;
			}
			case "value":
				updateValue = CurrentValue(Ease(ease, p));
				break;
		}
		Send("onupdate", "onupdatetarget", updateValue);
	}

	void Finish() {
		Send("oncomplete", "oncompletetarget", args.TryGetValue("oncompleteparams", out object cp) ? cp : null);
		if (stopped) return;
		switch (loop) {
			case Loop.loop:
				elapsed = 0f;
				break;
			case Loop.pingPong:
				elapsed = 0f;
				reverse = !reverse;
				break;
			default:
				Kill();
				break;
		}
	}

	// ==== callbacks by name ====

	// Calls the method named by args[key] on every script of args[targetKey] (default: the tweened object).
	void Send(string key, string targetKey, object value) {
		if (!args.TryGetValue(key, out object nameValue) || nameValue == null) return;
		string methodName = nameValue.ToString();
		if (methodName.Length == 0) return;
		GameObject target = gameObject;
		if (args.TryGetValue(targetKey, out object t) && t != null) {
			if (t is GameObject g) target = g;
			else if (t is Component c) target = c == null ? null : c.gameObject;
		}
		SendTo(target, methodName, value);
	}

	static void SendTo(GameObject target, string methodName, object value) {
		if (target == null) return;
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) {
			MethodInfo m = FindHandler(script.GetType(), methodName, value);
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters();
			try {
				m.Invoke(script, ps.Length == 0 ? null : new[] { ConvertTo(value, ps[0].ParameterType) });
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
			} catch (ArgumentException e) {
				Report(e);
			}
		}
	}

	static void Report(Exception e) {
		Engine.Exceptions.Add(e);
		Debug.LogException(e);
	}

	static MethodInfo FindHandler(Type type, string name, object value) {
		MethodInfo best = null;
		for (Type t = type; t != null && best == null; t = t.BaseType) {
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (m.Name != name) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length > 1) continue;
				if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) return m;
				if (best == null || (ps.Length == 1 && best.GetParameters().Length == 0)) best = m;
			}
		}
		return best;
	}

	static object ConvertTo(object value, Type type) {
		if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
		if (type.IsInstanceOfType(value)) return value;
		if (type == typeof(Vector2) && value is Vector3 v3) return (Vector2)v3;
		if (type == typeof(Vector3) && value is Vector2 v2) return (Vector3)v2;
		if ((type == typeof(int) || type == typeof(long) || type == typeof(short)) && value is float f)
			return Convert.ChangeType(Math.Round(f, MidpointRounding.AwayFromZero), type, CultureInfo.InvariantCulture);
		if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum) {
			try { return Convert.ChangeType(value, type, CultureInfo.InvariantCulture); } catch (FormatException) { } catch (InvalidCastException) { }
		}
		return value;
	}

	// ==== curves ====

	// Damped swing for punches: 0 at both ends, first swing towards the amount.
	static float Punch(float p) {
		if (p <= 0f || p >= 1f) return 0f;
		const float period = 0.3f;
		return (float)(Math.Pow(2.0, -10.0 * p) * Math.Sin(p * 2.0 * Math.PI / period));
	}

	static float InOut(Func<float, float> easeIn, float p) {
		return p < 0.5f ? easeIn(p * 2f) / 2f : 1f - easeIn((1f - p) * 2f) / 2f;
	}

	/// <summary>Eased progress for p in 0..1 (0 at the start, 1 at the end; some curves overshoot on the way).</summary>
	static float Ease(EaseType ease, float p) {
		const float back = 1.70158f;
		switch (ease) {
			case EaseType.easeOutQuad: return 1f - (1f - p) * (1f - p);
			case EaseType.easeInOutQuad: return InOut(x => x * x, p);
			case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
			case EaseType.easeInBack: return p * p * ((back + 1f) * p - back);
			case EaseType.easeOutBack: { float q = p - 1f; return 1f + q * q * ((back + 1f) * q + back); }
			case EaseType.easeInOutElastic:
				return p <= 0f ? 0f : p >= 1f ? 1f
					: InOut(x => x <= 0f ? 0f : -(float)(Math.Pow(2, 10 * x - 10) * Math.Sin((10 * x - 10.75) * 2 * Math.PI / 3)), p);
			default: return p;
		}
	}
}
